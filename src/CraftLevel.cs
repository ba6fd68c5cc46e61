/*
 * Level scale of crafting work and the journey stage source.
 */
namespace PassiveTree
{
    public static class CraftLevel
    {
        /// <summary>Levels run from 0 to Max - 1; each level adds PerLevel hardness.</summary>
        public const int Max = 100;
        public const double PerLevel = 0.1;
    }

    public static class CraftStages
    {
        public const string GlobalKey = "*";

        /// <summary>The current journey stage.</summary>
        public static int Get()
        {
            return CraftProgress.Current.Boss.Stage;
        }
    }
}
