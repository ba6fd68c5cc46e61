/*
 * Holds the English text table loaded from resources and looks up strings by key.
 */
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PassiveTree.Gear;

internal static partial class Words
{
    public static void Teach() => English = new(Resx.English);
    /// <summary>
    /// If the table is not loaded or a key is missing, the key itself is returned, so absent text
    /// shows up as its raw key.
    /// </summary>
    public static string Get(string key) =>
        English != null && English.TryGetValue(key, out var value) ? value : key;
}
