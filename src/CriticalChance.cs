/*
 * The weapon kind and projectile value noted for a critical hit budget, kept as long as the budget
 * lives.
 */
using System.Runtime.CompilerServices;

namespace PassiveTree
{
    public static class CriticalChance
    {
        private sealed class Profile { public WeaponKind Kind; public int Projectile; }

        private static readonly ConditionalWeakTable<object, Profile> profiles = new ConditionalWeakTable<object, Profile>();

        public static void StoreProfile<T>(T budget, WeaponKind kind, int projectile) where T : class
        {
            var p = profiles.GetOrCreateValue(budget);
            p.Kind = kind;
            p.Projectile = projectile;
        }
    }
}
