/*
 * Tagged as a Harmony patch on InventoryGui's DoCrafting, which is found by a method-name string;
 * it holds a private Worn record of a flag, a grid position and a prefab name.
 */
using HarmonyLib;
using UnityEngine;

namespace PassiveTree.Gear {
    [HarmonyPatch(typeof(InventoryGui), "DoCrafting")]
    internal static class UpgradeKeepsWorn {
        private struct Worn {
            public bool Was;
            public Vector2i Pos;
            public string Prefab;
        }
    }
}
