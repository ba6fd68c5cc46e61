/*
 * Seven ailment identifiers, and a three-way thermal mode whose None, as value zero, is its
 * default.
 */
namespace PathOfSelnotix.AilmentHud {
    public enum AilmentId {
        Fire,
        Poison,
        Frost,
        Shock,
        Bleed,
        Impale,
        Corrosion,
    }

    public enum ThermalMode {
        None,
        Fire,
        Frost,
    }
}
