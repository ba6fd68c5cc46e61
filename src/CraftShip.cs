/*
 * Reads ship and weather state: whether a ship has an anchor, and whether weather is active while
 * a local player and a game exist.
 */
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public static class CraftShip
    {
        public static bool HasAnchor(Ship ship) { return ship != null && ship.HasAnchor(); }
        public static bool Storm { get { return Player.m_localPlayer != null && Game.instance != null && Game.instance.IsWeatherActive(); } }

        private struct Keeled
        {
            public bool On;
            public float Steer;
        }
    }
}
