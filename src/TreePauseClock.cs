/*
 * The clock samples of TreePause.Measure and of TreePause.NetDelta: the world object each span
 * belongs to and the network time it started at.
 */
namespace PassiveTree;

public static partial class TreePause
{
	static World world;
	static double opened;
	static World netWorld;
	static double netOpened;
}
