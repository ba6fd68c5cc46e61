using System;

namespace PassiveTree;

public static class BranchTree
{
	internal class Key
	{
		public string Name, Extra, Icon;
		/// <summary>
		/// Each pair is a stat and its value.
		/// </summary>
		public (Stat, float)[] Mods;
		public Key I(string i) { Icon = i; return this; }
	}

	internal class Cluster
	{
		public string Notable, Extra, Icon, Mastery;
		public (Stat, float)[] Mods;
		public Small[] Smalls;
		public Cluster X(string e) { Extra = e; return this; }
		public Cluster I(string i) { Icon = i; return this; }
	}

	internal class Mastery
	{
		public string Name;

		public Option[] Options;
		public string Icon;
		public Mastery I(string i) { Icon = i; return this; }
	}

	internal class Option
	{
		public string Name, Extra;
		public (Stat, float)[] Mods;
		public Option X(string e) { Extra = e; return this; }
	}

	internal class Small
	{
		public string Name;
		public (Stat, float)[] Mods;
		public int Count;
	}

	internal class Region
	{
		public Branch B;
		public float Span;
		public int Lanes;
		/// <summary>
		/// Jagged array: each inner array is its own list of stat and value pairs.
		/// </summary>
		public (Stat, float)[][] Travel;
		public string GateName;
		public Cluster[] Clusters;
		public Cluster[] Rim;
		public Key[] Keys;
	}

	public static void Build() { }
}
