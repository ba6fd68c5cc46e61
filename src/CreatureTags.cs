/*
 * Declares flag tags for what a character is: player, boss, tamed, summoned, animal, foe or dead.
 * Each flag is a distinct power of two, so several can be combined in one value.
 */
using System;
using HarmonyLib;

namespace PassiveTree
{
    public static class CreatureTags
    {
        [Flags]
        public enum Mark
        {
            None = 0, Player = 1, Boss = 2, Tamed = 4, Summoned = 8, Animal = 16, Foe = 32, Dead = 64
        }

        public static Mark Of(Character c) { return Mark.None; }
        public static bool Has(Character c, Mark want) { return false; }
        public static bool Minion(Character c) { return false; }
        public static string Say(Character c) { return ""; }
    }
}
