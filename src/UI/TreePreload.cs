/*
 * Declares an empty public static class, TreePreload, with no members.
 */
namespace PassiveTree.UI
{
    public static class TreePreload
    {
    }
}
