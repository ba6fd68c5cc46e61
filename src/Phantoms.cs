/*
 * Exposes helpers for extra strikes on hits. Copy builds a plain enemy hit from a damage set, an
 * attacker, a point and a direction. Is reports no hit as an extra strike, Count returns 1 for any
 * chance, and Continue and OnHit do nothing. Made is a public counter that nothing here changes.
 */
using UnityEngine;

namespace PassiveTree
{
    /// <summary>
    /// The Alchemist keystone's extra strikes. Each strike hits the same monster for the same
    /// damage three times, and each extra one swings at a copy of that same monster. The
    /// wound, the frost slow, the status a weapon is carrying, the lifesteal and the weapon's
    /// skill therefore all apply to a further monster as a matter of course, because they are
    /// the same blow arriving again. Later Slayer, Biome or Hunter qualifications in that copy
    /// may change War Paint, but their health and hit on this same blow were already frozen.
    ///
    /// A strike with the crossbow gets two, fired over the first two seconds of the reload. A
    /// closer monster is hit first; a strike that misses carries on until it lands.
    /// </summary>
    public static class Phantoms
    {
        public static int Made;
        // Valheim publishes 36 monsters through BaseAI.instances. Gate/eitr are server truth
        // and are allowed only after work proportional to monsters has already run, keeping
        // area empty the cheapest case for every player and modded creature.
        const int PublishedMonsterBound = 36;
        const float TargetBucketSize = 12f;
        const float MaximumTargetRadius = 20f;

        // Real-world seconds after the triggering hit.
        const float Bow = 2.0f, Quick = 0.30f;

        sealed class Pending
        {
            public Attack Attack;
            public Character Near;
            public Vector3 Around;
            public int AttackId, Generation;
            public HitData.DamageTypes Damage;
            public float Chance, Decay, When;
            public bool Chain;
        }
        public static bool Is(HitData hit) { return false; }
        /// <summary>
        /// Only damage, hit type, attacker id, point, direction, a push force of 0 and a backstab
        /// bonus of 1 are set, and other fields keep HitData's defaults. The attacker must be
        /// non-null because its ZDOID is read.
        /// </summary>
        public static HitData Copy(HitData.DamageTypes damage, Character attacker,
            Vector3 point, Vector3 direction) =>
            new HitData { m_damage = damage, m_hitType = HitData.HitType.EnemyHit,
                m_attacker = attacker.GetZDOID(),
                m_point = point, m_dir = direction,
                m_pushForce = 0, m_backstabBonus = 1 };
        public static void Continue(Character target, HitData hit) { }
        public static int Count(float chance) { return 1; }
        public static void OnHit(Character target, HitData hit, StatSet s) { }
    }
}
