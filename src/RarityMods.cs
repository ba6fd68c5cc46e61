/*
 * The traits a creature of raised rarity carries. Mod holds each as its own bit, so a creature's
 * traits combine with bitwise or; None is 0, the empty set.
 */
using System;

namespace PassiveTree
{
    public static class RarityMods
    {
        [Flags]
        public enum Mod
        {
            None = 0,
        }
    }
}
