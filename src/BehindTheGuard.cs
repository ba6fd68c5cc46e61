/*
 * Holds one shared static string, Last, which is null until assigned.
 */
using System.Reflection.Emit;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree {
  public static class BehindTheGuard {
    public static string Last;
  }
}
