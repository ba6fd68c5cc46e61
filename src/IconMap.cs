/*
 * Holds lookup tables that map names, Stat values and groups to integers, a set of integers and
 * two layout constants.
 */
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace PassiveTree {
  public static class IconMap {
    /// <summary>
    /// With 16 columns of 128 each, one row spans 16 × 128 = 2048.
    /// </summary>
    public const int TileSize = 128;
    public const int Columns = 16;
    /// <summary>
    /// readonly fixes only the reference; the tables' entries can still change.
    /// </summary>
    public static readonly Dictionary<string, int> ByName;

    public static readonly Dictionary<Stat, int> ByStat;

    public static readonly Dictionary<string, int> ByGroup;

    public static readonly HashSet<int> Colour;
  }
}
