/*
 * Harmony patch on ObjectDB's UpdateRegisters: before the items are indexed, entries whose prefab
 * is gone (null or destroyed) are dropped from m_items, so the index never reads a dead prefab.
 */
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
  [HarmonyPatch(typeof(ObjectDB), "UpdateRegisters")]
  internal static class ObjectDbGuard
  {
    private static void Prefix(ObjectDB __instance)
    {
      __instance.m_items.RemoveAll(go => go == null);
    }
  }
}
