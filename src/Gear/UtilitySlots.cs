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

    public static void Tick(Player p)
    {
        // Weight is written to the shared data, so it stays zero on later reads without being
        // recalculated.
        if (p?.GetEquipmentInSlot(2) is ItemDrop.ItemData a && a.Weight() > 0f) a.m_shared.m_weight = 0f;
        if (p?.GetEquipmentInSlot(3) is ItemDrop.ItemData b && b.Weight() > 0f) b.m_shared.m_weight = 0f;
    }
}
