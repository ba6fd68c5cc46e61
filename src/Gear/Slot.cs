/*
 * Lists every place an item can go: worn slots first, then bag slots in numbered runs, then extra
 * slots appended at the end.
 */
namespace PassiveTree.Gear {
    // What an item goes into. Worn slots accept equipment; bag slots accept carried items.
    public enum Slot {
        Helmet,
        Chest,
        Legs,
        Cape,
        RightHand,
        // Off-hand weapon hand.
        LeftHand,

        Belt,
        Quiver,
        Trinket,
        Utility,

        /// <summary>
        /// Each numbered run is consecutive, so Food0 + i reaches the i-th food slot. There are
        /// three food, three arrow, eight tool, eight wallet, three potion and eight key slots.
        /// Food0 + 3 is Arrow0, not an error.
        /// </summary>
        Food0,
        Food1,
        Food2,
        Arrow0,
        Arrow1,
        Arrow2,

        Tool0,
        Tool1,
        Tool2,
        Tool3,
        Tool4,
        Tool5,
        Tool6,
        Tool7,

        Wallet0,
        Wallet1,
        Wallet2,
        Wallet3,
        Wallet4,
        Wallet5,
        Wallet6,
        Wallet7,

        Potion0,
        Potion1,
        Potion2,

        Key0,
        Key1,
        Key2,
        Key3,
        Key4,
        Key5,
        Key6,
        Key7,

        /// <summary>
        /// These come after Key7, so they sit outside every numbered run.
        /// </summary>
        UtilityWisp,
        UtilityWishbone,
        Trinket2,
        Trinket3,
        TrinketHand,
    }
}
