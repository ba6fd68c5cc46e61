/*
 * A player's crafting progress: professions, the journey boss reached, completed task total and
 * the task limit scheme, with the stage-to-boss index and reroll price rules.
 */
using System;
using System.Collections.Generic;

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

        /// <summary>Boss index for a journey stage: stage 1 is the first boss, 0 or less gives -1.</summary>
        public static int BossStage(int stage)
        {
            return stage - 1;
        }

        /// <summary>The profession's name when it is known, null otherwise.</summary>
        public static string Entry(string profession)
        {
            return Array.IndexOf(Professions, profession) >= 0 ? profession : null;
        }

        /// <summary>
        /// One Eye per boss stage, plus one per ten completed tasks under the new limits.
        /// </summary>
        public static int RerollCostOfMerit(int stage, int totalCompleted, bool legacy)
        {
            return Math.Max(1, Math.Max(0, stage) + (legacy ? 0 : Math.Max(0, totalCompleted) / 10));
        }
    }
}
