/*
 * Declares a static class holding one private nested class marked [HarmonyPatch] with no target
 * given.
 */
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
    public static class DropBlocker
    {
        [HarmonyPatch]
        private static class ByHit {
        }
    }
}
