/*
 * Declares the boss altar pieces, all with fixed results. BossBiome starts empty and nothing here
 * fills it, ServerTick and BossDefeated do nothing, and Placed returns a new empty list on each
 * call. PinLabel gives the same text for any position, and PinSprite returns Shrine.MajorSprite.
 * Altar is a Unity component the game can hover and interact with; its hover name and offset are
 * fixed, its hover text is empty, and it refuses every interaction and item use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree
{
    public static class PowerAltar
    {
        public const string Name = "PT_PowerAltar";
        /// <summary>
        /// A mutable static string that nothing here assigns.
        /// </summary>
        public static string Last;

        // Every Valheim boss, keyed by the prefab's own name, with the biome its fight is in.
        // The first attempt split on "Main" and left "YagluthDrake" readable only as "Yagluth",
        // which for the Twins, Moder and Queen published the drake's key instead of "Gorge".
        public static readonly Dictionary<string, Heightmap.Biome> BossBiome =
            new Dictionary<string, Heightmap.Biome>();

        public static void ServerTick() { }

        public static List<Vector3> Placed() { return new List<Vector3>(); }

        public static Sprite PinSprite() { return Shrine.MajorSprite(); }

        /// <summary>
        /// The position is ignored; every pin gets the same label.
        /// </summary>
        public static string PinLabel(Vector3 at) { return "a Kaizo Node"; }

        public static void BossDefeated(string key, Vector3 at, bool loud) { }

        public sealed class Altar : MonoBehaviour, Hoverable, Interactable
        {
            public string GetHoverName() { return "Kaizo Node"; }
            public float GetHoverOffset() { return 1.8f; }
            public string GetHoverText() { return ""; }
            public bool Interact(Humanoid user, bool hold, bool alt) { return false; }
            public bool UseItem(Humanoid user, ItemDrop.ItemData item) { return false; }
        }
    }
}
