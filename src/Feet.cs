/*
 * Movement, gathering and gate helpers. Heights reports a fall value and a player's height above
 * ground. Gathering holds timing constants, a last-gathered time, private queued and worked
 * records, and a nested chain popup counter. GatherTrace switches a trace flag from a Terminal and
 * takes swing values, and ForageItems classifies wild food prefab names. GoldlightGate identifies
 * gates, reads links from ZDO data and supplies an interactive Face component, while
 * GoldlightGateMap keeps gate and pin pairs for a map view opened at a TeleportWorld.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Managers;
using TMPro;
using UnityEngine;

namespace PassiveTree
{
    public static class Heights
    {
        public static float Fall => throw null;
        public static float AboveGround(Player p)
        {
            throw null;
        }
    }

    public static class Gathering
    {
        /// <summary>
        /// Private pairing of an index with a distance as a float.
        /// </summary>
        private struct AreaCandidate
        {
            public int Index;
            public float Distance;
        }
        /// <summary>
        /// Two seconds, a quarter of HarvestMoveSeconds: 2 × 4 = 8.
        /// </summary>
        public const float WorkHasteSeconds = 2.0f;
        public const float HarvestMoveSeconds = 8.0f;

        /// <summary>
        /// Public and writable from any code; it holds 0 until something assigns it.
        /// </summary>
        public static float LastGathered = 0.0f;

        /// <summary>
        /// Private value record: a time, the player, a prefab, a position and a pitch, plus a chain
        /// flag and an int ChainId.
        /// </summary>
        private struct Pending
        {
            public float At;
            public Player Who;
            public GameObject Prefab;
            public Vector3 Where;
            public float Pitch;
            public bool Chain;
            public int ChainId;
        }

        /// <summary>
        /// Private value record pairing a DropTable and a position with a seed prefab name, a
        /// splash HitData and an area index with its fraction.
        /// </summary>
        private struct Worked
        {
            public DropTable Table;
            public Vector3 At;
            public string SeedPrefab;
            public HitData Splash;
            public int AreaIndex;
            public float AreaFraction;
        }

        /// <summary>
        /// Private and nested, so only Gathering's own members can call Bump, Tick or Clear.
        /// </summary>
        private static class ChainPopups
        {
            public const float FontSize = 20.400002f;

            /// <summary>
            /// One popup: an int Id and Count, a position with an optional item Transform, two
            /// float times Born and Until, and the TextMeshPro label.
            /// </summary>
            private sealed class Popup
            {
                public int Id;
                public int Count;
                public Vector3 At;
                public Transform Item;
                public float Born;
                public float Until;
                public TextMeshProUGUI Text;
            }

            public static void Bump(int id, Vector3 at, Transform item = null)
            {
                throw null;
            }

            public static void Tick()
            {
                throw null;
            }

            public static void Clear()
            {
                throw null;
            }
        }

        public static bool IsOreRock(string name)
        {
            throw null;
        }

        public static bool ChoppingNow
        {
            get
            {
                throw null;
            }
        }

        public static bool MiningNow
        {
            get
            {
                throw null;
            }
        }

        public static float WorkSpeedFor(WeaponKind kind, StatSet stats, bool active, int comfort)
        {
            throw null;
        }

        public static float WorkSpeed(WeaponKind kind, StatSet stats)
        {
            throw null;
        }

        public static void HasteByHit(HitData hit, bool wood, bool ore)
        {
            throw null;
        }

        public static void Tick()
        {
            throw null;
        }

        public static void Shutdown()
        {
            throw null;
        }
    }

    public static class GatherTrace
    {
        /// <summary>
        /// Plain public static flag, false until set, and writable from any code.
        /// </summary>
        public static bool On;

        public static void Toggle(Terminal context)
        {
            throw null;
        }

        public static void Tick()
        {
            throw null;
        }

        public static void Swing(float chopBefore, float pickBefore, float chopAfter, float pickAfter, float mult, Skills.SkillType skill, StatSet s)
        {
            throw null;
        }
    }

    public static class ForageItems
    {
        public static bool IsWildFood(string prefabName)
        {
            throw null;
        }

        public static IEnumerable<string> WildFood
        {
            get
            {
                throw null;
            }
        }
    }

    public static class GoldlightGate
    {
        public const string Id = "PT_GoldlightGate";
        /// <summary>
        /// Computed once from Id during static initialisation, so it always matches Id for the life
        /// of the process.
        /// </summary>
        public static readonly int Hash = StringExtensionMethods.GetStableHashCode(Id);

        /// <summary>
        /// A default Link has Valid false, a zero Pos and an all-zero Rot; an all-zero quaternion
        /// is not the identity rotation, so Pos and Rot mean nothing on a Link whose Valid is
        /// false.
        /// </summary>
        public struct Link
        {
            public bool Valid;
            public Vector3 Pos;
            public Quaternion Rot;
            public string Name;
        }

        /// <summary>
        /// Value record for one gate: its ZDOID, a tag string, position, rotation and a Gold flag.
        /// </summary>
        public struct Gate
        {
            public ZDOID Id;
            public string Tag;
            public Vector3 Pos;
            public Quaternion Rot;
            public bool Gold;
        }

        public static bool Has
        {
            get
            {
                throw null;
            }
        }

        public static bool Is(TeleportWorld t)
        {
            throw null;
        }

        public static Link LinkOf(ZDO zdo)
        {
            throw null;
        }

        /// <summary>
        /// Its public methods fill the Hoverable, Interactable and TextReceiver contracts, so their
        /// names and signatures have to stay as declared.
        /// </summary>
        public sealed class Face : MonoBehaviour, Hoverable, Interactable, TextReceiver
        {
            public string GetHoverName()
            {
                throw null;
            }

            public float GetHoverOffset()
            {
                throw null;
            }

            public string GetHoverText()
            {
                throw null;
            }

            public bool Interact(Humanoid human, bool hold, bool alt)
            {
                throw null;
            }

            public bool UseItem(Humanoid user, ItemDrop.ItemData item)
            {
                throw null;
            }

            public string GetText()
            {
                throw null;
            }

            public void SetText(string text)
            {
                throw null;
            }
        }
    }

    public static class GoldlightGateMap
    {
        /// <summary>
        /// Private pairing of a gate record with its Minimap pin.
        /// </summary>
        private sealed class Entry
        {
            public GoldlightGate.Gate G;
            public Minimap.PinData Pin;
        }

        public static bool IsOpen
        {
            get
            {
                throw null;
            }
        }

        public static void Open(TeleportWorld at)
        {
            throw null;
        }
    }
}
