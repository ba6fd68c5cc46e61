/*
 * Marks a Harmony patch on Character's RPC_Damage and holds the constant BaseIncrease, 0.15.
 */
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
  [HarmonyPatch(typeof(Character), "RPC_Damage")]
  internal static class NoStaggerBonus
  {
    public const float BaseIncrease = 0.15f;
  }
}
