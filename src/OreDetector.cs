/*
 * Holds one constant, Range, of 75, which is copied into callers at compile time.
 */
using System;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
    public static class OreDetector
    {
        public const float Range = 75f;
    }
}
