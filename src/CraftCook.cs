/*
 * Declares two small value records inside a static class, so each copy of a Bell or Pot carries
 * its own fields.
 */
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
  public static class CraftCook
  {
    internal struct Bell
    {
      public Vector3 Pos;
      public string Prefab;
      public int Slots;
    }
    private struct Pot
    {
      public bool On;
      public bool Multi;
      public int Amount;
    }
  }
}
