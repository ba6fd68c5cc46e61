/*
 * Entry points for crystal targets struck by a hit or bursting from one, crystals grown on a
 * character from a creator's stat, and crystal walls.
 */
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Crystal effects derived from CreatedTargets instead of foreign sphere objects.</summary>
    public static class Crystals
    {
        public static void Struck(CreatedTarget c, HitData hit) { }
        public static void Burst(CreatedTarget c, HitData by) { }
        public static void Grow(Player creator, Character target, Stat source) { }
        public static void Wall(CreatedTarget c) { }
    }
}
