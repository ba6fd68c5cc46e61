/*
 * Declares a private three-member enum with Resource as 0.
 */
namespace PassiveTree
{
    public static class EquipmentBonuses
    {
        private enum Pool { Resource, Defensive, Offensive }
    }
}
