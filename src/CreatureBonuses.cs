/*
 * Classifies how a creature relates to a player through Role (its keeper plus pet, companion or
 * minion flags) and exposes its damage increase, health factor and damage-taken factor. A taken
 * factor of 1 leaves damage unchanged.
 */
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Creature-source value factors after the creature level has been finalized.</summary>
    public static class CreatureBonuses
    {
        public struct Role
        {
            public Player Keeper;
            public bool Pet, Companion, Minion;
        }

        public static Role Of(Character c) { return new Role(); }
        public static float DamageIncrease(Character c) { return 0; }
        public static float HealthFactor(Character c) { return 0; }
        public static float TakenFactor(Character c) { return 1; }
    }
}
