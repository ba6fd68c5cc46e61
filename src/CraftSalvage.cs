/*
 * Declares the salvage material classes and the lookups from an item id to its material, salvage
 * chip and return chance.
 */
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public static class CraftSalvage
    {
        public enum Material { None, Metal, Leather, Wood, Magic }

        public static Material ClassOf(string id) { return Material.None; }
        public static Subject ChipOf(Material m) { return new Subject(); }
        public static float ReturnChance(string id) { return 0f; }
    }
}
