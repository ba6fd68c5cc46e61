/*
 * Declares an empty internal static class marked [HarmonyPatch] with no target type or method.
 */
using HarmonyLib;
using UnityEngine;

namespace PassiveTree.Gear {
  [HarmonyPatch]
  internal static class InputConflict {
  }
}
