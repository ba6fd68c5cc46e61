/*
 * A read view of the live tree for code that works on ids and edges: ById is the live node table,
 * Edges lists every authored link once per direction it is written in, and RootId and CraftRootId
 * name the two anchors allocations hang from.
 */
using System.Collections.Generic;

namespace PassiveTree;

/// One authored link between two nodes.
public readonly struct TreeEdge
{
	public readonly string From, To;

	public TreeEdge(string from, string to) { From = from; To = to; }
}

public static class TreeData
{
	public const string RootId = Tree.RootId;
	public const string CraftRootId = "craft_root";

	/// The live nodes by id.
	public static Dictionary<string, Node> ById => Tree.Nodes;

	/// Every node's links, as written on the node.
	public static IEnumerable<TreeEdge> Edges
	{
		get
		{
			foreach (var n in Tree.Nodes.Values)
				if (n.Links != null)
					foreach (var to in n.Links) yield return new TreeEdge(n.Id, to);
		}
	}
}
