/*
 * Holds the ring tree's layout constants and private record shapes for its content: keystones,
 * mechanics with smalls and named options, and per-ring plans of stat rows.
 */
namespace PassiveTree;

/// Layout constants and content records of the ring tree.
public static class RingTree
{
	public const float PortraitScale = 0.48307475f;
	public const float CoreRadius = 458.92102f;
	public const float FrameInner = 0.944f;
	public const float FrameOverlap = 10.627645f;
	public const float Pull = 250f;

	private class Key
	{
		public string Title, Extra, Icon, Cat;
		public string[] Tags;
		public Branch B;
		public (Stat, float)[] Mods;
	}

	private class Mechanic
	{
		public string Key, Title, Short, Cat, Icon;
		public string[] Tags;
		public Branch B, Far;
		public (Stat, float)[] Smalls;
		/// <summary>
		/// Each option pairs a name with its own stat rows.
		/// </summary>
		public (string, (Stat, float)[])[] Opts;
	}

	private class RingPlan
	{
		public Stat Weapon, WeaponSpeed;
		public (Stat, float)[] Outer, OuterIn, Use, Craft, CraftIn, Prof, X0, X1;
		public string WeaponName, UseName, CraftName, ProfName, OuterName, CraftInName;
	}
}
