/*
 * Gives the gear features one static entry point. Equipment reads and belt actions are handed to
 * Belt, unlock and skin records come from Records, carried items are noted into Carry, and applied
 * looks are cached in Looks. Items are keyed by drop prefab name, falling back to the shared name.
 * Utility binding goes through only when the config routes customization items to the utility slot.
 * Skin refusals are checked in a fixed order that ends with a count of runes in the player's
 * inventory.
 */
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree.Gear;

using SkinLook = Skins.Skins;

internal static partial class State
{
    public const string HiddenKey = "hidden";
    /// <summary>
    /// Wallet compares this with m_shared.m_name, so it must equal the coin item's shared name
    /// rather than its prefab name.
    /// </summary>
    public const string Coins = "Coins";
    public const Slot LastSlot = Slot.TrinketHand;

    public static readonly string[] ToolKeys;
    public const int BaseArrowCells = 1;
    public const string LookKey = "selnotix.equipment.v1.look";
    public static readonly ItemDrop.ItemData Hidden = new();

    public static int Revision { get; private set; }

    /// <summary>
    /// This key feeds Records and Carry; a null item, or one with neither prefab nor shared data,
    /// yields null.
    /// </summary>
    public static string Prefab(ItemDrop.ItemData item) => item?.m_dropPrefab?.name ?? item?.m_shared?.m_name;
    /// <summary>
    /// Once cleared, Look returns each item unchanged until Looks is filled again.
    /// </summary>
    public static void Forget() => Looks.Clear();
    public static void Observe(Player player)
    {
        if (player == null) return;
        foreach (var item in Belt.Items(player)) Carry.Note(item);
    }
    public static bool Unlock(ItemDrop.ItemData item) => item != null && Records.TryUnlock(Prefab(item));
    public static bool CanHide(Slot slot) => slot is Slot.Helmet or Slot.Chest or Slot.Legs or Slot.Cape;
    public static bool IsBelt(ItemDrop.ItemData item) => item?.m_shared?.m_itemType == ItemDrop.ItemData.ItemType.Customization;
    /// <summary>
    /// Only customization items map to a slot, and only when BeltRings is On; a null result makes
    /// Assign and AssignFrom refuse.
    /// </summary>
    public static Slot? UtilitySlotFor(ItemDrop.ItemData item) => IsBelt(item) && GearConfig.BeltRings.Value == GearConfig.UtilityMode.On ? Slot.Utility : null;

    /// <summary>
    /// n picks a tool role: 0 takes damaging items that are neither bows nor consumables, 1 takes
    /// bows, and 2 takes consumables with food or stamina value. For example, a damaging bow fails
    /// n=0 but passes n=1, and n=3 returns false.
    /// </summary>
    public static bool IsToolFor(int n, ItemDrop.ItemData item)
    {
        if (item == null || n is < 0 or >= 3) return false;
        var sh = item.m_shared;
        if (n == 0) return sh.m_itemType is not (ItemDrop.ItemData.ItemType.Consumable or ItemDrop.ItemData.ItemType.Bow)
            && !Mathf.Approximately(sh.m_damages.GetTotalDamage(), 0f);
        if (n == 1) return sh.m_itemType == ItemDrop.ItemData.ItemType.Bow;
        return sh.m_itemType == ItemDrop.ItemData.ItemType.Consumable && (sh.m_food > 0f || sh.m_foodStamina > 0f);
    }

    public static ItemDrop.ItemData Bound(Player p, Slot slot) => Belt.Bound(p, slot);
    public static ItemDrop.ItemData Item(Player p, Slot slot) => Belt.Item(p, slot);
    public static bool Enabled(Player p, Slot slot) => p != null && Records.Enabled(p.GetPlayerID(), (int)slot, "Item");
    public static bool Accepts(Slot slot, ItemDrop.ItemData item) => item != null && (slot == UtilitySlotFor(item) || Equipment.Accepts(Equipment.ApparelSlot(slot), item));
    /// <summary>
    /// Accepts may pass an apparel item through Equipment, but Assign still refuses it because only
    /// the utility slot match can bind.
    /// </summary>
    public static bool Assign(Player p, Slot slot, ItemDrop.ItemData item) => item != null && slot == UtilitySlotFor(item) && Belt.Bind(p, slot, item);
    /// <summary>
    /// A null item also fails here, because UtilitySlotFor(null) is null and never equals a slot.
    /// </summary>
    public static bool AssignFrom(Player p, Slot slot, Inventory from, ItemDrop.ItemData item, int amount) => slot == UtilitySlotFor(item) && Belt.BindFrom(p, slot, from, item, amount);
    public static void Clear(Player p, Slot slot) => Belt.Clear(p, slot);
    public static void Eat(Player p, int index) => Belt.Eat(p, index);
    public static void Drink(Player p, int index) => Belt.Drink(p, index);
    public static int FoodCount(Player p) => Belt.FoodCount(p);
    public static void CycleArrows(Player p) => Belt.CycleArrows(p);
    public static int ArrowCount(Player p) => Belt.ArrowCount(p);
    public static int PotionCount(Player p) => Belt.PotionCount(p);

    public static bool IsHidden(Player p, ItemDrop.ItemData item) => Appearance.IsHidden(p, item);
    public static ItemDrop.ItemData Look(Player p, ItemDrop.ItemData item)
    {
        if (p == null || item == null) return item;
        // A cached look is dropped once Appearance reports it is no longer applied, so stale
        // entries never outlive their use.
        if (!Appearance.Applied(p, item)) Looks.Remove(item);
        return Looks.TryGetValue(item, out var look) ? look : item;
    }
    /// <summary>
    /// This is lazy: the Carry note and the Records query run only when the result is enumerated.
    /// </summary>
    public static IEnumerable<ItemDrop.ItemData> Skins(ItemDrop.ItemData equipped)
    {
        var prefab = Prefab(equipped);
        if (!Records.Known(prefab)) Carry.Note(equipped);
        foreach (var skin in Records.Skins(prefab, FromSelf)) yield return skin;
    }

    public static string TransmogRune => Transmog.RuneName;

    public static int Runes(Player p)
    {
        if (p == null) return 0;
        var sum = 0;
        // Runes are matched by drop prefab name, so renamed copies that share that prefab still
        // count.
        foreach (var item in p.GetInventory().GetAllItems()) if (item.m_dropPrefab?.name == Transmog.RunePrefab) sum += item.m_stack;
        return sum;
    }

    // Why a slot cannot take this skin right now, or null when it can.
    public static string Refusal(Player p, Slot slot, ItemDrop.ItemData skin) =>
        RefusalFor(p, Equipment.Worn(p, slot) ?? Item(p, slot), skin, CanHide(slot));

    /// <summary>
    /// Two different items with equal rendered display names count as the same look.
    /// </summary>
    public static bool SameLook(ItemDrop.ItemData a, ItemDrop.ItemData b) =>
        SkinLook.Render(a).DisplayName == SkinLook.Render(b).DisplayName;

    public static bool Skinnable(ItemDrop.ItemData item) => item != null
        && (item.m_dropPrefab != null || SkinLook.Carries(item));

    public static string RefusalFor(Player p, ItemDrop.ItemData item, ItemDrop.ItemData skin, bool canHide)
    {
        // Order matters: a match costs nothing, rune and key skins answer for themselves, and only
        // then is the player's rune supply checked. With one rune the result is lookOneRune, so
        // plain skins need at least two.
        if (p == null || item == null || skin == null || !Skinnable(item)) return Words.Get("lookNone");
        if (skin == item || SameLook(item, skin)) return null;
        if (SkinLook.Rune(skin)) return SkinLook.RuneText(skin);
        if (SkinLook.Key(skin)) return MultiplayerLook.ExternalChange ? null : Words.Get("lookSkinElsewhere");
        var runes = Runes(p);
        return runes == 0 ? Words.Get("lookNoRunes") : runes == 1 ? Words.Get("lookOneRune") : null;
    }

    public static void ResetItem(Player p, ItemDrop.ItemData item) { }

    /// <summary>
    /// Picks the carried copy whose quality matches the one Find returns, else the first carried
    /// copy; gives null when nothing is carried.
    /// </summary>
    static ItemDrop.ItemData FromSelf(string prefab) =>
        Carry.TryGet(prefab, out var carried) && carried.Have?.Count > 0
        && Find(carried.Have.Keys, out var genuine)
            ? carried.Have.Values.FirstOrDefault(i => i.m_quality == genuine.m_quality) ?? carried.Have.Values.First()
            : null;
}
