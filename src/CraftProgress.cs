/*
 * A player's crafting progress: professions, the journey boss reached, completed task total and
 * the task limit scheme, with the stage-to-boss index and reroll price rules; its task journal,
 * work state and craft points, kept in the player's own data when the player saves and read back
 * when the player loads.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;
using Newtonsoft.Json;

namespace PassiveTree
{
    public sealed class CraftProgress
    {
        public const string Brewer = "Brewer", Miner = "Miner", Blacksmith = "Blacksmith";
        public static readonly string[] Professions = { Blacksmith, Miner, Brewer, "Mage" };
        public static CraftProgress Current = new CraftProgress();

        public sealed class BossState
        {
            public int Stage;
            public int PlanetIndex;
        }

        public readonly BossState Boss = new BossState();
        public int TotalCompleted;
        /// <summary>"legacy" or "next2", as CraftQuestJournal saves it.</summary>
        public string TaskLimits = "next2";
        public readonly CraftQuestJournal Journal = new CraftQuestJournal();
        public readonly CraftWorkState Work = new CraftWorkState();
        /// <summary>Craft points earned by finished tasks.</summary>
        public int Points;
        /// <summary>Prefix of the entries this progress keeps in the player's data.</summary>
        public const string Key = "pt_craft.";

        public void Save(IDictionary<string, string> data)
        {
            data[Key + "journal"] = Text(Journal.Save);
            data[Key + "work"] = Text(Work.Save);
            data[Key + "points"] = CraftWorkCodec.Long(Points);
            data[Key + "completed"] = CraftWorkCodec.Long(TotalCompleted);
        }

        public void Load(IDictionary<string, string> data)
        {
            Journal.Load(Map(data, Key + "journal"));
            Work.Load(Map(data, Key + "work"));
            Points = WorkCodec.Int(data, Key + "points");
            TotalCompleted = WorkCodec.Int(data, Key + "completed");
        }

        static string Text(Action<IDictionary<string, string>> save) { Dictionary<string, string> d = new Dictionary<string, string>(); save(d); return JsonConvert.SerializeObject(d); }

        static Dictionary<string, string> Map(IDictionary<string, string> data, string key) { string s; return data.TryGetValue(key, out s) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(s) : new Dictionary<string, string>(); }

        /// <summary>Boss index for a journey stage: stage 1 is the first boss, 0 or less gives -1.</summary>
        public static int BossIndex(int stage)
        {
            return stage - 1;
        }

        /// <summary>The profession's name when it is known, null otherwise.</summary>
        public static string KnownProfession(string profession)
        {
            return Array.IndexOf(Professions, profession) >= 0 ? profession : null;
        }

        /// <summary>
        /// One Eye per boss stage, plus one per ten completed tasks under the new limits.
        /// </summary>
        public static int RerollCost(int stage, int totalCompleted, bool legacy)
        {
            return Math.Max(1, Math.Max(0, stage) + (legacy ? 0 : Math.Max(0, totalCompleted) / 10));
        }
    }

    internal static class CraftProgressSaving
    {
        [HarmonyPatch(typeof(Player), nameof(Player.Save))]
        private static class Player_Save
        {
            private static void Prefix(Player __instance) { CraftProgress.Current.Save(__instance.m_customData); Progress.Current.Save(__instance.m_customData); }
        }

        /// <summary>A loaded character gets its own progress, catalog tasks in its free slots, and its passive tree.</summary>
        [HarmonyPatch(typeof(Player), nameof(Player.Load))]
        private static class Player_Load
        {
            private static void Postfix(Player __instance)
            {
                (CraftProgress.Current = new CraftProgress()).Load(__instance.m_customData);
                CraftWorkRuntime.IssueAll(CraftProgress.Current);
                Progress.Current = Progress.Load(__instance.m_customData);
            }
        }
    }
}
