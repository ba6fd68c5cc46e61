/*
 * Tagged as a Harmony patch on InventoryGui's DoCrafting, which is found by a method-name string;
 * it holds a private Worn record of a flag, a grid position and a prefab name. Before an upgrade it
 * notes whether the item is worn, and after it wears the upgraded item found in that cell again.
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

        // Before the upgrade: whether the item being upgraded is worn, where it lies and its prefab.
        private static void Prefix(InventoryGui __instance, out Worn __state)
        {
            var item = __instance.m_craftUpgradeItem;
            __state = new Worn { Was = item != null && item.m_equipped, Pos = item?.m_gridPos ?? default, Prefab = State.Prefab(item) };
        }

        // After it: the upgraded item found there is worn again.
        private static void Postfix(Player player, Worn __state)
        {
            if (!__state.Was) return;
            var item = player.GetInventory().GetAllItems().Find(i => i.m_gridPos.x == __state.Pos.x && i.m_gridPos.y == __state.Pos.y);
            if (item != null && State.Prefab(item) == __state.Prefab) player.EquipItem(item);
        }
    }
}
