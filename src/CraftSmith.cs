/*
 * Declares two static classes, each holding one private nested class marked [HarmonyPatch].
 * Smelter_Hover has no target in the attribute. Inventory_AddItem_Craft patches the by-name
 * Inventory.AddItem that crafting gives its item through: when the item added is the one the
 * crafting panel's selected recipe makes, the craft is reported to CraftWorkHooks.Crafted.
 */
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
  public static class CraftSmith
  {
    [HarmonyPatch]
    private static class Smelter_Hover {
    }
  }

  internal static class CraftWorkCrafting
  {
    [HarmonyPatch(typeof(Inventory), nameof(Inventory.AddItem), new[] { typeof(string), typeof(int), typeof(int), typeof(int), typeof(long), typeof(string) })]
    private static class Inventory_AddItem_Craft {
      // Adds by name that are not the selected recipe's item, or that found no room, are no craft.
      private static void Postfix(string name, int stack, ItemDrop.ItemData __result) {
        Recipe r = InventoryGui.instance != null ? InventoryGui.instance.m_craftRecipe : null;
        if (__result != null && r != null && r.m_item != null && r.m_item.name == name) CraftWorkHooks.Crafted(r, stack, false);
      }
    }
  }
}
