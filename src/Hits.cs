/*
 * Hit building and tagging. HitBuilder makes HitData from an attack and sends outgoing or
 * delivered hits with HitTag flags. HitContext holds a per-thread action override, groups tags
 * into strike and born masks, and maps weapon profiles and hits to Subjects. HitKinds classifies
 * hits, and Grips covers staffs, one-handed and off-hand holding. Immobilize and Impale hold
 * status chances, durations and per-target stacks.
 */
using System;
using UnityEngine;

namespace PassiveTree
{
    public static class HitBuilder
    {
        public static HitData Make(Attack a, Character victim, Vector3 point, Vector3 dir, float damageFactor, HitTag tags)
        {
            throw null;
        }

        public static void Outgoing(Character me, Character victim, HitData hit, ItemDrop.ItemData item, HitTag tags = HitTag.None)
        {
            throw null;
        }

        public static void Deliver(Character victim, HitData hit, HitTag tags)
        {
            throw null;
        }

        public static bool Hostile(Character me, Character c)
        {
            throw null;
        }
    }

    public static class HitContext
    {
        /// <summary>
        /// ThreadStatic gives every thread its own copy starting at 0; a field initializer here
        /// would run only on the thread that first touches the class, so other threads would still
        /// see 0.
        /// </summary>
        [ThreadStatic]
        public static int ActionOverride;

        /// <summary>
        /// Mask of the two strike flags; a tag t belongs to the group when (t &amp; StrikeTags) !=
        /// 0, so StrikeCopy alone matches while a tag with neither flag gives 0.
        /// </summary>
        public const HitTag StrikeTags = HitTag.Strike | HitTag.StrikeCopy;
        /// <summary>
        /// Union of six flags; a bitwise AND with any one of Aftershock, Spore, Created,
        /// Transferred, Repeated or Phantom is nonzero.
        /// </summary>
        public const HitTag BornTags = HitTag.Aftershock | HitTag.Spore | HitTag.Created | HitTag.Transferred | HitTag.Repeated | HitTag.Phantom;

        public static HitTag Current
        {
            get
            {
                throw null;
            }
        }

        public static HitTag Push(HitTag t)
        {
            throw null;
        }

        public static void Pop(HitTag was)
        {
            throw null;
        }

        public static HitTag Derive(HitTag t)
        {
            throw null;
        }

        /// <summary>
        /// First of two Of overloads; the other takes a finished HitData, and the compiler picks
        /// between them by argument types.
        /// </summary>
        public static Subjects Of(WeaponProfile p, HitSource source, bool secondary, bool projectile, bool charged, HitTag tags)
        {
            throw null;
        }

        public static Subjects Building(WeaponProfile p, bool secondary, bool projectile, bool charged, HitTag tags)
        {
            throw null;
        }

        public static Subjects Of(HitData hit)
        {
            throw null;
        }

        /// <summary>
        /// covered is params, so calling with ctx alone passes an empty array.
        /// </summary>
        public static Subjects Except(Subjects ctx, params Subjects[] covered)
        {
            throw null;
        }

        public static Subjects ExceptTyped(Subjects ctx, bool typed, params Subjects[] covered)
        {
            throw null;
        }

        /// <summary>
        /// Takes Subjects by ref, so it changes the caller's variable in place instead of returning
        /// a new value.
        /// </summary>
        public static void AddType(ref Subjects s, DmgType t)
        {
            throw null;
        }
    }

    public static class HitKinds
    {
        public static bool IsDirect(HitData hit)
        {
            throw null;
        }

        public static bool IsAttackHit(HitData hit)
        {
            throw null;
        }

        public static bool AttackTags(HitTag tags, bool projectile)
        {
            throw null;
        }

        public static bool IsMeleeAttackHit(HitData hit)
        {
            throw null;
        }
    }

    public static class Grips
    {
        /// <summary>
        /// Private record of the right and left items with two side flags.
        /// </summary>
        private sealed class Kept
        {
            public ItemDrop.ItemData Right;
            public ItemDrop.ItemData Left;
            public bool ToLeft;
            public bool TorchLeft;
        }

        /// <summary>
        /// Public static int that any code can read and change.
        /// </summary>
        public static int OffHandBlows;

        public static bool Heavy
        {
            get
            {
                throw null;
            }
        }

        public static bool Free
        {
            get
            {
                throw null;
            }
        }

        public static bool IsStaff(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static bool HeldInOneHand(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static bool FitsBeside(Humanoid h, ItemDrop.ItemData item)
        {
            throw null;
        }

        public static ItemDrop.ItemData OffHand(Humanoid h)
        {
            throw null;
        }

        public static float EquippedAt(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static void Refresh()
        {
            throw null;
        }

        public static bool IsPairAttack(Attack a)
        {
            throw null;
        }
    }

    public static class Immobilize
    {
        /// <summary>
        /// static readonly, so it can be assigned only in a static field initializer or the static
        /// constructor.
        /// </summary>
        public static readonly int Hash;
        /// <summary>
        /// Applied and Bursts are public static ints that any code can change.
        /// </summary>
        public static int Applied;
        public static int Bursts;

        public static bool Ours
        {
            get
            {
                throw null;
            }
        }

        public static float ChanceFor(ItemDrop.ItemData weapon, bool secondary, StatSet s, Subjects scope)
        {
            throw null;
        }

        public static float Duration(StatSet s)
        {
            throw null;
        }

        public static void Apply(Character target, Player me, float seconds)
        {
            throw null;
        }
    }

    public static class Impale
    {
        /// <summary>
        /// Private per-target record: an int stack count and a float time.
        /// </summary>
        private class State
        {
            public int Stacks;
            public float Until;
        }

        public static int On(Character target)
        {
            throw null;
        }

        public static int LimitOf(StatSet s)
        {
            throw null;
        }

        public static float PerStack(StatSet s)
        {
            throw null;
        }

        public static float Softness(Character target, StatSet s)
        {
            throw null;
        }

        /// <summary>
        /// thorns and hitBuild can be left out, which passes false and 0.
        /// </summary>
        public static float Chance(float pierce, Character target, StatSet s, bool thorns = false, float hitBuild = 0f)
        {
            throw null;
        }

        public static void Strike(Character target, HitData hit)
        {
            throw null;
        }

        public static float Share(Character target)
        {
            throw null;
        }

        public static void Forget()
        {
            throw null;
        }
    }
}
