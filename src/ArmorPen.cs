/*
 * Holds one float, Pending, that each thread sees separately.
 */
using System;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using UnityEngine;

//------------------------------------------------------------------------------------------------------
//  ARMOR PENETRATION
//------------------------------------------------------------------------------------------------------
namespace PassiveTree {
  public static class ArmorPen {
    /// <summary>
    /// [ThreadStatic] gives every thread its own copy, which starts at 0, so a value set on one
    /// thread is not seen on another.
    /// </summary>
    [ThreadStatic]
    public static float Pending;
  }
}
