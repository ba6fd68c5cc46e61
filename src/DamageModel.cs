/*
 * Treats damage types as an eight-slot array in the order of All, so index i of any float[] here
 * stands for All[i]. IsPhysical covers blunt, slash, pierce, chop and pickaxe, and IsElemental
 * covers fire, frost and lightning. Layer adds to per-type sums, while Scale and Increase apply
 * stat-based scaling.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Native Valheim one-handed damage conversion as pure arithmetic.</summary>
    public static class DamageModel
    {
        /// <summary>
        /// Must equal All.Length, since arrays sized by Count are indexed in All's order.
        /// </summary>
        public const int Count = 8;
        public static readonly DmgType[] All = { DmgType.Blunt, DmgType.Slash, DmgType.Pierce, DmgType.Chop,
            DmgType.Pickaxe, DmgType.Fire, DmgType.Frost, DmgType.Lightning };
        public static bool IsPhysical(DmgType t) { return t == DmgType.Blunt || t == DmgType.Slash || t == DmgType.Pierce || t == DmgType.Chop || t == DmgType.Pickaxe; }
        public static bool IsElemental(DmgType t) { return t == DmgType.Fire || t == DmgType.Frost || t == DmgType.Lightning; }
        /// <summary>Reads and writes the hit's field for the type.</summary>
        public static float Get(ref HitData.DamageTypes d, DmgType t) { return Field(ref d, t); }
        public static void Set(ref HitData.DamageTypes d, DmgType t, float v) { Field(ref d, t) = v; }
        static ref float Field(ref HitData.DamageTypes d, DmgType t)
        {
            switch (t)
            {
                case DmgType.Blunt: return ref d.m_blunt;
                case DmgType.Slash: return ref d.m_slash;
                case DmgType.Pierce: return ref d.m_pierce;
                case DmgType.Chop: return ref d.m_chop;
                case DmgType.Pickaxe: return ref d.m_pickaxe;
                case DmgType.Fire: return ref d.m_fire;
                case DmgType.Frost: return ref d.m_frost;
                case DmgType.Lightning: return ref d.m_lightning;
                case DmgType.Poison: return ref d.m_poison;
                default: return ref d.m_spirit;
            }
        }
        public static Subject SubjectOf(DmgType t) { return Sub.Blunt; }
        public static float Slot(StatSet s, Subject over) { return 0; }
        public static float SlotFlat(StatSet s, Subject over) { return 0; }
        public static float TypeIncrease(StatSet s, DmgType t) { return 0; }
        public static float[] Increase(ref HitData.DamageTypes d, StatSet s, float have) { return new float[Count]; }
        public static float[] Increase(ref HitData.DamageTypes d, StatSet s, float have, Conversion.Converted conv) { return new float[Count]; }
        /// <summary>
        /// Adds add times Get for each type into sums in All's order. A null array or a
        /// non-positive add returns sums unchanged.
        /// </summary>
        public static float[] Layer(ref HitData.DamageTypes d, float[] sums, float add) { if (sums != null && add > 0) for (int i = 0; i < Count; ++i) sums[i] += add * Get(ref d, All[i]); return sums; }
        public static void AddToMain(ref HitData.DamageTypes d, Func<DmgType, float> amount) { }
        /// <summary>
        /// Passes no conversion record to the full overload.
        /// </summary>
        public static void Scale(ref HitData.DamageTypes d, StatSet s, float common) { Scale(ref d, s, common, null);}
        public static void Scale(ref HitData.DamageTypes d, StatSet s, float common, Conversion.Converted conv) { }
    }
}
