/*
 * Derives a creature's star count and rarity tier. Stars come from recorded spawn stars, or for a
 * tamed creature with TameToStars on, from the higher of recorded and native stars. Tier and
 * StarsOf convert between star counts and rarity.
 */
using System.Collections.Generic;
using System.Linq;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Native rewards bound to recorded spawn evidence, not guessed combat scaling.</summary>
    public static partial class CreatureStars
    {
        public static ConfigEntry<bool> TameToStars;
        public static bool StarsWhenTamed { get { return TameToStars != null && TameToStars.Value; } }
        public static bool Animal(Character c) { return c != null && IsTame(c); }
        public static bool ForeignLevels { get { return OpenRun(); } }
        public static int Of(Character c) { return c == null ? 0 : IsTame(c) && StarsWhenTamed ? Mathf.Max(RecordedStars(c), Native(c)) : RecordedStars(c); }
        /// <summary>
        /// Bands: up to 1 star is Common, 2 to 3 Magic, 4 to 5 Rare, 6 to 7 Unique, and 8 or more
        /// Legendary. Zero and negative counts are Common.
        /// </summary>
        public static ItemRarity Tier(int stars) { return stars <= 1 ? ItemRarity.Common : stars <= 3 ? ItemRarity.Magic : stars <= 5 ? ItemRarity.Rare : stars <= 7 ? ItemRarity.Unique : ItemRarity.Legendary; }
        /// <summary>
        /// A creature is a boss either natively or when UntamedEpic accepts its prefixed name,
        /// falling back to the object name.
        /// </summary>
        public static bool RealBoss(Character c) { return c != null && (c.IsBoss() || UntamedEpic(Craftron.PrefixedName(c) ?? c.name)); }
        /// <summary>
        /// Gives the top star count of each band. The array is indexed by the tier's numeric value,
        /// so a value outside 0 to 4 throws IndexOutOfRangeException.
        /// </summary>
        public static int StarsOf(ItemRarity tier) { return new int[] { 1, 3, 5, 7, 8 }[(int)tier]; }
        public static void Tamed(Character c) { }

        private sealed class LootState
        {
            public float Factor = 1;
            public readonly HashSet<GameObject> Rows = new HashSet<GameObject>();
            public readonly List<CharacterDrop.Drop> Unscaled = new List<CharacterDrop.Drop>();
        }
    }
}
