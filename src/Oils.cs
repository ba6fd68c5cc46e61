/*
 * Describes the four weapon oils and their timing. All lists one Kind each for fire, frost,
 * lightning and poison, each with a display name, icon, damage type, tint and an Add of 200, and
 * Shown and Told give the names used in text. An oiled item keeps its oil's id and the time it was
 * applied in its custom data under Key; the oil adds its damage type to the weapon's hits until its
 * Seconds have run out, when Tick wipes it. Relabel and the Glow methods only concern the look and
 * do nothing here.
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

        /// <summary>Custom data key of an item's oil: "id|time applied".</summary>
        public const string Key = "pt.oil";

        /// <summary>
        /// The item's oil and the time it was applied; no oil gives null and 0.
        /// </summary>
        public static (Kind, double) On(ItemDrop.ItemData item)
        {
            if (item?.m_customData == null || !item.m_customData.TryGetValue(Key, out var text)) return (null, 0d);
            var parts = text.Split('|');
            var kind = Array.Find(All, k => k.Id == parts[0]);
            return kind != null && parts.Length > 1 && double.TryParse(parts[1], System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out var at) ? (kind, at) : (null, 0d);
        }

        /// <summary>Seconds the oil has left, 0 without one.</summary>
        public static float Left(ItemDrop.ItemData item)
        {
            var (kind, at) = On(item);
            return kind == null ? 0f : Mathf.Max(0f, (float)(Seconds - (Now - at)));
        }

        public static bool Rubbing => false;

        /// <summary>
        /// A sword or dagger takes an oil; anything else refuses and says why.
        /// </summary>
        public static bool Takes(ItemDrop.ItemData weapon, out string why)
        {
            var skill = weapon?.m_shared.m_skillType;
            why = skill == Skills.SkillType.Swords || skill == Skills.SkillType.Knives ? null : "only a sword or dagger takes an oil";
            return why == null;
        }

        /// <summary>Wipes the oils that have run out from the player's items.</summary>
        public static void Tick(Player p)
        {
            if (p == null) return;
            foreach (var item in p.GetInventory().GetAllItems())
                if (On(item).Item1 != null && Left(item) <= 0f) item.m_customData.Remove(Key);
        }

        /// <summary>The share of the oil still on the weapon, 1 when fresh and 0 when gone.</summary>
        public static float Amount(ItemDrop.ItemData weapon) => Left(weapon) / Seconds;

        /// <summary>The damage the oil adds to each hit while any of it is left.</summary>
        public static float Power(ItemDrop.ItemData weapon) => Left(weapon) > 0f ? On(weapon).Item1.Add : 0f;

        /// <summary>Adds the oil's damage, of its own type, to the weapon's hit.</summary>
        public static void AddTo(HitData hit, ItemDrop.ItemData weapon)
        {
            float power = Power(weapon);
            if (hit == null || power <= 0f) return;
            switch (On(weapon).Item1.Type)
            {
                case HitData.DamageType.Fire: hit.m_damage.m_fire += power; break;
                case HitData.DamageType.Frost: hit.m_damage.m_frost += power; break;
                case HitData.DamageType.Lightning: hit.m_damage.m_lightning += power; break;
                case HitData.DamageType.Poison: hit.m_damage.m_poison += power; break;
            }
        }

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
