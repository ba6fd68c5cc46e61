/*
 * The casualty rows of the trade mechanics: Initialize takes a stat set and Apply ticks them on a
 * player. No row exists yet, so both do nothing.
 */
namespace PassiveTree;

/// Casualty rows fed by the trade mechanic levels.
public static class TreeCasualties
{
	public static void Initialize(StatSet s) { }

	public static void Apply(Player p) { }
}
