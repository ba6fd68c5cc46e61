/*
 * Craftron boss table, creature combat levels and misc item names.
 */
namespace PassiveTree
{
    public static class CraftronNames
    {
        public const string Prefix = "CT_";
        /// <summary>Boss prefabs in journey order, and the Craftron prefab of each at the same index.</summary>
        public static readonly string[] Bosses = { "Eikthyr", "gd_king", "Bonemass", "Dragon", "GoblinKing", "SeekerQueen", "Fader" };
        public static readonly string[] PrefixedBosses = { Prefix + "Eikthyr", Prefix + "gd_king", Prefix + "Bonemass", Prefix + "Dragon", Prefix + "GoblinKing", Prefix + "SeekerQueen", Prefix + "Fader" };

        /// <summary>The combat level stored on the creature, 1 when none is stored.</summary>
        public static int LevelOf(Character c)
        {
            return c == null || c.m_nview == null || c.m_nview.GetZDO() == null ? 1 : c.m_nview.GetZDO().GetInt("level", 1);
        }
    }

    public static class CraftronMisc
    {
        public const string Eye = "$item_craftron_eye";
    }
}
