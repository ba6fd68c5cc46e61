/*
 * Declares an internal record of strings for an item, its bar and station, plus an integer tier.
 */
namespace PassiveTree
{
    public static class CraftItems
    {
        internal sealed class Whet
        {
            public string Id;
            public string Name;
            public string Bar;
            public string Station;
            public int Tier;
        }
    }
}
