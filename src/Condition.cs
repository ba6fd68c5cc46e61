/*
 * Lists 57 conditions with no explicit values, so None is 0 and the default, Airborne is 1 and
 * NearFullAdrenaline is 56.
 */
namespace PassiveTree
{
    /// <summary>
    /// Adding a member anywhere but the end renumbers every member after it, so an int already
    /// holding a condition would then name a different one.
    /// </summary>
    public enum Condition
    {
        None,
        Airborne,
        InWater,
        Standing,
        Comfort,
        Fed,
        Night,
        Rested,
        FullHealth,
        Running,
        CritRecent,
        HurtRecent,
        KilledRecent,
        BlockedRecent,
        OnTrail,
        Gathered,
        OnShip,
        LowHealth,
        LowStamina,
        LowEitr,
        LowShield,
        FullStamina,
        FullEitr,
        FullShield,
        Blocking,
        Parrying,
        ChoppedRecent,
        MinedRecent,
        OnRoad,
        OutOfCombat,
        Crafting,
        Building,
        HitRecent,
        ShieldUp,
        Attacking,
        Casting,
        Sitting,
        Sprinting,
        Sneaking,
        Day,
        Raining,
        ClearSky,
        Windy,
        Near,
        Wet,
        ParriedRecent,
        TorchLit,
        Moving,
        Sheltered,
        ComboFinisher,
        EmptyShield,
        NextHitAfterParry,
        NextHitOnBrokenTarget,
        OffHandFree,
        Encumbered,
        MeadEffectActive,
        NearFullAdrenaline,
    }
}
