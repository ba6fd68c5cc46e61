/*
 * Lists three affix kinds; Standard is 0 and so is the enum's default value.
 */
using BepInEx;
using UnityEngine;

namespace PassiveTree {
  public enum AffixKind {
    Standard,
    Conditional,
    PerStat,
  }
}
