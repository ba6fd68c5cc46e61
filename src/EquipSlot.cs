/*
 * Count is 8, one past Quiver at 7, so it equals the number of members before it.
 */
namespace PassiveTree
{
    public enum EquipSlot { None, Helmet, Body, Legs, Shoulder, Shield, Utility, Quiver, Count }
}
