/*
 * Moves damage between types according to stats. The shorter Hit overloads call the four-argument
 * form, filling a missing action or conversion record with null. Thorns builds reflected damage of
 * a given amount. Converted records amounts moved between type indexes in DamageModel.All's order.
 */
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public static class Conversion
    {
        public static float Share(StatSet s, Subject from, DmgType to) { return 0; }
        public static float Share(StatSet s, Subject from, DmgType to, Subjects? action) { return 0; }
        public static void Hit(ref HitData.DamageTypes d, StatSet s) { Hit(ref d, s, null, null); }
        public static void Hit(ref HitData.DamageTypes d, StatSet s, Subjects? action) { Hit(ref d, s, action, null); }
        public static void Hit(ref HitData.DamageTypes d, StatSet s, Subjects? action, Converted conv) { }
        public static void AddExtra(ref HitData.DamageTypes d, DmgType to, float amount) { }
        public static bool DamagePair(Subject[] overs, out Subject from, out Subject to) { from = Sub.Blunt; to = Sub.Blunt; return false; }
        public static float[] Gains(ref HitData.DamageTypes d, StatSet s, Subjects? action) { return new float[DamageModel.Count]; }
        public static float ThornsShare(StatSet s, DmgType to) { return 0; }
        public static float ThornsGain(StatSet s, DmgType to) { return 0; }
        /// <summary>
        /// The whole amount goes into the untyped m_damage field, and every typed field stays 0.
        /// </summary>
        public static HitData.DamageTypes Thorns(float amount, StatSet s) { return new HitData.DamageTypes { m_damage = amount }; }

        /// <summary>
        /// Indexes follow DamageModel.All, so moving from 0 to 5 means blunt into fire.
        /// </summary>
        public sealed class Converted
        {
            public bool Any { get { return false; } }
            public float From(int from, int to) { return 0; }
            public float Into(int to) { return 0; }
            public void Add(int from, int to, float v) { }
            public void Scale(float k) { }
            public void ScaleInto(int to, float k) { }
        }
    }
}
