/*
 * Base critical hit chances: 0.05 for spells and for every weapon profile and kind.
 */
namespace PassiveTree
{
    public static class CritBase
    {
        public const float Spell = 0.05f;

        public static float Of(WeaponProfile p) { return 0.05f; }
        public static float Of(WeaponKind kind) { return 0.05f; }
    }
}
