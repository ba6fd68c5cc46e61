/*
 * Combat and food helpers. InventoryBombActions pairs a cooldown with firing on a Trigger against
 * a StatSet. FoodDouble and FoodMasteries turn food timing, crafting and decay inputs into health,
 * stamina and eitr figures and into StatSet-based multipliers. HuginsMemory grants and times
 * rarity mods by the second, and HuginFlight and Hugin hold the raven's private view record and
 * its reactions to player events.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public static class InventoryBombActions
    {
        public static float Cooldown
        {
            get
            {
                throw null;
            }
        }

        public static void Fire(Trigger trigger, StatSet stats)
        {
            throw null;
        }
    }

    public static class FoodDouble
    {
        public static bool Fresh(Player p, string food)
        {
            throw null;
        }
        public static float Strength => throw null;
        public static bool IsDoubled(Player p, string food)
        {
            throw null;
        }
        public static float Crafted(Player p, string food)
        {
            throw null;
        }
    }

    public static class FoodMasteries
    {
        /// <summary>
        /// A struct, so each Values returned by Value or Total is an independent copy; setting a
        /// field on one copy leaves every other copy unchanged.
        /// </summary>
        public struct Values
        {
            public float Health;
            public float Stamina;
            public float Eitr;
        }

        public static float RawShare => throw null;

        public static bool IsRaw(ItemDrop.ItemData item)
        {
            throw null;
        }

        public static ItemDrop.ItemData RawView(ItemDrop.ItemData item, string prefab = null)
        {
            throw null;
        }

        public static float BaseMultiplier => throw null;

        public static float Steps(float amount, float per, float bonus)
        {
            throw null;
        }

        public static float Freshness(float time, float duration, bool noDecay)
        {
            throw null;
        }

        public static Values Value(float hp, float stamina, float eitr, float time, float duration, float crafted, bool noDecay, float baseMultiplier = 1.0f)
        {
            throw null;
        }

        public static Values Total(Player player, StatSet s)
        {
            throw null;
        }

        public static float Physical(StatSet s)
        {
            throw null;
        }

        public static float Elemental(StatSet s)
        {
            throw null;
        }

        public static float PhysicalFlat(StatSet s)
        {
            throw null;
        }

        public static float ElementalFlat(StatSet s)
        {
            throw null;
        }

        public static float AttackSpeed(StatSet s)
        {
            throw null;
        }

        /// <summary>
        /// Because v is an out parameter, the method must assign it on every path that returns,
        /// including when it returns false, so callers always get a defined Values.
        /// </summary>
        public static bool RawProfile(string prefab, out Values v)
        {
            throw null;
        }
    }

    public static class HuginsMemory
    {
        /// <summary>
        /// A const, so any assembly that references it bakes this text in at compile time and only
        /// picks up a changed value when it is rebuilt.
        /// </summary>
        public const string JewelId = "PT_Jewel_HuginsMemory";
        /// <summary>
        /// Twenty seconds as a float const; Gain takes its own seconds argument, so this value
        /// applies only where a caller passes it in.
        /// </summary>
        public const float Seconds = 20.0f;

        public static Mod[] Grants(RarityMods.Mod bit) => throw null;

        public static bool Armed(Progress pr)
        {
            throw null;
        }

        public static RarityMods.Mod OnKill(Character c) => throw null;

        public static void Gain(RarityMods.Mod bit, float seconds) => throw null;

        public static float Left(RarityMods.Mod bit) => throw null;

        public static IEnumerable<RarityMods.Mod> Active()
        {
            throw null;
        }

        public static void AddStats(StatSet target, Player who)
        {
            throw null;
        }

        public static void Clear()
        {
            throw null;
        }
    }

    public static class HuginFlight
    {
        public static bool Active
        {
            get
            {
                throw null;
            }
        }

        /// <summary>
        /// Private to HuginFlight: one record holds the visible object with its animator, position,
        /// yaw, renderers, hidden flag and speed, with Hits as a count and TalkUntil as a time
        /// value beside them.
        /// </summary>
        private class View
        {
            public GameObject Go;
            public Animator Anim;
            public Vector3 Pos;
            public float Yaw;
            public Renderer[] Parts;
            public bool Hidden;
            public float Speed;
            public int Hits;
            public float TalkUntil;
        }
    }

    /// <summary>
    /// Three entry points, each taking the Player concerned.
    /// </summary>
    public static class Hugin
    {
        public static void OnRuneLair(Player p)
        {
            throw null;
        }

        public static void OnMonolithArea(Player p)
        {
            throw null;
        }

        public static void OnLevelUp(Player p)
        {
            throw null;
        }
    }
}
