/*
 * Binds the creature rarity display settings and maps creatures to rarity tiers. A creature's tier
 * comes from its star count through CreatureStars.Tier. Set, Give, MarkOne and Told all go through
 * Set, which passes the star-based tier to Rarity.Change and reports whether the creature is
 * eligible.
 */
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Provenance, aiming and source-specific marking for creatures.</summary>
    public static class CreatureRarity
    {
        /// <summary>
        /// Look names the config section for the display settings below; ModsOff is bound in the
        /// server sync section instead.
        /// </summary>
        public const string Key = "pt.crar", Look = "5. Controls";
        public static ConfigEntry<bool> ShowOverlay, TintBody;
        public static ConfigEntry<float> OverlayStrength, ModStrength;
        public static ConfigEntry<string> ModsOff;
        public static string Section { get { return ""; } }

        public static void Bind(ConfigFile config)
        {
            ShowOverlay = config.Bind(Look, "Creature rarity overlay", true);
            TintBody = config.Bind(Look, "Tint whole creature body (experimental)", false);
            // The config range limits overlay strengths to 0 through 1.
            OverlayStrength = config.Bind(Look, "Creature overlay strength", 0.30f, new ConfigDescription("", new AcceptableValueRange<float>(0, 1)));
            ModStrength = config.Bind(Look, "Overlay strength for non-Craftron creatures", 0.1f, new ConfigDescription("", new AcceptableValueRange<float>(0, 1)));
            ModsOff = config.Bind("1. Server Sync", "Non-Craftron prefabs without rarity support", "", "");
        }

        public static bool Working { get; private set; }
        public static ItemRarity Of(Character c) { return CreatureStars.Tier(CreatureStars.Of(c)); }
        /// <summary>
        /// The requested rarity is passed to Rarity.Change by reference along with the star-based
        /// tier. The result reflects eligibility only, not whether anything changed.
        /// </summary>
        public static bool Set(Character c, ItemRarity r) { if (c != null) Rarity.Change(ref r, CreatureStars.Tier(CreatureStars.Of(c))); return c != null && Eligible(c); }
        public static string Word(ItemRarity r) { return Rarity.Name(r); }
        /// <summary>
        /// Outside a Craftron session every rarity shares one fixed color.
        /// </summary>
        public static Color Hue(ItemRarity r) { return Craftron.Session ? Rarity.Color(r) : new Color(0.8f, 0.78f, 0.7f); }
        public static bool Eligible(Character c) { return c != null && Rarity.AuthoritativeCharacter(c); }
        public static int Mark(ItemRarity r, float radius) { return 0; }
        public static Character Aimed(float reach = 60) { return null; }
        public static bool Give(Character c, ItemRarity r) { return Set(c, r); }
        public static bool MarkOne(Character c, ItemRarity r) { return Give(c, r); }
        /// <summary>
        /// Returns the tier name only for eligible creatures, and null otherwise.
        /// </summary>
        public static string Told(Character c) { return Set(c, Of(c)) ? Rarity.Name(Of(c)) : null; }
        /// <summary>
        /// Any non-empty name counts, so CreatureLevels.Set uses the combined level for every named
        /// creature.
        /// </summary>
        public static bool Row(string prefabName) { return !string.IsNullOrEmpty(prefabName); }
    }
}
