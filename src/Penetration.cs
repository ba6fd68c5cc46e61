/*
 * Holds per-element resistance penetration values and the mapping from a damage multiplier to the
 * modifier shown. PenetrationValues stores four element amounts, and PenetrationMath.Display picks
 * the shown modifier. The Penetration and PenetrationMath operations return neutral results:
 * nothing is stored or read, Multiplier is 1, Resistance reports none, both Apply methods report
 * Normal, and Penetration.Display passes the native modifier through.
 */
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public static class Penetration
    {
        sealed class Payload
        {
            public PenetrationValues Values;
            public bool Applied, HasEffective;
            public HitData.DamageModifiers Effective;
        }

        public static void Publish(ZDO zdo, StatSet stats) { }
        public static void Set(HitData hit, PenetrationValues values, bool applied = false) { }
        public static PenetrationValues Of(HitData hit) => default(PenetrationValues);
        public static PenetrationValues Resolve(StatSet stats, Subjects scope) =>
            default(PenetrationValues);
        public static void Capture(Character target, HitData hit) { }
        public static void Copy(HitData from, HitData to) { }
        public static void Write(HitData hit, ZPackage pkg) { }
        public static void Read(HitData hit, ZPackage pkg) { }
        public static void Apply(HitData hit, HitData.DamageModifiers modifiers,
            out HitData.DamageModifier significant)
        {
            significant = HitData.DamageModifier.Normal;
        }
        public static HitData.DamageModifier Display(HitData hit, HitData.DamageType type,
            HitData.DamageModifier native) => native;
    }
    public readonly struct PenetrationValues
    {
        public readonly float Fire, Frost, Lightning, Poison;
        public PenetrationValues(float fire, float frost, float lightning, float poison)
        { Fire = fire; Frost = frost; Lightning = lightning; Poison = poison; }
        /// <summary>
        /// True when any element is above zero; negative amounts do not count.
        /// </summary>
        public bool Any => Fire > 0f || Frost > 0f || Lightning > 0f || Poison > 0f;
        /// <summary>
        /// Only the four elements carry an amount; every other damage type gives 0.
        /// </summary>
        public float Of(HitData.DamageType t) =>
            t == HitData.DamageType.Fire ? Fire :
            t == HitData.DamageType.Frost ? Frost :
            t == HitData.DamageType.Lightning ? Lightning :
            t == HitData.DamageType.Poison ? Poison : 0f;
    }
    public static class PenetrationMath
    {
        public static bool Resistance(HitData.DamageModifier modifier,
            out float resistance)
        {
            resistance = 0f;
            return false;
        }
        public static float Multiplier(HitData.DamageModifier modifier, float penetration)
        {
            return 1f;
        }
        /// <summary>
        /// Thresholds are tested in order: below 0.01 is Immune, above 1.49 VeryWeak, above 1.01
        /// Weak, below 0.99 Resistant, and anything else Normal. So 0.5 shows Resistant, 1.2 Weak,
        /// 1.5 VeryWeak and 1.0 Normal, and no multiplier maps to VeryResistant.
        /// </summary>
        public static HitData.DamageModifier Display(float multiplier) =>
            multiplier < 0.01f ? HitData.DamageModifier.Immune :
            multiplier > 1.49f ? HitData.DamageModifier.VeryWeak :
            multiplier > 1.01f ? HitData.DamageModifier.Weak :
            multiplier < 0.99f ? HitData.DamageModifier.Resistant :
            HitData.DamageModifier.Normal;
        public static void Apply(HitData hit, HitData.DamageModifiers modifiers,
            PenetrationValues p, out HitData.DamageModifier significant)
        {
            significant = HitData.DamageModifier.Normal;
        }
    }
}
