/*
 * Holds four shared static flags, all false until set.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree {
  public static class Levitate
  {
    public static bool Active;
    public static bool Forced;
    public static bool ForcedLow;
    public static bool Free;
  }
}
