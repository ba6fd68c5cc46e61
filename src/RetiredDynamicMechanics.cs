/*
 * Mechanics that used to be read from a stat set and no longer are: Read takes nothing.
 */
namespace PassiveTree;

/// Retired mechanics, kept so old callers still read a set.
public static class RetiredDynamicMechanics
{
	public static void Read(StatSet s) { }
}
