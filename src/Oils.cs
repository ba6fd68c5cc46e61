/*
 * Describes the four weapon oils and their timing. All lists one Kind each for fire, frost,
 * lightning and poison, each with a display name, icon, damage type, tint and an Add of 200, and
 * Shown and Told give the names used in text. The query and action members return fixed values: no
 * item has an oil, Left, Amount and Power are 0, Takes refuses, and Tick, AddTo, Relabel and the
 * Glow methods do nothing.
 */
using System;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Weapon oils used by the staff and mastery table.</summary>
    public static class Oils
    {
        /// <summary>Valheim Modifier.Acid is element parameter 5, below Poison.</summary>
        const int PoisonVariant = 4, AcidVariant = 5;

        public class Kind
        {
            public string Id, Title, Desc, Icon;
            /// <summary>
            /// The visible requested oil name. The vanilla resin parameter stays acid so four
            /// oils can use four true element families without four custom status values.
            /// </summary>
            public string Ingredient;
            public HitData.DamageType Type;
            public Color Tint;
            /// <summary>Range Power on the oiled weapon, and knockback for Physical.</summary>
            public float Add;

            /// <summary>
            /// Ingredient wins when it is set; otherwise poison shows as Acid and other types by
            /// their name. Fire has no Ingredient, so it shows "Fire", while lightning shows
            /// "Static".
            /// </summary>
            public string Shown => Ingredient ?? (Type == HitData.DamageType.Poison
                ? "Acid" : Type.ToString());
            /// <summary>
            /// The damage type name, with "/Acid" appended for poison, giving "Poison/Acid".
            /// </summary>
            public string Told => Type.ToString() + (Type == HitData.DamageType.Poison
                ? "/Acid" : "");
        }

        /// <summary>The four sharp elements, ordered to match the altar and crafting UI.</summary>
        public static readonly Kind[] All = {
            new Kind { Id = "fire", Title = "Fire Oil", Icon = "thistle",
                Desc = "Inscribes fire elemental damage on a sword or dagger, including the bow ability.",
                Type = HitData.DamageType.Fire, Tint = new Color(0.95f, 0.21f, 0.12f), Add = 200 },
            new Kind { Id = "frost", Title = "Frost Oil", Icon = "BarnacleMeat",
                Desc = "Inscribes frost elemental damage on a sword or dagger, including the bow ability.",
                Type = HitData.DamageType.Frost, Tint = new Color(0.12f, 0.52f, 1.0f), Add = 200, Ingredient = "Frost" },
            new Kind { Id = "lightning", Title = "Lightning Oil", Icon = "Sap",
                Desc = "Inscribes lightning elemental damage on a sword or dagger, including the bow ability.",
                Type = HitData.DamageType.Lightning, Tint = new Color(0.55f, 0.78f, 1.0f), Add = 200, Ingredient = "Static" },
            new Kind { Id = "poison", Title = "Galvanic Acid", Icon = "Honey",
                Desc = "Inscribes the highest valid elemental status among fire, frost, lightning and acid on a sword or dagger, including the bow ability.",
                Type = HitData.DamageType.Poison, Tint = new Color(0.13f, 0.72f, 0.22f), Add = 200,
                Ingredient = "Acid" },
        };

        /// <summary>Three-second staff wind-up. Each oil remains 180 seconds.</summary>
        public const float Seconds = 180f, Apply = 3f;

        /// <summary>Testing value for the concentrated oil: two seconds per weapon.</summary>
        public static float ApplyTime => 2f;

        /// <summary>
        /// True when the item's shared name contains "staff" in any case. A null item gives false,
        /// because the null-conditional result is compared with true.
        /// </summary>
        public static bool StaffOil(ItemDrop.ItemData w) =>
            w?.m_shared.m_name.ToLowerInvariant().Contains("staff") == true;
        /// <summary>
        /// Uses network time while ZNet is running and real time since start-up otherwise. The two
        /// clocks differ, so times taken in one mode cannot be compared with times from the other.
        /// </summary>
        public static double Now => ZNet.instance != null
            ? ZNet.instance.GetTimeSeconds() : Time.realtimeSinceStartup;

        /// <summary>
        /// Reports no oil and a time of 0 for every item.
        /// </summary>
        public static (Kind, double) On(ItemDrop.ItemData item) => (null, 0d);

        public static float Left(ItemDrop.ItemData item) => 0f;

        public static bool Rubbing => false;

        /// <summary>
        /// Always refuses and leaves why null, so callers have no reason to show.
        /// </summary>
        public static bool Takes(ItemDrop.ItemData weapon, out string why)
        {
            why = null;
            return false;
        }

        public static void Tick(Player p) { }

        public static float Amount(ItemDrop.ItemData weapon) => 0f;

        public static float Power(ItemDrop.ItemData weapon) => 0f;

        public static void AddTo(HitData hit, ItemDrop.ItemData weapon) { }

        /// <summary>
        /// Returns 0 for every damage type.
        /// </summary>
        public static short VariantFor(HitData.DamageType type) => 0;

        public static void Relabel() { }

        public static class Glow
        {
            public static void Refresh(Player p, bool force = false) { }
            public static void Clear() { }
            public static void ClearWorld() { }
        }
    }
}
