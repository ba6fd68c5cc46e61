/*
 * Lists brew kinds with None first, so None is 0 and the default.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Extensions;
using Jotunn.Managers;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace PassiveTree {
  public enum BrewKind { None, Potion, Mead, Oil }
}
