/*
 * Node positions per layout side. The local side follows the built layout and the committed side
 * the forced one; Compile snapshots the live positions, New starts an empty target for a side,
 * and Transfer copies a snapshot into a target and, when asked, moves the live nodes onto it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree;

public enum LayoutSide { Local, Committed }

public static class DynamicLayout
{
	public static TreeLayout Local => Tree.Built;
	public static TreeLayout Committed => Tree.Force ?? Tree.Built;

	public static readonly Dictionary<LayoutSide, Dictionary<string, Vector2>> Targets = new();

	public static Dictionary<string, Vector2> New(LayoutSide side) => Targets[side] = new Dictionary<string, Vector2>();
}

public static class BuildAutoShape
{
	/// The live node positions under a layout; with links, linked ids are listed too.
	public static Dictionary<string, Vector2> Compile(TreeLayout layout, bool withLinks)
	{
		var shape = new Dictionary<string, Vector2>();
		foreach (var n in Tree.Nodes.Values)
		{
			shape[n.Id] = n.Pos;
			if (withLinks && n.Links != null)
				foreach (var l in n.Links)
					if (Tree.Nodes.TryGetValue(l, out var m)) shape[l] = m.Pos;
		}
		return shape;
	}

	public static void Transfer(Dictionary<string, Vector2> shape, Dictionary<string, Vector2> targets, bool apply)
	{
		if (shape == null) return;
		foreach (var kv in shape)
		{
			targets[kv.Key] = kv.Value;
			if (apply && Tree.Nodes.TryGetValue(kv.Key, out var n)) n.Pos = kv.Value;
		}
	}
}
