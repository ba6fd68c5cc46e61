/*
 * Jewel and gem helpers for the passive tree. GemEffects reads a Progress to produce stat
 * additions, socket trail summaries, path lengths, area effects, tear text lines and gate sets.
 * Glancing works on a Character's incoming HitData against a StatSet. JewelReveal holds private
 * Orig records of a node's name, icon, mods, options, socket and jewel, next to reveal queries and
 * a call made after a socket changes.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
    public static class GemEffects
    {
        public static float CorruptMagicBoost(Progress pr)
        {
            throw null;
        }

        public static bool CorruptMagic(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static void AddStats(StatSet target, Progress pr)
        {
            throw null;
        }

        /// <summary>
        /// All four out parameters must be assigned on every returning path, so gem, per, total and
        /// nodes hold defined values even when the result is false.
        /// </summary>
        public static bool TrailSummary(Progress pr, string socket, out Jewels.Gem gem, out Mod per, out Mod total, out int nodes)
        {
            throw null;
        }

        public static int PathLength(Progress pr, string socket)
        {
            throw null;
        }

        public static AreaFx Areas(Progress pr)
        {
            throw null;
        }

        public static List<string> TearLines(Progress pr, Node n)
        {
            throw null;
        }

        public static HashSet<string> Gates(Progress pr, HashSet<string> reachable, string except = null)
        {
            throw null;
        }

        /// <summary>
        /// Each instance gets its own new collections from the field initializers, so two AreaFx
        /// objects never share Granted, Muted or Extra; readonly stops the fields being reassigned,
        /// not the collections being filled.
        /// </summary>
        public sealed class AreaFx
        {
            public readonly HashSet<string> Granted = new HashSet<string>();
            public readonly HashSet<string> Muted = new HashSet<string>();
            public readonly List<Mod> Extra = new List<Mod>();
            public bool Empty => throw null;
        }
    }

    public static class Glancing
    {
        public static float Cut(StatSet s)
        {
            throw null;
        }

        public static float Roll(Character c, HitData hit, StatSet s)
        {
            throw null;
        }

        public static bool WillMeetBlock(Character c, HitData hit)
        {
            throw null;
        }

        public static void Spend(HitData hit)
        {
            throw null;
        }
    }

    public static class JewelReveal
    {
        /// <summary>
        /// Private to JewelReveal: it keeps a Node alongside its name, icon, extra text, mastery
        /// id, mods, options, notable flag, socket and jewel strings.
        /// </summary>
        private sealed class Orig
        {
            public Node Node;
            public string Name;
            public string Icon;
            public string Extra;
            public string MasteryId;
            public List<Mod> Mods;
            public List<NodeOption> Options;
            public bool MasteryNotable;
            public string Socket;
            public string Jewel;
        }

        public static bool IsRevealNode(Node n)
        {
            throw null;
        }

        public static bool Concealed(Node n)
        {
            throw null;
        }

        public static bool PathHidden(Node n)
        {
            throw null;
        }

        public static List<string> RevealedAt(string socket)
        {
            throw null;
        }

        public static string SourceTitle(Node n)
        {
            throw null;
        }

        public static bool Refresh(Progress pr)
        {
            throw null;
        }

        public static List<Mod> ValuesOf(Node src)
        {
            throw null;
        }

        public static void AfterSocketChange()
        {
            throw null;
        }
    }
}
