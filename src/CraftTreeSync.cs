/*
 * Declares a private two-member enum, with Tree as 0.
 */
namespace PassiveTree
{
    public static class CraftTreeSync
    {
        private enum Kind { Tree, Same }
    }
}
