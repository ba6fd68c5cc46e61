/*
 * Where CreatureStars reads a creature's stars: the stars recorded on its ZDO when it spawned, its
 * native stars from its level (level 1 has none), and whether it is tamed. A creature without a
 * valid view has no recorded stars.
 */
using UnityEngine;

namespace PassiveTree
{
    public static partial class CreatureStars
    {
        /// <summary>ZDO key of the stars recorded at spawn.</summary>
        public const string StarsKey = "pt.stars";

        public static bool IsTame(Character c) { return c != null && c.IsTamed(); }
        public static int RecordedStars(Character c) { return c != null && c.m_nview != null && c.m_nview.IsValid() ? c.m_nview.GetZDO().GetInt(StarsKey) : 0; }
        public static int Native(Character c) { return c == null ? 0 : Mathf.Max(0, c.GetLevel() - 1); }
        /// <summary>Levels from other mods are not read in an ordinary run.</summary>
        public static bool OpenRun() { return false; }
        /// <summary>No untamed creature is an epic boss by name.</summary>
        public static bool UntamedEpic(string prefabName) { return false; }
    }
}
