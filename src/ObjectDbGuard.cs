/*
 * Declares an empty internal class marked as a Harmony patch on ObjectDB's UpdateRegisters.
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
  }
}
