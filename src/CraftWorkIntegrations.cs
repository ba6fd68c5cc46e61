/*
 * World integrations that feed crafting work, recognized actor names, progress delivery, quest
 * geometry rules, piece packing and blueprint records, the work load gate and the journey-board
 * boss table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree
{
    public static class CraftWorkIntegrations
    {
        public interface ITarget { void Tick(double dt); }

        public static ITarget[] Targets = new ITarget[0];

        public static void RegisterAll() { }
    }

    public static class Recognized
    {
        /// <summary>Trimmed player names that get the "named" fact.</summary>
        public static readonly HashSet<string> Actors = new HashSet<string>(StringComparer.Ordinal);
    }

    /// <summary>Applies accepted work to the named player's crafting progress.</summary>
    public static class CraftProgressMessage
    {
        public static readonly List<KeyValuePair<long, CraftWork>> Applied = new List<KeyValuePair<long, CraftWork>>();

        /// <summary>
        /// Records the work on each matching task of the local player's journal, retires finished
        /// tasks within the daily limit, credits each retired task's reward and CraftTaskPoints to
        /// the craft points, and issues new tasks into the freed slots.
        /// </summary>
        public static void Apply(string name, long id, CraftWork work)
        {
            if (work == null || !CraftWorkRuntime.Receive(work)) return;
            Applied.Add(new KeyValuePair<long, CraftWork>(id, work));
            CraftProgress cp = CraftProgress.Current;
            int day = CraftWorkRuntime.Day;
            List<CraftQuestJournal.Active> before = cp.Journal.Tasks.Values.Where(a => a != null).ToList();
            foreach (CraftTaskSpec spec in CraftTaskCatalog.All.Values.Where(s => s.Matches(work, work.BossStage)))
                foreach (string key in cp.Journal.Tasks.Keys.ToList())
                {
                    CraftQuestJournal.Active a;
                    // A task finished on a positive day keeps its slot: it is set waiting, for CompleteWaiting to retire.
                    if (cp.Journal.Record(key, spec.Objective.Event, work.Amount, 0, true, day) == 2 && cp.Journal.Tasks.TryGetValue(key, out a) && a != null) a.FinishedDay = 0;
                }
            cp.Journal.CompleteWaiting(day);
            foreach (CraftQuestJournal.Active a in before.Where(a => !cp.Journal.Tasks.ContainsValue(a)))
            {
                int points = a.Reward + Plugin.CraftTaskPoints.Value;
                cp.Points += points; ++cp.TotalCompleted;
                Plugin.Log.LogInfo($"Task {a.Task} {a.Event} done {a.Done}/{a.Count}: {points} craft points");
                CraftWorkRuntime.IssueNow(cp, CraftQuestJournal.ProfessionOf(a.Task));
            }
        }
    }

    public static class CraftQuestRules
    {
        public const float NearDistance = 20f;

        /// <summary>True when the point lies within NearDistance of x, y, z.</summary>
        public static bool Near(Vector3 at, ref float x, ref float y, ref float z)
        {
            return Vector3.Distance(at, new Vector3(x, y, z)) <= NearDistance;
        }
    }

    /// <summary>Pieces stamped with the player who placed them, so they can be packed again.</summary>
    public static class Packing
    {
        public const string Key = "pt_packer";
        public static bool CanPack(Piece piece) { return piece != null && piece.GetComponent<ZNetView>() != null; }
        public static void Stamp(Piece piece, long player) { ZNetView view = piece.GetComponent<ZNetView>(); if (view != null && view.IsValid()) view.GetZDO().Set(Key, player); }
    }

    /// <summary>Placements recorded per player for blueprints.</summary>
    public static class Blueprinting
    {
        public static readonly Dictionary<long, List<string>> Placed = new Dictionary<long, List<string>>();
        public static bool CanRecord(Piece piece) { return piece != null; }
        public static void RecordPlacement(Piece piece, long player)
        {
            List<string> list;
            if (!Placed.TryGetValue(player, out list)) Placed[player] = list = new List<string>();
            list.Add(Utils.GetPrefabName(piece.gameObject));
        }
    }

    public static class WizardRules
    {
        public static bool Emergency() { return false; }
    }

    public static class CraftWorkLoad
    {
        /// <summary>No new work is issued during an emergency.</summary>
        public static bool IssueAllowed(bool emergency) { return !emergency; }
    }

    public static class CraftWorkBosses
    {
        public sealed class Boss
        {
            public string Prefab, Name;
            public Heightmap.Biome Biome;
            public int MinLevel;
        }

        public static readonly (string Prefab, string Name, Heightmap.Biome Biome)[] Available =
        {
            ("Eikthyr", "Eikthyr", Heightmap.Biome.Meadows),
            ("gd_king", "The Elder", Heightmap.Biome.BlackForest),
            ("Bonemass", "Bonemass", Heightmap.Biome.Swamp),
            ("Dragon", "Moder", Heightmap.Biome.Mountain),
            ("GoblinKing", "Yagluth", Heightmap.Biome.Plains),
            ("SeekerQueen", "The Queen", Heightmap.Biome.Mistlands),
            ("Fader", "Fader", Heightmap.Biome.AshLands),
        };

        /// <summary>Levels per journey stage.</summary>
        public const int LevelsPerStage = 10;

        /// <summary>The boss for the stage, clamped into the table; planets past the first add a full table of levels each.</summary>
        public static Boss Current(int stage, int planet)
        {
            int i = Math.Max(0, Math.Min(Available.Length - 1, stage));
            return new Boss { Prefab = Available[i].Prefab, Name = Available[i].Name, Biome = Available[i].Biome, MinLevel = (i + Math.Max(0, planet) * Available.Length) * LevelsPerStage };
        }
    }
}
