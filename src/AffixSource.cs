/*
 * Numbers 44 named sources, each pinned to an explicit integer with no gaps, from None = 0 through
 * TargetElementalAilments = 43.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree {
  /// <summary>
  /// Because every value is written out, an int such as 17 always casts back to Armour whatever the
  /// member order, and default(AffixSource) is None.
  /// </summary>
  public enum AffixSource : int {
    None = 0,
    Stat = 1,
    FoodHealth = 2,
    FoodStamina = 3,
    FoodEitr = 4,
    Comfort = 5,
    RestedStacks = 6,
    MissingHealthPct = 7,
    Health = 8,
    Stamina = 9,
    Eitr = 10,
    StreakLinks = 11,
    MaxHealth = 12,
    MaxStamina = 13,
    MaxEitr = 14,
    Shield = 15,
    MaxShield = 16,
    Armour = 17,
    Level = 18,
    MissingStaminaPct = 19,
    MissingEitrPct = 20,
    MissingShieldPct = 21,
    Adrenaline = 22,
    MaxAdrenaline = 23,
    Rage = 24,
    MaxRage = 25,
    MissingRagePct = 26,
    Fortification = 27,
    MaxFortification = 28,
    MissingFortificationPct = 29,
    MissingHealth = 30,
    FallHeight = 31,
    MaxCarryCapacity = 32,
    GroundDistance = 33,
    PreventedPhysicalDamage = 34,
    ItemArmourHelmet = 35,
    ItemRuneHelmet = 36,
    ItemArmourBody = 37,
    AdditionalProjectilesFromNode = 38,
    DistinctAmmunitionFiredRecently = 39,
    CriticalChanceFocus = 40,
    CriticalMultiplierFocus = 41,
    TargetImpaleStacks = 42,
    TargetElementalAilments = 43,
  }
}
