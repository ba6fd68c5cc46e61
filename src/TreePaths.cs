/*
 * Lists the six named paths, one per branch sector, and orders them as drawn. Clockwise sorts a
 * copy of the list by each sector center's angle measured from the top gate angle, wrapped into
 * the range 0 to 2π. Preview marks a path under study and is cleared by Reset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree;

/// A named path through the tree's sectors.
public static class TreePaths
{
	/// The six paths.
	public static readonly List<Def> All = new()
	{
		new Def { Key = "HUNTER", Name = TreeWords.Key("Died"), Attr = TreeWords.Key("Hunter"), Sector = Branch.Hunter },
		new Def { Key = "WOODCUTTER", Name = TreeWords.Key("Two"), Attr = TreeWords.Key("Woodcutter"), Sector = Branch.Woodcutter },
		new Def { Key = "MINER", Name = TreeWords.Key("Three"), Attr = TreeWords.Key("Miner"), Sector = Branch.Miner },
		new Def { Key = "FISHER", Name = TreeWords.Key("Four"), Attr = TreeWords.Key("Fisher"), Sector = Branch.Fisher },
		new Def { Key = "TAMER", Name = TreeWords.Key("Five"), Attr = TreeWords.Key("Tamer"), Sector = Branch.Tamer },
		new Def { Key = "NULLHUB", Name = TreeWords.Key("Six"), Attr = TreeWords.Key("NullHub"), Sector = Branch.NullHub },
	};

	/// Path under study: drawn like a chosen one, grants nothing.
	public static Def Preview;

	public static bool Swearing;

	/// The compass order as drawn: clockwise from straight up.
	public static List<Def> Clockwise()
	{
		int li = Sector.BranchIndex(Branch.Hunter);
		float aTop = TreePaint.GateAngleOf(1 - li);
		// Sorting a copy leaves All in its declared order.
		var list = new List<Def>(All);
		// Comparing y's angle against x's sorts in descending angle; atan2 angles grow
		// counter-clockwise, so descending order runs clockwise from the top.
		list.Sort((x, y) => Mathf.Repeat(Mathf.Atan2(Sector.CenterOf(y.Sector).y, Sector.CenterOf(y.Sector).x) - aTop, 2 * Mathf.PI)
			.CompareTo(Mathf.Repeat(Mathf.Atan2(Sector.CenterOf(x.Sector).y, Sector.CenterOf(x.Sector).x) - aTop, 2 * Mathf.PI)));
		return list;
	}

	public static void Reset() => Preview = null;

	// ---- the chosen path ----------------------------------------------------

	public static Def Chosen => null;

	public sealed class Def
	{
		public string Key, Name, Attr;
		public Branch Sector;
	}
}
