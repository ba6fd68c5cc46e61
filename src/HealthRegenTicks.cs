/*
 * Declares an internal static class whose private nested class FoodClock is marked as a Harmony
 * patch on Player's UpdateFood method.
 */
using BepInEx;
using HarmonyLib;
using System.Reflection.Emit;
using Jotunn.Configs;
using UnityEngine;

namespace PassiveTree
{
    internal static class HealthRegenTicks
    {
        [HarmonyPatch(typeof(Player), "UpdateFood")]
        private static class FoodClock {
        }
    }
}
