/*
 * Slot key normalization for the crafting journal, and the rule for post-craft objectives.
 */
namespace PassiveTree
{
    public sealed partial class CraftQuestJournal
    {
        /// <summary>Trims the key and upper-cases the slot marker, so "Miner|g1 " becomes "Miner|G1"; null becomes empty.</summary>
        public static string NormalizeTaskKey(string key)
        {
            key = (key ?? "").Trim();
            int bar = key.LastIndexOf("|g", System.StringComparison.Ordinal);
            return bar >= 0 ? key.Substring(0, bar) + "|G" + key.Substring(bar + 2) : key;
        }
    }

    public static class PostCraftRules
    {
        /// <summary>Consume and Harvest objectives are post-craft objectives.</summary>
        public static bool Postable(CraftQuestJournal.Objective o)
        {
            return o != null && (string.Equals(o.Task, "Consume", System.StringComparison.OrdinalIgnoreCase) || string.Equals(o.Task, "Harvest", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
