/*
 * What State, ToolBar, Words and Wallet hand their work to: the belt's bindings per player and
 * slot, the records of unlocked looks, the carried copies of each item, the applied looks, the
 * apparel slots, the gear settings, the English text table and the worn set's bonus.
 */
using System.Collections.Generic;
using System.Linq;
using BepInEx.Configuration;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PassiveTree.Gear;

internal static partial class State
{
    /// <summary>Applied looks: the skin shown for each item.</summary>
    static readonly Dictionary<ItemDrop.ItemData, ItemDrop.ItemData> Looks = new();

    /// <summary>Items bound to belt slots, per player and slot.</summary>
    static class Belt
    {
        static readonly Dictionary<(long, Slot), ItemDrop.ItemData> bound = new();

        public static IEnumerable<ItemDrop.ItemData> Items(Player p) => bound.Where(b => b.Key.Item1 == p.GetPlayerID()).Select(b => b.Value);
        public static ItemDrop.ItemData Bound(Player p, Slot slot) => p != null && bound.TryGetValue((p.GetPlayerID(), slot), out var item) ? item : null;
        /// <summary>The bound item while the player still carries it.</summary>
        public static ItemDrop.ItemData Item(Player p, Slot slot) => Bound(p, slot) is { } item && p.GetInventory().GetAllItems().Contains(item) ? item : null;
        public static bool Bind(Player p, Slot slot, ItemDrop.ItemData item)
        {
            if (p == null) return false;
            bound[(p.GetPlayerID(), slot)] = item;
            Revision++;
            return true;
        }
        /// <summary>Moves the amount out of the other inventory into the player's, then binds it.</summary>
        public static bool BindFrom(Player p, Slot slot, Inventory from, ItemDrop.ItemData item, int amount)
        {
            if (p == null || from == null || !from.GetAllItems().Contains(item) || amount <= 0) return false;
            var moved = item.Clone();
            moved.m_stack = Mathf.Min(amount, item.m_stack);
            if (!p.GetInventory().AddItem(moved)) return false;
            if ((item.m_stack -= moved.m_stack) <= 0) from.RemoveItem(item);
            return Bind(p, slot, moved);
        }
        public static void Clear(Player p, Slot slot) { if (p != null && bound.Remove((p.GetPlayerID(), slot))) Revision++; }
        public static void Eat(Player p, int index) => Use(p, Slot.Food0 + index);
        public static void Drink(Player p, int index) => Use(p, Slot.Potion0 + index);
        public static int FoodCount(Player p) => Count(p, Slot.Food0, 3);
        public static int ArrowCount(Player p) => Count(p, Slot.Arrow0, 3);
        public static int PotionCount(Player p) => Count(p, Slot.Potion0, 3);
        /// <summary>Each arrow slot takes the next one's binding; the last takes the first's.</summary>
        public static void CycleArrows(Player p)
        {
            if (p == null) return;
            var first = Bound(p, Slot.Arrow0);
            for (var s = Slot.Arrow0; s < Slot.Arrow2; s++) Set(p, s, Bound(p, s + 1));
            Set(p, Slot.Arrow2, first);
        }
        static void Set(Player p, Slot slot, ItemDrop.ItemData item) { if (item == null) Clear(p, slot); else Bind(p, slot, item); }
        static int Count(Player p, Slot first, int n) => Enumerable.Range(0, n).Sum(i => Item(p, first + i)?.m_stack ?? 0);
        /// <summary>One of the bound stack is used up; an empty stack leaves the inventory.</summary>
        static void Use(Player p, Slot slot)
        {
            var item = Item(p, slot);
            if (item == null) return;
            if (item.m_shared.m_food > 0f) p.m_foods[item.m_shared.m_name] = item.m_shared.m_food;
            if (--item.m_stack <= 0) p.GetInventory().RemoveItem(item);
        }
    }

    /// <summary>Looks unlocked by wearing an item, and which slots each player has switched on.</summary>
    static class Records
    {
        static readonly HashSet<string> unlocked = new();
        static readonly HashSet<(long, int, string)> off = new();

        public static bool TryUnlock(string prefab)
        {
            if (prefab == null) return false;
            unlocked.Add(prefab);
            return true;
        }
        public static bool Known(string prefab) => prefab != null && unlocked.Contains(prefab);
        public static bool Enabled(long player, int slot, string what) => !off.Contains((player, slot, what));
        /// <summary>The skins of an item: its carried copy, once its look is known.</summary>
        public static IEnumerable<ItemDrop.ItemData> Skins(string prefab, System.Func<string, ItemDrop.ItemData> fromSelf)
        {
            if (Known(prefab) && fromSelf(prefab) is { } own) yield return own;
        }
    }

    /// <summary>The carried copies of each item, by prefab name.</summary>
    static class Carry
    {
        public sealed class Carried
        {
            public Dictionary<ItemDrop.ItemData, ItemDrop.ItemData> Have = new();
        }

        static readonly Dictionary<string, Carried> byPrefab = new();

        public static void Note(ItemDrop.ItemData item)
        {
            var prefab = Prefab(item);
            if (prefab == null) return;
            if (!byPrefab.TryGetValue(prefab, out var c)) byPrefab[prefab] = c = new Carried();
            c.Have[item] = item;
        }
        public static bool TryGet(string prefab, out Carried carried) => byPrefab.TryGetValue(prefab ?? "", out carried);
    }

    /// <summary>The first of the items that the local player still carries.</summary>
    static bool Find(IEnumerable<ItemDrop.ItemData> items, out ItemDrop.ItemData genuine)
    {
        var held = Player.m_localPlayer?.GetInventory().GetAllItems();
        genuine = held == null ? null : items.FirstOrDefault(held.Contains);
        return genuine != null;
    }

    static class Equipment
    {
        public static ItemDrop.ItemData.ItemType ApparelSlot(Slot slot) => slot switch
        {
            Slot.Helmet => ItemDrop.ItemData.ItemType.Helmet,
            Slot.Chest => ItemDrop.ItemData.ItemType.Chest,
            Slot.Legs => ItemDrop.ItemData.ItemType.Legs,
            Slot.Cape => ItemDrop.ItemData.ItemType.Shoulder,
            _ => ItemDrop.ItemData.ItemType.None
        };
        public static bool Accepts(ItemDrop.ItemData.ItemType type, ItemDrop.ItemData item) => type != ItemDrop.ItemData.ItemType.None && item.m_shared.m_itemType == type;
        /// <summary>The item the player wears in an apparel slot; null for other slots.</summary>
        public static ItemDrop.ItemData Worn(Player p, Slot slot) => p?.GetInventory().GetAllItems().FirstOrDefault(i => i.m_equipped && Accepts(ApparelSlot(slot), i));
    }

    /// <summary>Items hidden on their wearer, and whether a look is still on the player.</summary>
    static class Appearance
    {
        public static bool IsHidden(Player p, ItemDrop.ItemData item) => p != null && item != null && item.m_customData.ContainsKey(HiddenKey);
        public static bool Applied(Player p, ItemDrop.ItemData item) => item.m_equipped && p.GetInventory().GetAllItems().Contains(item);
    }

    static class MultiplayerLook
    {
        /// <summary>Set while another plug-in changes looks on the players' side.</summary>
        public static bool ExternalChange;
    }
}

/// <summary>The gear settings.</summary>
internal static class GearConfig
{
    public enum UtilityMode { Off, On }

    public static ConfigEntry<UtilityMode> BeltRings;
    public static ConfigEntry<bool> ShowToolBar;

    public static void Bind(ConfigFile config)
    {
        BeltRings = config.Bind("Gear", "BeltRings", UtilityMode.On, "Customization items go into the utility slot.");
        ShowToolBar = config.Bind("Gear", "ToolBar", true, "Shows the tool bar.");
    }

    public static bool ToolBarOff() => ShowToolBar != null && !ShowToolBar.Value;
}

internal static partial class ToolBar
{
    static GameObject root;
    static readonly Dictionary<Slot, Element> elements = new();

    static void Build()
    {
        root = new GameObject("PT_ToolBar");
        for (var s = Slot.Tool0; s <= Slot.Tool7; s++)
        {
            var go = new GameObject(s.ToString());
            go.transform.SetParent(root.transform, false);
            elements[s] = new Element { Go = go, Icon = go.AddComponent<Image>(), Amount = go.AddComponent<TextMeshProUGUI>() };
        }
    }

    /// <summary>Shows the bound tool's icon and stack, or an empty cell.</summary>
    static void Fill(Slot slot, Element e)
    {
        var item = State.Item(Player.m_localPlayer, slot);
        e.Icon.enabled = item != null;
        e.Amount.text = item != null && item.m_stack > 1 ? item.m_stack.ToString() : "";
    }

    static class Bar
    {
        public static bool Off => Plugin.HudEnabled != null && !Plugin.HudEnabled.Value;
    }

    /// <summary>Closed by the player; stays closed until opened again.</summary>
    static class ByPlayer
    {
        public static bool Closed;
    }
}

internal static partial class Words
{
    static Dictionary<string, string> English;

    static class Resx
    {
        public static readonly Dictionary<string, string> English = new()
        {
            ["lookNone"] = "This item can't change its look.",
            ["lookSkinElsewhere"] = "This look is changed elsewhere.",
            ["lookNoRunes"] = "You need runes to change a look.",
            ["lookOneRune"] = "You need one more rune to change a look.",
            ["lookRune"] = "A rune takes this look."
        };
    }
}

/// <summary>The set bonus of the worn items: the set with all its pieces worn.</summary>
internal static class Set
{
    public sealed class BonusInfo
    {
        public string Name;
    }

    public static BonusInfo Bonus(Inventory inv) => new()
    {
        Name = inv?.GetAllItems().Where(i => i.m_equipped && i.m_shared.m_setSize > 0).GroupBy(i => i.m_shared.m_setName)
            .FirstOrDefault(g => g.Count() >= g.First().m_shared.m_setSize)?.Key
    };
}
