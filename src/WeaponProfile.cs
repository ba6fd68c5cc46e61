/*
 * What a hit was struck with, as read for critical chances and a hit's subjects. A struct, so
 * default(WeaponProfile) is a profile of WeaponKind.None.
 */
namespace PassiveTree
{
    public struct WeaponProfile
    {
        public WeaponKind Kind;
    }
}
