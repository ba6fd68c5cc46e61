/*
 * Shared vocabulary for the passive tree and its bonuses. Trigger names events that can fire,
 * Subject names what a bonus can apply to, and SubjectGroup names families of subjects. Smaller
 * enums cover thrown phases and triggers, tree layout, weapon groups and weapon kinds. ThornFx
 * adds two fixed numbers and one shared counter.
 */
namespace PassiveTree {
    /// <summary>
    /// Members without a value count up from the one before. None to PrimaryAttackHit are 0 to 30,
    /// TrinketActivation to ReloadStart are 31 to 33, the Was group runs 40 to 49, and Died and
    /// WasMortal are 50 and 51. Numbers 34 to 39 are unused, and source order is not numeric order.
    /// </summary>
    public enum Trigger {
        None,
        Hit,
        Crit,
        Stagger,
        Kill,
        Block,
        Parry,
        Dodge,
        Ignite,
        Poison,
        Freeze,
        Shock,
        Bleed,
        Gather,
        Chop,
        Mine,
        Catch,
        Harvest,
        Smelt,
        Brew,
        Craft,
        Build,
        Jump,
        Glancing,
        Sprint,
        ConsecutiveHits,
        Evade,
        Cast,
        Knockback,
        MeadConsumed,
        PrimaryAttackHit,
        /// <summary>
        /// Died and WasMortal take 50 and 51, above the Was group, even though they are listed
        /// before it.
        /// </summary>
        Died = 50,
        WasMortal,
        /// <summary>
        /// Setting 31 here resumes numbering right after PrimaryAttackHit, so a member appended
        /// after PrimaryAttackHit would also get 31.
        /// </summary>
        TrinketActivation = 31,
        Landed,
        ReloadStart,
        // The enemy hit the player.
        WasHit = 40,
        WasCrit,
        WasStaggered,
        WasBlocked,

        WasParried,
        WasIgnited,
        WasPoisoned,
        WasFrozen,
        WasShocked,
        /// <summary>
        /// A member added after WasBleeding would get 50, the same number as Died. C# allows
        /// duplicate enum values, so that clash would compile without warning.
        /// </summary>
        WasBleeding,
    }

    /// <summary>
    /// No member has an explicit value, so each number is its position counted from None at 0.
    /// Inserting or reordering a member renumbers every member after it. Blank lines group names
    /// for reading only.
    /// </summary>
    public enum Subject {
        None,

        Run,
        Jump,
        Swim,
        Sneak,
        Block,
        Dodge,
        Glide,

        Fish,
        Draw,
        Cast,

        Attack,
        AltAttack,
        Chop,
        Mine,
        Till,
        Build,
        Tool,

        OneHanded,
        TwoHanded,
        Paired,
        Shooting,
        Magical,
        Throwing,

        Swords,
        Knives,
        Clubs,
        Polearms,
        Spears,
        Axes,
        Bows,
        Crossbows,
        Staves,
        ElementalMagic,
        BloodMagic,
        Scepters,
        Traps,
        Fists,
        Pickaxes,
        Bombs,
        Torch,

        Melee,
        Ranged,
        Spell,
        Projectile,

        Physical,
        Fire,
        Frost,
        Lightning,
        Poison,
        Spirit,
        Elemental,
        Bleeding,
        Burning,
        Poisoning,

        VsBoss,
        VsUndead,
        VsAnimals,
        VsDvergr,
        VsSea,
        VsStaggered,
        VsLowLife,
        VsSneak,
        VsWet,
        VsFrozen,
        VsPoisoned,
        VsBurning,
        VsForest,
        VsMountain,
        VsPlains,
        VsMistlands,
        VsTree,
        VsOre,
        VsResource,
        VsBeech,
        VsFir,
        VsPine,
        VsBirch,
        VsOak,
        VsMoving,

        Honey,
        FishCatch,
        Hide,
        Crop,
        Forage,
        Pickup,
        Seed,
        Bar,
        Oil,
        Meal,
        Bee,
        Log,
        Ore,
        Loot,
        BombMade,

        Chill,
        Shock,
        Corrosion,
        Impale,
        Staggering,
        Thorns,

        AtFire,
        AtBed,
        AtStation,
        AtBuilding,
        AtChest,
        AtHive,
        AtTree,
        AtOre,
        AtDoor,

        Arrow,
        Bolt,
        BombShot,

        Periodic,
        Area,

        OfHealth,
        OfStamina,
        OfEitr,
        OfShield,

        Slashing,
        Piercing,
        Blunt,

        VsFullLife,
        VsNear,
        VsFar,
        OfFortification,
        VsBleeding,

        Bait,

        Brew,
        Mead,
        FedCompanion,
        NearKeeper,
        ChargedAttack,
        /// <summary>
        /// These five members share one line but number in order, as if listed separately.
        /// </summary>
        VsMagic, VsRare, VsUnique, SmithEquipment, TannerEquipment,

        Item,

        Reap,
        Stone,
        Coal,
        Game,

        Ammo,
        Thread,
        Fletch,
        Shipbuild,
        Cook,
        Spin,
        Smelt,

        Tame,
        Feed,

        MapReveal,
        Repair,
        MassGather,

        Monolith,
        InDungeon,
        NearShip,

        Strike,
        TowerShield,
        Slam,
        Aftershock,
        Buckler,

        Healing,
        Aura,
        VsArmourBroken,
        Companion,
        Spore,
        IceCrystal,
        Minion,

        EquipBody,
        EquipHelmet,
        EquipLegs,
        EquipShield,
        EquipArmourItems,
        EquipUtility,
        EquipQuiver,
        EquipUpperArmour,

        EquipmentOffensiveAffixes,
        EquipmentDefensiveAffixes,
        EquipmentResourceAffixes,
        FromItemArmour,
        FromItemRuneShield,
        ToItemArmour,
        ToItemRuneShield,
        AttackSpeedBonuses,
        ParryResponse,
        PrimaryAttack,

        LinkedAlly,

        Pet,
        DamageBonuses,
        HealthBonuses,
        VsRareOrUnique,
        Channeling,
        Trinket,
        Self,
        TwoHandedMelee,
        ThreeFacesOfDelusion,
        Repeated,
        PathLinkWarden,
        PathGiantSlayer,
        PathSeidman,
        PathDreng,
        PathVeidiman,
        PathArtisan,
        PathNaverd,
        PathSurtVidir,
        PathRunereader,
        PathGraveRobber,
        PathTreasureHunter,
        PathGhostCaller,
        PathPathfinder,

        PhantomStrike,
        ChainLightning,
        Immobilize,
        VsImmobilized,
        VsElementalAilment,
        FromEquipped,

        ItemHelmet,
        ItemBody,
        ItemLegs,
        ItemCape,
        ItemShield,
        ItemAccessory,
        ItemQuiver,
        ItemArmour,
        Ailment,
        PassiveEffect,
        ForsakenPower,
        Azurite,
        AzuriteDust,
        Rune,
        Socket,
        RuneCraft,

        FoodEffect,

        ConsumedMead,

        Potion,

        AppliedOil,
        RestedBonus,

        FallingTree,
        Metal,
        Leather,
        Wood,
        MagicMaterial,
    }

    /// <summary>
    /// Numbered from Action at 0 in listing order; nothing in this enum ties a group to particular
    /// Subject members.
    /// </summary>
    public enum SubjectGroup {
        Action,
        Grip,
        Weapon,
        Projectile,
        DamageType,
        Ailment,
        Target,
        Loot,
        Place,
        Resource,
        Equipment,
        Creature,
        Entity,
        Receiver,
        EquipmentSlot,
        AffixPool,
        ConversionFrom,
        ConversionTo,
        Jewel,
        Generation,
        Initiation,
        Stagger,
        // What the local player is currently wearing.
        Equipped,
        ItemType,
        // Active cooldown subjects.
        Cooldown,
    }

    /// <summary>
    /// Gap and Riposte are const, so their values are copied into each caller when it is compiled.
    /// Sent is a mutable static, one count shared by all code in the process and zero until
    /// something changes it.
    /// </summary>
    public static class ThornFx {
        public const float Gap = 0.15f;
        public const float Riposte = 1.4f;
        public static int Sent;
    }

    /// <summary>
    /// Outbound is 0, so it is the value of any unset field of this type.
    /// </summary>
    public enum ThrownPhase {
        Outbound,
        WaitingForHit,
        Returning,
        Settled,
    }

    /// <summary>
    /// Impact is 0 and so the default.
    /// </summary>
    public enum ThrownTrigger {
        Impact,
        Range,
        Kill,
    }

    /// <summary>
    /// Classic is 0 and so the default layout value.
    /// </summary>
    public enum TreeLayout {
        Classic,
        Reforged,
    }

    /// <summary>
    /// Each member is a distinct power of two, so groups combine with bitwise or. For example,
    /// OneHanded | Shooting is 1 + 8 = 9, and (value &amp; Shooting) != 0 finds Shooting inside it.
    /// None is 0, the empty set, and HasFlag(None) is true for every value. A new member needs the
    /// next free bit, 64.
    /// </summary>
    [System.Flags]
    public enum WeaponGroup {
        None = 0,
        OneHanded = 1,
        TwoHanded = 2,
        Paired = 4,
        Shooting = 8,
        Magical = 16,
        Throwing = 32,
    }

    // Named weapon kinds.
    public enum WeaponKind {
        /// <summary>
        /// Numbered 0 to 17 in order, independently of Subject and WeaponGroup. WeaponKind.Swords
        /// is 1, which in WeaponGroup is OneHanded, so casting between these enums carries no
        /// meaning. Unlike the weapon names in Subject, it has Unarmed and BareHands but no Staves
        /// or Fists.
        /// </summary>
        None,
        Swords,
        Knives,
        Clubs,
        Polearms,
        Spears,
        Axes,
        Unarmed,
        Bows,
        Crossbows,
        ElementalMagic,
        BloodMagic,
        Pickaxes,
        BareHands,
        Bombs,
        Scepters,
        Traps,
        Torch,
    }
}
