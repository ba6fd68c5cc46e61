/*
 * Finds worn customization items across equipment slot ids and makes those in slots 2 and 3
 * weightless.
 */
using System.Collections.Generic;
using HarmonyLib;
using Jotunn.Utils;
using UnityEngine;

namespace PassiveTree.Gear;

internal static class UtilitySlots
{
    public static IEnumerable<ItemDrop.ItemData> Worn(Player p)
    {
        if (p == null) yield break;
        // Slot ids run from 2 to 98; empty slots and items of other types are skipped.
        for (var id = 2; id < 99; id++)
        {
            var item = p.GetEquipmentInSlot(id);
            if (item != null && item.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Customization) yield return item;
        }
    }

    // The items made weightless, with the shared data they had before.
    static readonly Dictionary<ItemDrop.ItemData, ItemDrop.ItemData.SharedData> lightened = new();

    public static void Tick(Player p)
    {
        // Weight is written to the item's own copy of the shared data, so other copies of the
        // item keep theirs and it stays zero on later reads without being recalculated; an item
        // that has left slots 2 and 3 gets the shared data back.
        ItemDrop.ItemData a = p?.GetEquipmentInSlot(2), b = p?.GetEquipmentInSlot(3);
        foreach (var item in new List<ItemDrop.ItemData>(lightened.Keys))
            if (item != a && item != b) { item.m_shared = lightened[item]; lightened.Remove(item); }
        if (a != null && a.Weight() > 0f) Own(a).m_weight = 0f;
        if (b != null && b.Weight() > 0f) Own(b).m_weight = 0f;
    }

    static ItemDrop.ItemData.SharedData Own(ItemDrop.ItemData item)
    {
        lightened.TryAdd(item, item.m_shared);
        return item.m_shared = (ItemDrop.ItemData.SharedData)AccessTools.Method(typeof(object), "MemberwiseClone").Invoke(item.m_shared, null);
    }
}
