/*
 * Holds the generation tag for the tree that characters are built under.
 */
namespace PassiveTree;

/// Generation tag of the tree a character was built under.
internal static class TreeGeneration
{
	public const string Current = "newtry-1";
}
