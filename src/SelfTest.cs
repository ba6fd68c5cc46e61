/*
 * Groups small private record types inside the partial static class SelfTest. None has methods, so
 * each one only bundles values that are captured together. Most pair a float time with a position,
 * a projectile or a character, and the others tie reflection and Harmony patch objects or counters
 * to names.
 */
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public static partial class SelfTest
    {
        private sealed class DArea
        {
            public float Width;
            public float Extra;
            public float Range;
            public float Height;
            public float Offset;
            public float Ahead;
            public float Side;
        }

        private sealed class DBoom
        {
            public float T;
            public Vector3 Pos;
            public float Power;
        }

        private sealed class DHit
        {
            public Character C;
            public float T;
            public HitData.DamageTypes D;
            public float Push;
            public float Stagger;
            public int Flags;
        }

        private sealed class DShot
        {
            public Projectile P;
            public Vector3 Pos;
            public Vector3 Vel;
            public float T;
            public float Ttl;
            public float Power;
            public bool Copy;
            public bool Returning;
            public bool Stuck;
            public float Closest;
            public float StuckAt;
        }

        /// <summary>
        /// Ticks is a long, so a running total can pass int's 2,147,483,647 limit, while Calls
        /// stays an int.
        /// </summary>
        private sealed class TimingStat
        {
            public string Name;
            public long Ticks;
            public int Calls;
        }

        /// <summary>
        /// Pairs a reflected method with an owner string, the Harmony patch kind and the Patch
        /// object itself.
        /// </summary>
        private sealed class PatchEntry
        {
            public MethodBase M;
            public string Owner;
            public HarmonyPatchType T;
            public Patch P;
        }

        /// <summary>
        /// This one is a struct, so assigning or storing it copies every field. Tags is a flags
        /// value, so one hit can carry Slam and Area (1 | 16 = 17) at once.
        /// </summary>
        private struct RaHit
        {
            public Character C;
            public HitTag Tags;
            public float Total;
            public float Slash;
            public float Poison;
            public float Frost;
            public float Stagger;
            public float T;
            public Skills.SkillType Skill;
        }

        private sealed class NamedBoom
        {
            public float T;
            public Vector3 Pos;
            public string Name;
            public bool Ours;
            public bool Echo;
            public float ToTarget;
            public float ToBomb;
        }
    }
}
