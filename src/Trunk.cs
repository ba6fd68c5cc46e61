/*
 * The tree's trunk: finds the portal nodes, lays the root the rest of the tree hangs from, decides
 * which nodes a progress can see, and words a mod for the node cards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PassiveTree;

public static class Trunk
{
	public enum VisibleRuns
	{
		Portal,
		Jewel
	}

	/// Whether portal nodes are shown in general, rather than only the active one.
	public static bool SeesPortals;

	/// The tree is in place once its root is.
	public static bool Installed => Tree.Nodes.ContainsKey(Tree.RootId);

	public static void FillPortals(Dictionary<string, Node> nodes, List<string> portals)
	{
		portals.Clear();
		portals.AddRange(nodes.Values.Where(n => n.Size == NodeSize.Portal).Select(n => n.Id).OrderBy(id => id, System.StringComparer.Ordinal));
	}

	/// Lays the root that every path starts from.
	public static void FillLabyrinth(Dictionary<string, Node> nodes)
	{
		if (!nodes.ContainsKey(Tree.RootId))
			nodes[Tree.RootId] = new Node { Id = Tree.RootId, Size = NodeSize.Root, Branch = Branch.Core, Links = new List<string>() };
	}

	/// A node is seen when it is taken, or linked to the root or to a taken node.
	public static bool CanSee(VisibleRuns run, string id, Progress pr)
	{
		if (pr == null || pr.Nodes.Contains(id)) return true;
		return Tree.Nodes.TryGetValue(id, out var n) && n.Links != null
			&& n.Links.Any(l => l == Tree.RootId || pr.Nodes.Contains(l));
	}

	/// "+20% MoveSpeed", "+3 Heal", "exit_magic_10m 10", with the condition and targets after it.
	public static string Describe(Mod m, string targets = null)
	{
		string value = m.Value.ToString("0.##", CultureInfo.InvariantCulture);
		string text = m.Key != null ? m.Key + " " + value
			: (m.Value >= 0 ? "+" : "") + value + (m.Form == Form.Inc ? "% " : " ") + StatText.Names[m.Stat];
		if (m.When != Condition.None) text += " while " + m.When;
		return targets == null ? text : text + " (" + targets + ")";
	}

	public static class Timing
	{
		public static string Describe((Trigger After, float Window)? timing)
			=> timing == null ? "" : "for " + timing.Value.Window.ToString("0.#", CultureInfo.InvariantCulture) + "s after " + timing.Value.After;
	}
}
