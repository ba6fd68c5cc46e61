/*
 * Rarity helpers for creatures: Change moves a requested rarity to a tier, Name and Color give a
 * rarity's word and display color, and AuthoritativeCharacter tells whether this process owns the
 * creature's network view and so may change it.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class Rarity
    {
        /// <summary>Sets r to tier and reports whether r changed.</summary>
        public static bool Change(ref ItemRarity r, ItemRarity tier) { if (r == tier) return false; r = tier; return true; }
        public static string Name(ItemRarity r) { return r.ToString(); }
        /// <summary>White, blue, yellow, orange and red from Common to Legendary.</summary>
        public static Color Color(ItemRarity r)
        {
            switch (r)
            {
                case ItemRarity.Magic: return new Color(0.53f, 0.53f, 1f);
                case ItemRarity.Rare: return new Color(1f, 1f, 0.47f);
                case ItemRarity.Unique: return new Color(0.69f, 0.38f, 0.15f);
                case ItemRarity.Legendary: return new Color(1f, 0.3f, 0.2f);
                default: return UnityEngine.Color.white;
            }
        }
        public static bool AuthoritativeCharacter(Character c) { return c != null && c.m_nview != null && c.m_nview.IsValid() && c.m_nview.IsOwner(); }
    }
}
