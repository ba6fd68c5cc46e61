/*
 * Catalog records of crafting progression: areas and quests.
 */
namespace PassiveTree
{
    public static class CraftProgressionModel
    {
        public sealed class Area
        {
            public string Id, Name;
            public int Stage;
        }

        public sealed class Quest
        {
            public string Id, Area, Name;
            public int Stage;
        }
    }
}
