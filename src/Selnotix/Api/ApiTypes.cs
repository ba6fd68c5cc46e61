/*
 * Public types for other code to use: affix placement, cell kinds, rarity, experience kinds, and
 * IStorageProvider, a contract for reading, placing and removing an item in a named cell for a
 * player.
 */
namespace Selnotix.Api {
    public enum AffixPlace {
        Prefix,
        Suffix,
        Unique,
    }

    public enum CellKind {
        Armour,
        Belt,
        Quiver,
        Trinket,
        Utility,
        Food,
        Potion,
        Arrow,
        Tool,
        Purse,
        Key,
    }

    /// <summary>
    /// Every item method takes the player and a cell name string. ItemIn returns the game's
    /// ItemDrop.ItemData for that cell, Put hands an item in, and TakeOut removes by cell alone,
    /// with no item argument; Put and TakeOut each return a bool.
    /// </summary>
    public interface IStorageProvider {
        string Id { get; }
        int Contract { get; }
        ItemDrop.ItemData ItemIn(Player player, string cell);
        bool Put(Player player, string cell, ItemDrop.ItemData item);
        bool TakeOut(Player player, string cell);
    }

    public enum Rarity {
        Common,
        Magic,
        Rare,
        Unique,
        Legendary,
    }

    public enum XpKind {
        Combat,
        Kills,
        Crafting,
        Gathering,
        Mining,
        Building,
        Travel,
        Map,
    }
}
