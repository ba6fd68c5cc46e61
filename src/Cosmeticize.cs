/*
 * Look names the config section for look and feel settings, the same one as CreatureRarity.Look.
 */
namespace PassiveTree
{
    public static class Cosmeticize
    {
        public const string Look = CreatureRarity.Look;
    }
}
