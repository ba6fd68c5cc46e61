/*
 * Describes one catalog task and tests crafting work against it. Work matches when its action and
 * subject agree ignoring case, its count is positive, the spec is accessible to the local player,
 * and the first required fact is present or exempt. Objective turns the spec into the journal's
 * template, with the event name "Action:Subject".
 */
using System;
using System.Linq;

namespace PassiveTree
{
    /// <summary>Immutable, browsable catalog rule for crafting work.</summary>
    public sealed class CraftTaskSpec
    {
        public string Id, Profession, Action, Subject, English, HudText, ProgressUnit, GateItem, ComposerTemplate, ConditionKey;
        public int Count, Station, Kinds, ConditionCount, TargetIndex;
        public double Multiplier, ConditionWeight;
        public string[] Facts = new string[0], Reset = new string[0];
        public bool Unique, Once;

        public bool Matches(CraftWork work) { return Matches(work, 0); }

        public bool Matches(CraftWork work, int bossStage)
        {
            if (work == null || !string.Equals(work.Action, Action, StringComparison.OrdinalIgnoreCase) || !string.Equals(work.Subject, Subject, StringComparison.OrdinalIgnoreCase) || work.Amount <= 0) return false;
            if (!CraftWorkRuntime.Accessible(this, Player.m_localPlayer)) return false;
            // Only the text before the first '+' in the first Facts entry is checked.
            string required = Facts != null && Facts.Length > 0 ? Facts[0].Split('+')[0] : "";
            // tool_action, died and stealth_kill always pass; world_kill passes only when no boss
            // is defined for the given stage.
            return string.IsNullOrEmpty(required) || work.Fact(required) != null ||
                (string.Equals(required, "tool_action", StringComparison.OrdinalIgnoreCase) || string.Equals(required, "died", StringComparison.OrdinalIgnoreCase) || string.Equals(required, "stealth_kill", StringComparison.OrdinalIgnoreCase) || (string.Equals(required, "world_kill", StringComparison.OrdinalIgnoreCase) && CraftWorkRuntime.BossFor(bossStage) == null));
        }

        public CraftQuestJournal.Objective Objective
        {
            // This event name must equal the one a recorder passes to CraftQuestJournal.Record,
            // which compares them case-sensitively.
            get { return new CraftQuestJournal.Objective(Subject, Action + ":" + Subject, Count, Once); }
        }
    }
}
