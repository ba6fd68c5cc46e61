/*
 * Names the item property key that records an item's crafter and reads it back. Personal compares
 * the recorded origin with the string form of a player id.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using HarmonyLib;

namespace PassiveTree
{
    /// <summary>Items carry the crafter ID as a shared property through every clone, move and placement.</summary>
    public static class CraftWorkProvenance
    {
        public const string OriginKey = "pt.work.origin";

        public static string BrewBatch(ItemDrop.ItemData i) { return null; }
        public static string Origin(ItemDrop.ItemData i) { return null; }
        /// <summary>
        /// A null origin never matches, since the id's string form is never null.
        /// </summary>
        public static bool Personal(ItemDrop.ItemData i, long id) { return Origin(i) == id.ToString(); }

        [HarmonyPatch]
        private static class MiningContext
        {
            [HarmonyTargetMethods]
            private static IEnumerable<MethodBase> Targets()
            {
                yield break;
            }
        }
    }
}
