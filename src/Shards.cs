/*
 * Entry points for a creator breaking a target and for a target's burst.
 */
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Broken foe, child and burst from the parent CreatedTarget.</summary>
    public static class Shards
    {
        public static void Broke(Player creator, Character target) { }
        public static void Burst(CreatedTarget c, HitData by) { }
    }
}
