/*
 * The clock sample shared by TreePause.Mine and TreePause.NetDelta: the world object the span
 * belongs to and the network time it started at.
 */
namespace PassiveTree;

public static partial class TreePause
{
	static World world;
	static double opened;
}
