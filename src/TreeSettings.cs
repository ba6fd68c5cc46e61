/*
 * Hands out ConfigurationManager orders for the tree's settings, counting down so settings are
 * listed in the order they are bound.
 */
namespace PassiveTree;

public static class TreeSettings
{
	static int order;

	/// 0 for the first setting bound, then -1, -2 and so on.
	public static int Next() => order--;
}
