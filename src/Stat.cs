/*
 * Names every stat the tree, gear, food and trinkets can change. None is 0 and means no stat; the
 * others count up from it in listing order, and those numbers are the stat keys of a values
 * overlay, so a new member goes at the end.
 */
namespace PassiveTree
{
    public enum Stat
    {
        None,

        Health,
        HealthPercent,
        Stamina,
        StaminaPercent,
        Eitr,
        EitrPercent,

        MoveSpeed,
        BlockAbsorb,
        FoodEffectiveness,
        TrinketEffectiveness,
        ReqModifier,

        // Trinket activations.
        ActivateHereForDuration,
        CastPortal,
        CastPortalForDuration,
        CastFireHarvest,
        Summon,
        SummonForDuration,
        QuenchedHarvest,
        Phylactery,
        PhylacteryForDuration,
        Heal,
        RechargeHarvest,
        HarvestScaling,
        StaminaRecovery,
        EitrRecovery,
        RestoreLostEitr,
        HealingBeyondFullHealth,
        HealingLight,
        HealingDominant,
    }
}
