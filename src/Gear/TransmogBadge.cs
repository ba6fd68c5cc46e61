/*
 * Treats an item as transmogged when the local player's cached look is a different item.
 */
using HarmonyLib;
using Jotunn.Utils;
using UnityEngine;
using Image = UnityEngine.UI.Image;

namespace PassiveTree.Gear;

internal static class TransmogBadge
{
    public static bool Transmogged(ItemDrop.ItemData item) => State.Look(Player.m_localPlayer, item) != item;
}
