/*
 * Shared helpers for crafting work: boss names by stage, prefab-name normalization, profession
 * routing for recipes, reroll prices paid in Eye items, a task's progress start taken from its
 * serial, and the acceptance test for incoming work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Journey board, rerolls, loading, skill progress and challenge state.</summary>
    public static class CraftWorkRuntime
    {
        public static bool Why;

        public static string BossFor(int stage)
        {
            // CraftProgress.BossIndex maps the stage to an index. An index outside
            // CraftronNames.Bosses gives null; otherwise the name comes from PrefixedBosses at the
            // same index.
            int i = CraftProgress.BossIndex(stage);
            return i < 0 || i >= CraftronNames.Bosses.Length ? null : CraftronNames.PrefixedBosses[i];
        }

        /// <summary>Journey stage from the current player's accepted context.</summary>
        public static int BossStage { get { return CraftProgress.Current.Boss.Stage; } }

        /// <summary>The day that the journal's daily limits count: days since 1970, in UTC.</summary>
        public static int Day { get { return (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalDays; } }

        public static string Normalize(string prefab)
        {
            // Lower-casing first lets "(Clone)" in any case be removed, so "Troll(Clone) " becomes
            // "troll". Null becomes empty.
            return (prefab ?? "").ToLowerInvariant().Replace("(clone)", "").Trim();
        }

        /// <summary>Crafting experience for the work: its count times CraftXpMultiplier.</summary>
        public static double ActionXP(CraftWork e)
        {
            return e == null ? 0 : e.Amount * Plugin.CraftXpMultiplier.Value;
        }

        public static bool Accessible(CraftTaskSpec s, Player p)
        {
            return true;
        }

        public static IEnumerable<string> Professions(Recipe r)
        {
            if (r != null && r.m_item != null)
            {
                string f = r.m_item.FacilityName();
                // Brew, hops, mead and poison items go to Brewer; items from the stonecutter,
                // charcoal or blastfurnace facility go to Miner; everything else goes to
                // Blacksmith. Each recipe yields one profession.
                yield return r.m_item.IsBrew() || r.m_item.IsHops() || r.m_item.IsMead() || r.m_item.IsPoison() ? CraftProgress.Brewer : (f == "stonecutter" || f == "charcoal" || f == "blastfurnace" ? CraftProgress.Miner : CraftProgress.Blacksmith);
            }
        }

        public static void IssueNow(CraftProgress cp, string profession)
        {
            if (CraftWorkLoad.IssueAllowed(WizardRules.Emergency())) Issue(cp, profession);
        }

        /// <summary>The profession's catalog tasks that the local player can reach, as the journal's objectives.</summary>
        static IEnumerable<CraftQuestJournal.Objective> Objectives(string profession)
        {
            return CraftTaskCatalog.All.Values.Where(s => s.Profession == profession && Accessible(s, Player.m_localPlayer)).Select(s => s.Objective);
        }

        /// <summary>An objective is drawn only when no task on the board already asks for it.</summary>
        static Func<CraftQuestJournal.Objective, bool> NotOnBoard(CraftProgress cp)
        {
            return o => !cp.Journal.Tasks.Values.Any(a => a != null && a.Event == o.Event);
        }

        /// <summary>Fills each free slot of the profession from the catalog, sized from its completed tasks.</summary>
        public static void Issue(CraftProgress cp, string profession)
        {
            for (int i = 0; i < cp.Journal.SlotsOf(profession); ++i) cp.Journal.Issue(profession, cp.Journal.CompletedOf(profession), BossStage, Objectives(profession), NotOnBoard(cp), null);
        }

        public static void IssueAll(CraftProgress cp)
        {
            foreach (string profession in CraftProgress.Professions) Issue(cp, profession);
        }

        public static int RerollPrice(CraftProgress cp)
        {
            // Passes true as the last argument when TaskLimits is "legacy".
            return cp == null ? 0 : CraftProgress.RerollCost(cp.Boss.Stage, cp.TotalCompleted, cp.TaskLimits == "legacy");
        }

        public static int EyesHeld()
        {
            if (Player.m_localPlayer == null || Player.m_localPlayer.GetInventory() == null) return 0;
            return Player.m_localPlayer.GetInventory().CountItems(CraftronMisc.Eye);
        }

        public static bool CanAffordReroll(CraftProgress cp)
        {
            // Compares the price with the count of Eye items in the local player's inventory.
            return Player.m_localPlayer != null && RerollPrice(cp) <= Player.m_localPlayer.GetInventory().CountItems(CraftronMisc.Eye);
        }

        public enum RerollResult { Done, NoTask, Poor }

        /// <summary>Gives the slot a new task of its profession for RerollPrice Eyes, taken only when the journal rerolls it.</summary>
        public static RerollResult Reroll(CraftProgress cp, string key)
        {
            if (cp == null) return RerollResult.NoTask;
            if (!CanAffordReroll(cp)) return RerollResult.Poor;
            int price = RerollPrice(cp);
            if (cp.Journal.Reroll(key, Day, cp.Journal.CompletedOf, BossStage, Objectives, new[] { CraftQuestJournal.ProfessionOf(key) }, NotOnBoard(cp), () => UnityEngine.Random.value) == null) return RerollResult.NoTask;
            Player.m_localPlayer.GetInventory().RemoveItem(CraftronMisc.Eye, price);
            return RerollResult.Done;
        }

        public static double StartOf(CraftQuestJournal.Active task)
        {
            // A serial above ten times int.MaxValue gives its remainder modulo int.MaxValue minus
            // one, capped at Count. A smaller serial gives Serial - 1, so 5 gives 4. Both are
            // floored at 0, so Serial 0 gives 0.
            return task == null ? 0d : Math.Max(0d, task.Serial > (long)int.MaxValue * 10 ? Math.Min((task.Serial % int.MaxValue) - 1, task.Count) : task.Serial - 1);
        }

        public static bool Receive(CraftWork e)
        {
            // Work needs a positive count and a known profession entry. Brewer work and "reset"
            // actions are accepted without action XP; all other work needs positive ActionXP.
            if (e == null || e.Amount <= 0 || CraftProgress.KnownProfession(e.Profession) == null) return false;
            return e.Profession == CraftProgress.Brewer || e.Action == "reset" || ActionXP(e) > 0;
        }

        public static void Reset(string cause)
        {
        }
    }
}
