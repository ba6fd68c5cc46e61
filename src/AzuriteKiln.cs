/*
 * Holds the string constant Id, whose value is copied into each reader at compile time.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Extensions;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace PassiveTree {
  public static class AzuriteKiln {
    public const string Id = "PT_AzuriteKiln";
  }
}
