/*
 * Lists three attribute units; Quantity is 0 and the default.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree {
  public enum AttrUnit {
    Quantity,
    Percent,
    Rate,
  }
}
