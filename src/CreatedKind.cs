/*
 * Lists created kinds; None is 0 and the default.
 */
namespace PassiveTree
{
    public enum CreatedKind { None, Spore, IceCrystal, ArmourShard, Burrow }
}
