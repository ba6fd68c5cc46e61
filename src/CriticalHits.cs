/*
 * Works out critical hit chances and keeps a per-hit budget on HitData. ChanceFromBase combines a
 * base chance with flat, increased and more modifiers under a ceiling taken from the Cap setting.
 * Remember attaches Budget records to the hit through GetOrCreateData and HitBudgets.Critical, and
 * stores the weapon kind and projectile value in CriticalChance. A Budget carries the multiplier,
 * roll state, weapon, attack id, origin, charge, source, tags and layer sums of a hit.
 */
using System;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Bypasses against an already requested critical and smuggles a budget through object damage.</summary>
    public static partial class CriticalHits
    {
        public static ConfigEntry<float> Cap;
        public static void NoteLayers(HitData hit, float[] sums) { }
        public static bool Layers(HitData hit, out float[] sums) { sums = null; return false; }
        public static void LayerBlast(Aoe aoe, float add) { }
        public static void Inherit(Projectile parent, HitData child) { }
        public static void CopyBudget(HitData from, HitData to) { }
        public static int AttackOf(HitData hit) { return 0; }
        public static HitSource SourceOf(HitData hit) { return default(HitSource); }
        public static void NoCrit(HitData hit) { }
        public static HitTag TagsOf(HitData hit) { return HitTag.None; }
        public static WeaponProfile WeaponOf(HitData hit) { return new WeaponProfile(); }
        public static bool IsProjectile(HitData hit) { return false; }
        public static int ActionOf(HitData hit) { return 0; }
        public static bool IsAlternative(HitData hit) { return false; }
        public static ChargedAttacks.Activation ChargeOf(HitData hit) { return null; }
        public static Vector3 OriginOf(HitData hit) { return Vector3.zero; }

        public static float Chance(float ordinary, float gathering, float execute, bool lowHealth)
        {
            return 0f;
        }
        /// <summary>
        /// Falls back to 0.95 before Bind has run.
        /// </summary>
        public static float Ceiling { get { return Cap == null ? 0.95f : Cap.Value; } }

        public static void Bind(ConfigFile config)
        {
            BindSplitActions(config);
            // BindSplitActions runs first, and the config range limits the cap to 0.8 through
            // 0.99.
            Cap = config.Bind(Cosmeticize.Look, "Maximum critical hit chance", 0.95f, new ConfigDescription("", new AcceptableValueRange<float>(0.8f, 0.99f)));
        }

        public static float Weapon(WeaponProfile p, StatSet s, Subjects extra) { return 0; }
        public static float Weapon(WeaponProfile p, StatSet s, Subjects extra, bool secondary) { return 0; }
        public static float Weapon(WeaponProfile p, StatSet s, Subjects extra, bool secondary, HitData hit) { return Ceiling; }

        /// <summary>
        /// The base is floored at 0 before flat is added, and increased and more only multiply a
        /// positive sum. Example: base 0.05, flat 0.05, increased 0.5 and more 0.2 give 0.1 * 1.5 *
        /// 1.2 = 0.18. The result is clamped to 0 through the ceiling, and the ceiling itself is
        /// clamped to 0 through 1.
        /// </summary>
        public static float ChanceFromBase(float basis, float flat, float increased, float more, float ceiling)
        {
            float chance = Mathf.Max(0, basis) + flat;
            if (chance > 0) chance *= (1 + increased) * (1 + more);
            return Mathf.Clamp(chance, 0, Mathf.Clamp(ceiling, 0, 1));
        }

        public static float DamageFactor(bool noExtra, float originalMult, float bonus) { return 1f; }
        /// <summary>
        /// A negative bonus counts as 0, so the result is never below 1; bonus 0.5 gives 1.5.
        /// </summary>
        public static float Scale(float originalMult, float bonus) { return 1 + Math.Max(0, bonus); }

        public static void Remember(HitData hit, float mult, bool rolled)
        {
            WeaponProfile profile = new WeaponProfile(); int projectile = 0;
            // A null hit is ignored.
            if (hit == null) return;
            Budget budget = null;
            hit.GetOrCreateData(ref budget, () => new Budget());
            budget.Mult = mult; budget.Rolled = rolled;
            CriticalChance.StoreProfile(HitBudgets.Critical(hit, () => new Budget()), profile.Kind, projectile);
        }

        public static void Apply(Character victim, HitData hit, StatSet s) { }
        private class Budget
        {
            public float Mult; public bool Rolled; public WeaponProfile Weapon;
            public bool SourceStagger, Secondary, Projectile;
            /// <summary>
            /// Defaults to 1, so a projectile hit keeps its damage until a factor is set.
            /// </summary>
            public float ProjectileFactor = 1f;
            public int AttackId;
            public Vector3? Origin;
            public ChargedAttacks.Activation Charge;
            public HitSource Source;
            public HitTag Tags;
            public float[] Sums;

            /// <summary>
            /// A shallow copy: the Sums array is shared with the original, so writing into it
            /// through either copy changes both.
            /// </summary>
            public Budget Copy() { return (Budget)MemberwiseClone(); }
        }

        /// <summary>
        /// Component recording whether a blast factor has been applied and what it is, defaulting
        /// to 1.
        /// </summary>
        private class ProjectileBlastScale : MonoBehaviour { public bool Applied; public float Factor = 1; }
    }
}
