/*
 * Declares two static classes, each holding one private nested class marked [HarmonyPatch] with no
 * target in the attribute.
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
    [HarmonyPatch]
    private static class Inventory_AddItem_Craft {
    }
  }
}
