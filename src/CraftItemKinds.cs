/*
 * Item kinds that route recipes to professions: brews, hops, meads and poisons by item name, and
 * the facility by the recipe's crafting station.
 */
namespace PassiveTree
{
    public static class CraftItemKinds
    {
        static string Name(ItemDrop item) { return item == null || item.m_itemData == null ? "" : (item.m_itemData.m_shared.m_name ?? "").ToLowerInvariant(); }
        public static bool IsBrew(this ItemDrop item) { return Name(item).Contains("brew"); }
        public static bool IsHops(this ItemDrop item) { return Name(item).Contains("hops"); }
        public static bool IsMead(this ItemDrop item) { return Name(item).Contains("mead"); }
        public static bool IsPoison(this ItemDrop item) { return Name(item).Contains("poison"); }

        /// <summary>The crafting station of the item's recipe without "$piece_", e.g. "stonecutter"; empty when none.</summary>
        public static string FacilityName(this ItemDrop item)
        {
            Recipe r = item == null || ObjectDB.instance == null ? null : ObjectDB.instance.GetRecipe(item.m_itemData);
            return r == null || r.m_craftingStation == null ? "" : (r.m_craftingStation.m_name ?? "").Replace("$piece_", "").ToLowerInvariant();
        }
    }
}
