/*
 * Declares a private record tying an item to health, stamina and eitr values and two float
 * timings.
 */
namespace PassiveTree
{
    public static class CraftSnack
    {
        private class Snack
        {
            public ItemDrop.ItemData Item;
            public float Health;
            public float Stamina;
            public float Eitr;
            public float Until;
            public float Length;
        }
    }
}
