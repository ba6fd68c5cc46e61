/*
 * World inputs of creature levels: the world percent, the non-timer scale, the leveling formula
 * and the creature timer that applies levels.
 */
using UnityEngine;

namespace PassiveTree
{
    public static partial class CreatureLevels
    {
        /// <summary>Stored levels are read unscaled outside the creature timer.</summary>
        const float NonTimerScale = 1f;

        /// <summary>Journey progress in percent: ten per boss stage.</summary>
        static int WorldPercent(PlayerProfile profile)
        {
            return profile == null ? 0 : Mathf.Max(0, CraftStages.Get()) * 10;
        }
    }

    public static class LevelingFormula
    {
        /// <summary>World percent per extra creature level.</summary>
        public const int CreatureNext = 10;
    }

    public static class CreatureTimer
    {
        /// <summary>Stores the level, rarity row and boss flag on the creature.</summary>
        public static void Check(Character c, int level, int row, bool boss)
        {
            if (c == null || c.m_nview == null || c.m_nview.GetZDO() == null) return;
            c.m_nview.GetZDO().Set("level", level);
            c.m_nview.GetZDO().Set("level_row", row);
            c.m_nview.GetZDO().Set("level_boss", boss);
        }
    }
}
