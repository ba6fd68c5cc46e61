/*
 * Lists four combat categories; None is 0 and the default.
 */
namespace PassiveTree
{
    public enum CombatCategory { None, Spell, Melee, Ranged }
}
