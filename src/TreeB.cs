using System;

namespace PassiveTree;

public static class TreeB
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

	internal class Cl
	{
		public string Notable, Extra, Icon, Mastery;
		public (Stat, float)[] Mods;
		public Sm[] Smalls;
		public Cl X(string e) { Extra = e; return this; }
		public Cl I(string i) { Icon = i; return this; }
	}

	internal class Mastery
	{
		public string Name;

		public Opt[] Options;
		public string Icon;
		public Mastery I(string i) { Icon = i; return this; }
	}

	internal class Opt
	{
		public string Name, Extra;
		public (Stat, float)[] Mods;
		public Opt X(string e) { Extra = e; return this; }
	}

	internal class Sm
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
		public (Stat, float)[][] Travel;
		public string GateName;
		public Cl[] Clusters;
		public Cl[] Rim;
		public Key[] Keys;
	}

	public static void Build() { }
}
