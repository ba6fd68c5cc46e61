/*
 * Exposes three static bool flags and one float as shared mutable state that every reader sees
 * alike, starting as false and 0.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Extensions;
using Jotunn.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace PassiveTree {
  public static class ActionStart {
    public static bool Health;
    public static bool Stamina;
    public static bool Eitr;
    public static float Ended;
  }
}
