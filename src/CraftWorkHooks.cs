/*
 * Entry points for crafting, upgrading and salvaging events, with Me as shorthand for the local
 * player.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class CraftWorkHooks
    {
        public static Player Me { get { return Player.m_localPlayer; } }

        public static void BeforeCraft(ItemDrop.ItemData upgrade)
        {
        }

        public static void Salvaged(Recipe r, ItemDrop.ItemData it)
        {
        }

        public static void Crafted(Recipe r, int amount, bool upgrade)
        {
            foreach (string profession in CraftWorkRuntime.Professions(r))
                CraftWorkCredit.Give(Me, CraftWorkCredit.Context(Me, profession, upgrade ? "upgrade" : "craft", CraftWorkRuntime.Normalize(r.m_item.name), amount));
        }
    }
}
