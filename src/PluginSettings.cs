/*
 * Binds Plugin's static ConfigEntry fields to the settings file, by section, and rebuilds the
 * numbers read from them (the level table) whenever one of them changes.
 */
using BepInEx.Configuration;
using UnityEngine;
using PassiveTree.UI;

namespace PassiveTree
{
    public partial class Plugin
    {
        /// <summary>
        /// Shortens each binding to one call. BepInEx's Bind finds the entry by its section and key
        /// and returns it with its stored value, or creates it with the given default and
        /// description. T is inferred from the default, so 15f binds a ConfigEntry&lt;float&gt; and
        /// 999 a ConfigEntry&lt;int&gt;. The receiving field must be declared with that same type.
        /// </summary>
        static ConfigEntry<T> B<T>(ConfigFile c, string section, string key, T value, string text) => c.Bind(section, key, value, text);

        /// <summary>
        /// Assigns every settings field, so code that reads one depends on this having run first;
        /// Update, for one, reads ToggleKey every frame. The order of the lines here does not
        /// matter to BepInEx. The section and key strings name the stored setting, so renaming
        /// either one starts that setting over at its default.
        /// </summary>
        static void BindSettings(ConfigFile c)
        {
            // These names are the sections of the settings file. The xp constant is also what the
            // SettingChanged handler at the end compares against. Moving an entry into or out of
            // "Experience" therefore changes whether editing it calls RefreshNumbers.
            const string keys = "Keys", hud = "Hud", map = "Map", xp = "Experience", points = "Points",
                craft = "Crafting", world = "World", combat = "Combat", debug = "Debug", notify = "Notifications",
                enemies = "Enemies", farm = "Farming", bags = "Inventory", general = "General";
            // Update polls this with IsDown, so the tree window toggles once on the frame the
            // shortcut is pressed, not on every frame while it is held.
            ToggleKey = B(c, keys, "ToggleTree", new KeyboardShortcut(KeyCode.P), "Opens and closes the tree window.");
            MassPlantKey = B(c, keys, "MassPlant", new KeyboardShortcut(KeyCode.LeftShift), "Held while planting to sow a whole plot.");
            HuginKey = B(c, keys, "Hugin", new KeyboardShortcut(KeyCode.H), "Casts Hugin over the crops in front of you.");
            // KeyCode.Mouse2 is Unity's middle mouse button, so this shortcut is a mouse click
            // rather than a key.
            QuickMarkKey = B(c, keys, "QuickMark", new KeyboardShortcut(KeyCode.Mouse2), "Places a quick mark on the map.");
            QuickStackKey = B(c, keys, "QuickStack", new KeyboardShortcut(KeyCode.L), "Stacks your items into nearby chests.");
            SortBagKey = B(c, keys, "SortBag", new KeyboardShortcut(KeyCode.K), "Sorts your inventory.");
            // The bags constant holds "Inventory", so these entries are stored under that section.
            // The f suffix makes the range and both chest reaches floats in metres, while
            // ResourceCellStack is an int.
            QuickStackRange = B(c, bags, "QuickStackRange", 15f, "Metres within which quick stack reaches chests; the game's own building radius.");
            ResourceCells = B(c, bags, "ResourceCells", true, "Shows resource cells in the inventory.");
            ResourceCellStack = B(c, bags, "ResourceCellStack", 999, "How many items a resource cell holds.");
            KeepSharedItemData = B(c, bags, "KeepSharedItemData", true, "Keeps the shared item data of items when they are changed.");
            CustomItemTooltip = B(c, bags, "CustomItemTooltip", true, "Shows the plug-in's own item tooltip.");
            ChestReachStation = B(c, bags, "ChestReachStation", 20f, "How far a crafting station reaches into chests, in metres.");
            ChestReachHand = B(c, bags, "ChestReachHand", 2f, "How far the player's hands reach into chests, in metres.");
            // Width and length are ints and multiply into the plot, so the 5 by 5 defaults sow 25
            // crops. The two centring flags that follow choose which of these axes is centred on
            // the aim.
            MassPlantWidth = B(c, farm, "MassPlantWidth", 5, "Crops across a mass planted plot.");
            MassPlantLength = B(c, farm, "MassPlantLength", 5, "Crops along a mass planted plot.");
            MassPlantCentreWidth = B(c, farm, "MassPlantCentreWidth", true, "Centres the plot across the aim.");
            MassPlantCentreLength = B(c, farm, "MassPlantCentreLength", false, "Centres the plot along the aim.");
            // The stored key is "WildSowing", not the field's name. The settings file and anything
            // that reads it by key use the key string. The same holds for CraftFog, ColourVision,
            // Shield, Levitate, Glancing and the Notifications and Enemies entries.
            WildSowingEnabled = B(c, farm, "WildSowing", true, "Allows sowing outside cultivated ground.");
            HuginSway = B(c, farm, "HuginSway", true, "Crops sway when Hugin passes over them.");
            ZoomSpeed = B(c, hud, "ZoomSpeed", 1f, "How fast the tree window zooms.");
            HudScale = B(c, hud, "HudScale", 1f, "Size of the hud.");
            TopBarScale = B(c, hud, "TopBarScale", 1f, "Size of the top bar.");
            HudEnabled = B(c, hud, "HudEnabled", true, "Shows the hud.");
            HudCorner = B(c, hud, "HudCorner", UI.HudCorner.LeftOfMinimap, "The corner the hud sits in.");
            HudOffset = B(c, hud, "HudOffset", Vector2.zero, "Moves the hud from its corner.");
            HudBarCap = B(c, hud, "HudBarCap", 1000f, "The largest value a hud bar is drawn for.");
            HudAlwaysStamina = B(c, hud, "HudAlwaysStamina", false, "Always shows the stamina bar.");
            HudAlwaysEitr = B(c, hud, "HudAlwaysEitr", false, "Always shows the eitr bar.");
            TreeSounds = B(c, hud, "TreeSounds", true, "Plays sounds in the tree window.");
            // ConsoleEnabled sits among the Hud lines but is stored under General. The section
            // argument decides where an entry lives, not its place in this list.
            ConsoleEnabled = B(c, general, "ConsoleEnabled", true, "Allows the game console.");
            ShowDamagePanel = B(c, hud, "ShowDamagePanel", true, "Shows the damage panel.");
            ShowClasses = B(c, hud, "ShowClasses", true, "Shows the classes on the tree.");
            ShowEmptyNodes = B(c, hud, "ShowEmptyNodes", false, "Shows nodes that hold nothing yet.");
            ReducedMotion = B(c, hud, "ReducedMotion", false, "Tones down moving effects.");
            LootBeams = B(c, hud, "LootBeams", true, "Shows beams over dropped loot.");
            BuildColors = B(c, hud, "BuildColors", UI.BuildColors.Moonlight, "The tree window's colours.");
            ColourVisionMode = B(c, hud, "ColourVision", ColourVision.Standard, "Colours for colour vision.");
            StatusStrip = B(c, hud, "StatusStrip", true, "Shows the status strip.");
            ShowMonolithZones = B(c, hud, "ShowMonolithZones", true, "Shows monolith zones.");
            ScentBrightness = B(c, hud, "ScentBrightness", 1f, "Brightness of hunting scents.");
            BackgroundTextureOpacity = B(c, hud, "BackgroundTextureOpacity", 1f, "Opacity of the tree's background.");
            TrackerOffsetX = B(c, hud, "TrackerOffsetX", 0f, "The legend's slice to the right of the tracker's window.");
            TrackerOffsetY = B(c, hud, "TrackerOffsetY", 0f, "The gap the legend keeps from the tracker.");
            TooltipDelay = B(c, hud, "TooltipDelay", 0.3f, "Seconds before a tooltip shows.");
            ShowGateStatus = B(c, hud, "ShowGateStatus", true, "Shows the gate status.");
            ShowPersistentStatuses = B(c, hud, "ShowPersistentStatuses", true, "Shows statuses that last.");
            ConvenienceMastery = B(c, general, "ConvenienceMastery", true, "Enables the convenience mastery.");
            MapIconSize = B(c, map, "MapIconSize", 1f, "Size of map icons.");
            MapSnapDistance = B(c, map, "MapSnapDistance", 10f, "Distance at which marks snap together.");
            MapPlayerArrowSize = B(c, map, "MapPlayerArrowSize", 1f, "Size of the player's arrow.");
            MapOtherPlayersSize = B(c, map, "MapOtherPlayersSize", 1f, "Size of other players' icons.");
            EvenMapFog = B(c, map, "EvenMapFog", false, "Draws the map fog evenly.");
            HuntTracksForced = B(c, map, "HuntTracksForced", false, "Always shows hunting tracks.");
            CustomMapIcons = B(c, map, "CustomMapIcons", true, "Uses the plug-in's map icons.");
            ShareQuickMarks = B(c, map, "ShareQuickMarks", true, "Shares quick marks with other players.");
            MapMarkNames = B(c, map, "MapMarkNames", true, "Shows mark names on the map.");
            CraftFogOn = B(c, craft, "CraftFog", true, "Hides crafting nodes not yet reached.");
            CraftByCategory = B(c, craft, "CraftByCategory", true, "Groups recipes by category.");
            CraftByCategoryWithOthers = B(c, craft, "CraftByCategoryWithOthers", false, "Groups recipes by category with other mods' recipes too.");
            CraftXpMultiplier = B(c, craft, "CraftXpMultiplier", 1f, "Multiplies crafting experience.");
            CraftTaskPoints = B(c, craft, "CraftTaskPoints", 1, "Craft points for a task.");
            CraftAreaPoints = B(c, craft, "CraftAreaPoints", 1, "Craft points for an area.");
            CraftLevelPoints = B(c, craft, "CraftLevelPoints", 1, "Craft points for a level.");
            CraftPointsPerRune = B(c, craft, "CraftPointsPerRune", 1, "Craft points for a rune.");
            EurekaPoints = B(c, craft, "EurekaPoints", 1, "Craft points for a eureka.");
            EurekaChance = B(c, craft, "EurekaChance", 0.05f, "Chance of a eureka on a craft.");
            EurekaStartChance = B(c, craft, "EurekaStartChance", 0.01f, "Chance of a eureka on the first craft.");
            CraftPointsPerLevel = B(c, craft, "CraftPointsPerLevel", 1f, "Craft points a level gives.");
            // This entry is stored under Debug, not Crafting. By its description it only counts
            // while DebugButtons is on.
            DebugCraftPoints = B(c, debug, "DebugCraftPoints", 0, "Extra craft points while the debug buttons are on.");
            MovementXpShare = B(c, xp, "MovementXpShare", 0.1f, "Share of experience from moving.");
            PeacefulXpShare = B(c, xp, "PeacefulXpShare", 0.5f, "Share of experience from peaceful work.");
            PeacefulXpTail = B(c, xp, "PeacefulXpTail", 0.1f, "Share of peaceful experience past the tail.");
            CombatXpMultiplier = B(c, xp, "CombatXpMultiplier", 1f, "Multiplies combat experience.");
            WorkXpMultiplier = B(c, xp, "WorkXpMultiplier", 1f, "Multiplies work experience.");
            TravelXpMultiplier = B(c, xp, "TravelXpMultiplier", 1f, "Multiplies travel experience.");
            FoodBaseMultiplier = B(c, xp, "FoodBaseMultiplier", 1f, "Multiplies food's base values.");
            RestedBaseMultiplier = B(c, xp, "RestedBaseMultiplier", 1f, "Multiplies the rested bonus.");
            XpPerSkillGain = B(c, xp, "XpPerSkillGain", 1f, "Experience for a skill gain.");
            KillXpPerHealth = B(c, xp, "KillXpPerHealth", 0.1f, "Experience for a kill per point of its health.");
            BossXpMultiplier = B(c, xp, "BossXpMultiplier", 5f, "Multiplies boss experience.");
            BuildXp = B(c, xp, "BuildXp", 1f, "Experience for a piece built.");
            ExploreXpPerPixel = B(c, xp, "ExploreXpPerPixel", 0.01f, "Experience per map pixel explored.");
            // LevelBaseXp and LevelExponent set the level table. With the defaults, level 4 costs
            // 100 × 4^1.5 = 800, held at LevelTable[3]. Both are in Experience, so editing either
            // calls RefreshNumbers.
            LevelBaseXp = B(c, xp, "LevelBaseXp", 100f, "Experience of level 1; the level table grows from it.");
            LevelExponent = B(c, xp, "LevelExponent", 1.5f, "How steeply the level table grows.");
            BaseSkillLevel = B(c, xp, "BaseSkillLevel", 0f, "Skill level every skill starts at.");
            DeathXpLossPct = B(c, xp, "DeathXpLossPct", 0f, "Percent of the level's experience lost on death.");
            TreePower = B(c, xp, "TreePower", 1f, "Multiplies the tree's values.");
            XpMultiplier = B(c, xp, "XpMultiplier", 1f, "Multiplies all experience.");
            PickXp = B(c, xp, "PickXp", 1f, "Experience for an item picked.");
            HarvestXpPerHealth = B(c, xp, "HarvestXpPerHealth", 0.05f, "Experience for a harvest per point of its health.");
            StarXpBonus = B(c, xp, "StarXpBonus", 0.5f, "Extra experience for each star of a creature.");
            ShareXpRadius = B(c, xp, "ShareXpRadius", 50f, "Metres within which experience is shared.");
            NightXpBonus = B(c, xp, "NightXpBonus", 0f, "Extra experience at night.");
            ShareXp = B(c, xp, "ShareXp", true, "Shares experience with nearby players.");
            // SplitDamageNumbers is placed between Experience lines but is bound under Combat.
            // Changing it therefore does not call RefreshNumbers.
            SplitDamageNumbers = B(c, combat, "SplitDamageNumbers", false, "Shows a damage number for each damage type.");
            // A string entry in Experience. Editing it calls RefreshNumbers like the numeric
            // entries in that section.
            BiomeLevels = B(c, xp, "BiomeLevels", "", "Levels of the biomes, as Biome=level pairs.");
            BiomeXpGrace = B(c, xp, "BiomeXpGrace", 5, "Levels over a biome's level before its experience falls.");
            BiomeXpFullGap = B(c, xp, "BiomeXpFullGap", 20, "Levels over a biome's level at which its experience is at the floor.");
            BiomeXpFloor = B(c, xp, "BiomeXpFloor", 0.1f, "The least share of experience a biome gives.");
            // MaxLevel is in Experience, and the LevelTable comment says the table runs up to it.
            // Raising it therefore goes through RefreshNumbers like a change to the base or
            // exponent.
            MaxLevel = B(c, xp, "MaxLevel", 100, "Where the player's level table ends; each level past it costs this much more.");
            // PointsPerLevel is a float, while the other point counts in this section are ints.
            // None of the Points entries is in Experience, so changing one does not call
            // RefreshNumbers.
            PointsPerLevel = B(c, points, "PointsPerLevel", 1f, "Tree points a level gives.");
            RespecCostPerPoint = B(c, points, "RespecCostPerPoint", 0, "Coins to refund one point.");
            PointsPerDungeon = B(c, points, "PointsPerDungeon", 1, "Points for dungeons cleared.");
            DungeonsPerPoint = B(c, points, "DungeonsPerPoint", 3, "Dungeons cleared for a point.");
            DungeonsPerKind = B(c, points, "DungeonsPerKind", 1, "Dungeons of one kind that count.");
            PointsPerBoss = B(c, points, "PointsPerBoss", 2, "Points for a boss.");
            PointsPerRune = B(c, points, "PointsPerRune", 1, "Points for a rune.");
            DebugPoints = B(c, debug, "DebugPoints", 0, "Extra tree points while the debug buttons are on.");
            MaxDungeonsCounted = B(c, points, "MaxDungeonsCounted", 30, "Most dungeons that count.");
            MaxRunesCounted = B(c, points, "MaxRunesCounted", 10, "Most runes that count.");
            RuneCraftPerBiome = B(c, points, "RuneCraftPerBiome", 1, "Runes that can be crafted in a biome.");
            ConfigVersion = B(c, general, "ConfigVersion", 0, "The settings file's version.");
            // DungeonLocations and BossKeys are plain strings in Points, outside the section the
            // change handler watches.
            DungeonLocations = B(c, points, "DungeonLocations", "", "Locations counted as dungeons, comma separated; re-read about twice a second.");
            BossKeys = B(c, points, "BossKeys", "", "Global keys counted as bosses, comma separated; re-read about twice a second.");
            PointsPerMonolith = B(c, world, "PointsPerMonolith", 1, "Points for a monolith.");
            MaxMonolithsCounted = B(c, world, "MaxMonolithsCounted", 10, "Most monoliths that count.");
            MonolithCount = B(c, world, "MonolithCount", 10, "Monoliths in a world.");
            MonolithGuardCount = B(c, world, "MonolithGuardCount", 3, "Guards at a monolith.");
            MonolithApart = B(c, world, "MonolithApart", 1000, "Metres between monoliths.");
            // MonolithSiegeSeconds binds an int from the literal 120, while MonolithWaveSeconds
            // binds a float from 30f. Their fields must differ in type to match.
            MonolithSiegeSeconds = B(c, world, "MonolithSiegeSeconds", 120, "Seconds a monolith siege lasts.");
            MonolithWaveSeconds = B(c, world, "MonolithWaveSeconds", 30f, "Seconds between siege waves.");
            MonolithLootShare = B(c, world, "MonolithLootShare", 0.5f, "Share of loot a monolith gives.");
            PortalOreAnyTime = B(c, world, "PortalOreAnyTime", false, "Allows portal ore through portals at any time.");
            PortalAnything = B(c, world, "PortalAnything", true, "Wishbone hunts find any drop and gates yield their own materials; off restores vanilla wishbones.");
            ShieldEnabled = B(c, combat, "Shield", true, "Enables the shield.");
            ShieldRunes = B(c, combat, "ShieldRunes", true, "Shows the shield's runes.");
            LevitateEnabled = B(c, combat, "Levitate", true, "Enables levitation.");
            GlancingEnabled = B(c, combat, "Glancing", true, "Enables glancing blows.");
            GlancingBase = B(c, combat, "GlancingBase", 0.05f, "Base chance of a glancing blow.");
            GlancingCut = B(c, combat, "GlancingCut", 0.5f, "Share of damage a glancing blow takes away.");
            LevitateHeight = B(c, combat, "LevitateHeight", 2f, "Metres levitation lifts.");
            LevitateHighSpeed = B(c, combat, "LevitateHighSpeed", 1f, "Speed high in levitation.");
            LevitateLowSpeed = B(c, combat, "LevitateLowSpeed", 0.5f, "Speed low in levitation.");
            LevitateStamina = B(c, combat, "LevitateStamina", 5f, "Stamina a second of levitation costs.");
            ShieldBase = B(c, combat, "ShieldBase", 10f, "Base shield.");
            ShieldDelay = B(c, combat, "ShieldDelay", 5f, "Seconds before the shield recharges.");
            ShieldRate = B(c, combat, "ShieldRate", 1f, "Shield recharged a second.");
            ShieldTextNudge = B(c, combat, "ShieldTextNudge", 0f, "Moves the shield's text.");
            GearSkills = B(c, combat, "GearSkills", true, "Gear raises skills.");
            GearSkillShare = B(c, combat, "GearSkillShare", 0.5f, "Share of a gear skill applied.");
            // DebugPoints and DebugCraftPoints describe themselves as counting only while this is
            // on. All three share the Debug section.
            DebugButtons = B(c, debug, "DebugButtons", false, "Shows the two debug character buttons.");
            ShowXpMessages = B(c, notify, "ShowXpMessages", false, "Shows a message for experience gained.");
            DumpAssets = B(c, debug, "DumpAssets", false, "Writes the loaded assets to the log.");
            RespecFree = B(c, points, "RespecFree", false, "Refunds cost nothing.");
            // DisableVanillaSkills is in Experience, so toggling it also calls RefreshNumbers even
            // though it is a bool.
            DisableVanillaSkills = B(c, xp, "DisableVanillaSkills", false, "Turns off the game's own skill gains.");
            ServerSync = B(c, general, "ServerSync", true, "Takes the server's settings.");
            DiagEveryMinutes = B(c, debug, "DiagEveryMinutes", 0, "Minutes between diagnostics; 0 is off.");
            // These keys are short, but a setting is named by section and key together. "Points"
            // here is a different entry from anything in the Points section.
            NotifyLevel = B(c, notify, "Level", true, "Tells of a level gained.");
            NotifyPoints = B(c, notify, "Points", true, "Tells of points gained.");
            NotifyDeeds = B(c, notify, "Deeds", true, "Tells of deeds done.");
            NotifyCombat = B(c, notify, "Combat", true, "Tells of combat events.");
            NotifyCraft = B(c, notify, "Craft", true, "Tells of crafting events.");
            // The Enemies keys drop the Enemy prefix their fields carry, such as "AilmentHud" for
            // EnemyAilmentHud.
            EnemyAilmentHud = B(c, enemies, "AilmentHud", true, "Shows enemies' ailments.");
            EnemyStatusHud = B(c, enemies, "StatusHud", true, "Shows enemies' statuses.");
            AllyPlayerGreen = B(c, enemies, "AllyPlayerGreen", true, "Draws allied players green.");
            EnemyHealthNumbers = B(c, enemies, "HealthNumbers", true, "Shows enemies' health as numbers.");
            EnemyStatusScale = B(c, enemies, "StatusScale", 1f, "Size of enemies' statuses.");
            EnemyBarScale = B(c, enemies, "BarScale", 1f, "Size of enemies' bars.");
            EnemyNumberScale = B(c, enemies, "NumberScale", 1f, "Size of enemies' numbers.");
            // Subscribed after all the binds. The handler reacts only when the changed entry's
            // section equals xp. Editing LevelExponent from 1.5 to 2 thus rebuilds the table, and
            // level 4 then costs 100 × 4^2 = 1600. Editing PointsPerBoss or HudScale rebuilds
            // nothing.
            c.SettingChanged += (s, e) => { if (e.ChangedSetting.Definition.Section == xp) RefreshNumbers(); };
        }

        /// <summary>
        /// What level n costs, at entry n - 1: LevelBaseXp × n ^ LevelExponent, up to MaxLevel.
        /// Rebuilt by RefreshNumbers.
        /// </summary>
        static float[] LevelTable = { 0f };
    }
}
