/*
 * Drives a quick-use tool bar on the HUD. Each tick either hides it or shows it, built lazily, and
 * refills every element from the player. Visibility depends on a live player plus the bar, config
 * and ByPlayer gates, which ForceShow overrides.
 */
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Paths = BepInEx.Paths;

namespace PassiveTree.Gear;

// Your tools, wherever you are.
internal static partial class ToolBar
{
    public static bool ForceShow;

    public static void Tick(Player p)
    {
        if (!Active(p)) { Hide(); return; }
        if (root == null) Build();
        // Build may fail to create the root, so this second check stops Fill from running without
        // one.
        if (root == null) return;
        root.SetActive(true);
        foreach (var e in elements) Fill(e.Key, e.Value);
    }

    public static void Hide() { if (root != null) root.SetActive(false); }
    public static bool Shown => root != null && root.activeSelf;

    static bool Active(Player p)
    {
        if (p == null) return false;
        // ForceShow skips the config and bar gates, but a null player still hides the bar.
        if (ForceShow) return true;
        return !Bar.Off && !GearConfig.ToolBarOff() && !ByPlayer.Closed;
    }

    sealed class Element
    {
        public GameObject Go;
        public Image Icon;
        public Image Hint;
        public GuiBar Durability;
        public TMP_Text Amount;
        public TMP_Text Binding;
        public GameObject Equipped, Queued;
    }
}
