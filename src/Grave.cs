/*
 * Grave exposes one tick call that takes the Player.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class Grave
    {
        public static void Tick(Player p)
        {
            throw null;
        }
    }
}
