/*
 * Declares the BepInEx plugin: its id, name and version, a hard dependency on Jötunn, two optional
 * dependencies and a network version check. The class mostly holds configuration as static
 * ConfigEntry fields that the rest of the mod shares and reads through each entry's Value.
 * XpForLevel computes a level's experience from LevelTable and, past the table, from MaxLevel.
 * Awake binds the settings, runs the other files' set-up calls, applies the patches and builds
 * the tree.
 */
using System.Linq;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using Jotunn.Extensions;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;
using PassiveTree.UI;

namespace PassiveTree
{
    [BepInPlugin(GUID, NAME, VERSION)]
    [BepInDependency(Jotunn.Main.ModGuid)]
    // Optional integrations. In load order too, which moves their sizers and resource slots.
    [BepInDependency("randyknapp.mods.epicloot", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("ymiron.valheim.itemdrawers", BepInDependency.DependencyFlags.SoftDependency)]
    [NetworkCompatibility(CompatibilityLevel.VersionCheckOnly, VersionStrictness.Minor)]
    public partial class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// These constants feed the BepInPlugin attribute. BepInEx and the dependency declarations
        /// identify the plugin by GUID, so a changed GUID makes it a different plugin to them. With
        /// VersionCheckOnly and Minor strictness, Jötunn compares VERSION with the other side and
        /// requires the major and minor parts to match.
        /// </summary>
        public const string GUID = "prirazo.pathofselnotix"; public const string NAME = "Path of Selnotix"; public const string VERSION = "5.0.9";
        public static ManualLogSource Log;
        public static Plugin Instance;

        void Awake()
        {
            Log = Logger;
            Instance = this;
            BindSettings(Config);
            BuildStats.Bind(Config);
            Conveniences.PortalOre.Bind(Config);
            CriticalHits.Bind(Config);
            CreatureRarity.Bind(Config);
            HealthReport.Bind(Config);
            TreePause.Bind(Config, "Tree");
            TreeValues.Bind(Config);
            Gear.GearConfig.Bind(Config);
            Log.LogInfo($"Settings written to {Config.ConfigFilePath} with {Config.Count} entries");
            RefreshNumbers();
            TreeSync.Register();
            CraftWorkCredit.Register();
            Cartography.Register();
            var harmony = new Harmony(GUID);
            harmony.PatchAll(typeof(Plugin).Assembly);
            Log.LogInfo($"Patched {harmony.GetPatchedMethods().Count()} methods");
            RebuildTree();
            BuildLibrary.Watch();
            HealthReport.Begin();
            TreeValues.Begin();
            Gear.Words.Teach();
            TreeRemote.Applied += TreeValues.Begin;
            TreeSync.Begin();
            CraftTaskCatalog.Load();
            var window = new GameObject("TreeWindow").AddComponent<TreeWindow>();
            window.gameObject.AddComponent<PanZoom>().window = window;
        }
        /// <summary>
        /// KeyboardShortcut entries store a main key with optional modifier keys.
        /// </summary>
        public static ConfigEntry<KeyboardShortcut> ToggleKey, MassPlantKey, HuginKey,
            QuickMarkKey;
        /// <summary>
        /// Hugin spends this much building ground per crop, so a plot that size takes
        /// exactly one cast. Metres apart stop mattering once one crop's own trampling
        /// radius is covered; the area is what is reclaimed.
        /// </summary>
        const float HuginGround = 36.8f;
        public static ConfigEntry<KeyboardShortcut> QuickStackKey, SortBagKey;
        // 15 m is the game's own constants: UserRadius for every building task, Auto-Pickup
        // range and the Location radius. A gesture that exceeds them needs a permission that
        // gestures do not have.
        public static ConfigEntry<float> QuickStackRange;
        public static ConfigEntry<int> MassPlantWidth, MassPlantLength;
        public static ConfigEntry<bool> MassPlantCentreWidth, MassPlantCentreLength;
        public static ConfigEntry<float> ZoomSpeed, HudScale, TopBarScale, MapIconSize,
            MapSnapDistance, MapPlayerArrowSize, MapOtherPlayersSize;
        public static ConfigEntry<bool> EvenMapFog;
        public static ConfigEntry<bool> HudEnabled, TreeSounds, ConsoleEnabled,
            WildSowingEnabled,
            ShowDamagePanel, ShowClasses, ResourceCells,
            HuntTracksForced, ShowEmptyNodes, CraftFogOn, KeepSharedItemData, CraftByCategory, CraftByCategoryWithOthers,
            HuginSway, ReducedMotion, LootBeams;
        public static ConfigEntry<int> ResourceCellStack;
        public static ConfigEntry<bool> ConvenienceMastery;
        /// <summary>
        /// BepInEx writes enum-typed entries to the config file by their enum name.
        /// </summary>
        public static ConfigEntry<HudCorner> HudCorner;
        public static ConfigEntry<BuildColors> BuildColors;
        public static ConfigEntry<ColourVision> ColourVisionMode;
        public static ConfigEntry<bool> StatusStrip;
        public static ConfigEntry<bool> CustomItemTooltip;
        public static ConfigEntry<bool> ShowMonolithZones;
        public static ConfigEntry<float> ScentBrightness;
        public static ConfigEntry<float> MovementXpShare, PeacefulXpShare, PeacefulXpTail;
        public static ConfigEntry<float> CraftXpMultiplier;
        public static ConfigEntry<int> CraftTaskPoints, CraftAreaPoints, CraftLevelPoints,
            CraftPointsPerRune, EurekaPoints;
        public static ConfigEntry<float> EurekaChance, EurekaStartChance;
        public static ConfigEntry<int> DebugCraftPoints;
        public static ConfigEntry<float> PointsPerLevel, CraftPointsPerLevel;
        public static ConfigEntry<Vector2> HudOffset;
        public static ConfigEntry<float> CombatXpMultiplier, WorkXpMultiplier, TravelXpMultiplier,
            FoodBaseMultiplier, RestedBaseMultiplier, XpPerSkillGain,
            KillXpPerHealth, BossXpMultiplier, BuildXp, ExploreXpPerPixel,
            LevelBaseXp, LevelExponent, BaseSkillLevel, DeathXpLossPct;
        public static ConfigEntry<float> TreePower, XpMultiplier, PickXp, HarvestXpPerHealth, StarXpBonus,
            ShareXpRadius, NightXpBonus;
        public static ConfigEntry<bool> ShareXp, SplitDamageNumbers;
        public static ConfigEntry<string> BiomeLevels;
        public static ConfigEntry<int> BiomeXpGrace, BiomeXpFullGap;
        public static ConfigEntry<float> BiomeXpFloor;
        /// <summary>
        /// The player table ends here, so a higher tree point value never rescales
        /// existing characters, and long play never reads past the table.
        /// </summary>
        public static ConfigEntry<int> MaxLevel;
        public static ConfigEntry<int> RespecCostPerPoint;
        public static ConfigEntry<int> PointsPerDungeon, DungeonsPerPoint, DungeonsPerKind,
            PointsPerBoss, PointsPerRune, DebugPoints, MaxDungeonsCounted, MaxRunesCounted,
            RuneCraftPerBiome, ConfigVersion;
        // The configured lists are re-read by name at about two per second, so any text
        // written to them, by hand or a tool, takes effect without a restart.
        public static ConfigEntry<string> DungeonLocations, BossKeys;
        public static ConfigEntry<int> PointsPerMonolith, MaxMonolithsCounted, MonolithCount,
            MonolithGuardCount, MonolithApart, MonolithSiegeSeconds;
        public static ConfigEntry<float> MonolithWaveSeconds, MonolithLootShare;
        public static ConfigEntry<bool> ShieldEnabled, ShieldRunes, LevitateEnabled,
            GlancingEnabled;
        public static ConfigEntry<bool> PortalOreAnyTime;
        /// <summary>
        /// Wishbone hunts should find any drop, and building a gate yields that gate's
        /// own authored materials rather than Chest.drop_prefab. Both are read at the
        /// call and completion sites; off restores vanilla combat wishbones.
        /// </summary>
        public static ConfigEntry<bool> PortalAnything;
        public static ConfigEntry<float> HudBarCap;
        public static ConfigEntry<bool> HudAlwaysStamina, HudAlwaysEitr;
        public static ConfigEntry<float> GlancingBase, GlancingCut;
        public static ConfigEntry<float> LevitateHeight, LevitateHighSpeed, LevitateLowSpeed, LevitateStamina;
        public static ConfigEntry<float> ShieldBase, ShieldDelay, ShieldRate;
        public static ConfigEntry<float> ShieldTextNudge;
        public static ConfigEntry<float> BackgroundTextureOpacity;
        /// <summary>
        /// The slice of the legend that sits to the right of the tracker's window, and the gap it
        /// asks back so the two are not confused. Moving the tracker with F9 stays live; turning
        /// this on makes the legend ride along.
        /// </summary>
        public static ConfigEntry<float> TrackerOffsetX, TrackerOffsetY;
        /// <summary>
        /// How far the player's hands reach inward chests, in metres. A Personal turret is
        /// planted on an outward chest two metres up the stack and still has to be baited
        /// and loaded by hand, or it sits empty at the kills and fires nothing.
        /// </summary>
        public static ConfigEntry<float> ChestReachStation, ChestReachHand;
        public static ConfigEntry<bool> GearSkills;
        public static ConfigEntry<float> GearSkillShare;
        public static ConfigEntry<bool> DebugButtons, ShowXpMessages, DumpAssets, RespecFree, DisableVanillaSkills, ServerSync;
        public static ConfigEntry<int> DiagEveryMinutes;
        public static ConfigEntry<bool> NotifyLevel, NotifyPoints, NotifyDeeds, NotifyCombat,
            NotifyCraft;
        public static ConfigEntry<bool> EnemyAilmentHud, EnemyStatusHud, AllyPlayerGreen,
            EnemyHealthNumbers, CustomMapIcons, ShareQuickMarks, MapMarkNames;
        public static ConfigEntry<float> EnemyStatusScale, EnemyBarScale, EnemyNumberScale;
        public static ConfigEntry<float> TooltipDelay;
        public static ConfigEntry<bool> ShowGateStatus, ShowPersistentStatuses;
        public const float MinPointsPerLevel = 0.01f;
        /// <summary>Level past the table is worth the last point for every table level.</summary>
        public static int PointsForLevels(int levels, ConfigEntry<float> perLevel)
            => Mathf.FloorToInt(levels * Mathf.Max(perLevel.Value, MinPointsPerLevel) + 0.0001f);
        /// <summary>
        /// The two debug character buttons, or never. A table that can ignore the
        /// release flags closes a mod that otherwise has none.
        /// </summary>
        public static bool DebugAllowed => DebugButtons != null && DebugButtons.Value;
        /// <summary>Tree total plus anything a trainer has added since.</summary>
        public static int DebugPointsNow => DebugAllowed ? DebugPoints.Value : 0;
        public static int DebugCraftPointsNow => DebugAllowed ? DebugCraftPoints.Value : 0;
        public static int TreePointsForLevels(int levels) => PointsForLevels(levels, PointsPerLevel);
        public static int CraftPointsForLevels(int levels) => PointsForLevels(levels, CraftPointsPerLevel);
        public static void RefreshNumbers()
        {
            var table = new float[Mathf.Max(1, MaxLevel.Value)];
            for (int n = 1; n <= table.Length; n++)
                table[n - 1] = LevelBaseXp.Value * Mathf.Pow(n, LevelExponent.Value);
            LevelTable = table;
        }
        /// <summary>
        /// A settings file from an earlier version of the plug-in carries a ConfigVersion above 0.
        /// </summary>
        public static bool Veteran => ConfigVersion != null && ConfigVersion.Value > 0;
        /// <summary>
        /// Builds the live tree over the nodes already laid; with migrate, picks of nodes the
        /// tree no longer has are dropped.
        /// </summary>
        public static void RebuildTree(bool migrate = true)
        {
            Tree.Build();
            if (migrate) Progress.Current.Nodes.RemoveWhere(id => !Tree.Nodes.ContainsKey(id));
            Log?.LogInfo($"Tree built with {Tree.Nodes.Count} nodes");
        }
        /// <summary>
        /// A level costs this much: the game's player curve on the physical tab,
        /// and the crossed entries of SELNOTIX.md section 1.4 above it. The
        /// single source for the bars and the debug display.
        /// </summary>
        public static float XpForLevel(int level)
        {
            // Levels are one-based, so level n within the table reads entry n - 1. Past the table,
            // each extra level adds MaxLevel.Value once: with entries 100, 200 and 400 and
            // MaxLevel 50, level 5 costs 400 + 50 × 2 = 500. A level of 0 or below indexes before
            // the table and throws.
            return level <= LevelTable.Length ? LevelTable[level - 1]
                // Banked at FindMaxUsedLevel, so the table is never read past its end.
                : LevelTable[LevelTable.Length - 1]
                + MaxLevel.Value * (level - LevelTable.Length);
        }
    }
}
