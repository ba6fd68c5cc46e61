/*
 * Resolves the shared item name of the transmog rune from its registered prefab, giving null when
 * the prefab or its ItemDrop is missing.
 */
using Jotunn.Utils;
using UnityEngine;

namespace PassiveTree.Gear;

// Take what you earned, wear what you like: a rune lends its wearer another look.
internal static class Transmog
{
    public const string RunePrefab = "PT_RuneOfGuise";

    public static string RuneName => Jotunn.Managers.PrefabManager.Instance.GetPrefab(RunePrefab) is { } p
        ? p.GetComponent<ItemDrop>()?.m_itemData.m_shared.m_name : null;
}
