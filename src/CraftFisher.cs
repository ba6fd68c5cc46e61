/*
 * Declares three private value records across two static classes, each pairing a flag with two
 * float limits or rates.
 */
using HarmonyLib;
using UnityEngine;
using Jotunn.Entities;
using Jotunn.Managers;

namespace PassiveTree
{
  public static class Fishing
  {
    private struct ReelRates
    {
      public float Low;
      public float High;
      public bool Changed;
    }
  }

  public static class CraftFisher
  {
    private struct Line
    {
      public bool On;
      public float Break;
      public float Max;
    }
    private struct Vel
    {
      public bool On;
      public float Max;
      public float Min;
    }
  }
}
