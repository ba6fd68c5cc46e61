/*
 * The small parts Tree.Reset and Tree.Build lean on: the portal site, the rings' paths and radii,
 * the tags and keys of the two gates, the layout of nodes that have no place yet, and where each
 * path's sector lies around the root.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree;

/// The portal option's site: the first portal node of the tree, by id.
public sealed class PortalOption
{
	public static string NotableId;

	public void ResolveSite() => NotableId = Tree.Nodes.Values.Where(n => n.Size == NodeSize.Portal)
		.Select(n => n.Id).OrderBy(id => id, System.StringComparer.Ordinal).FirstOrDefault();
}

/// Which ring each node sits on: its number of links from the root.
public static class RingPaths
{
	public static readonly Dictionary<string, int> Ring = new();

	public static void Reset() => Ring.Clear();

	public static void Build(Dictionary<string, Node> nodes, string rootId)
	{
		Ring.Clear();
		if (!nodes.ContainsKey(rootId)) return;
		// Links count both ways, whichever end wrote them.
		var next = nodes.Keys.ToDictionary(id => id, id => new List<string>());
		foreach (var (id, n) in nodes)
			foreach (var l in n.Links ?? Enumerable.Empty<string>())
				if (next.ContainsKey(l)) { next[id].Add(l); next[l].Add(id); }
		var queue = new Queue<string>();
		Ring[rootId] = 0;
		queue.Enqueue(rootId);
		while (queue.Count > 0)
		{
			string id = queue.Dequeue();
			foreach (var l in next[id])
				if (Ring.TryAdd(l, Ring[id] + 1)) queue.Enqueue(l);
		}
	}
}

/// The drawn background, made again on the next draw after a reset.
public static class TreeBackground
{
	public static Texture2D Made;

	public static void Reset() => Made = null;
}

/// Nodes dimmed while an evade is shown.
public static class EvadeDim
{
	public static readonly HashSet<string> Dimmed = new();

	public static void Reset() => Dimmed.Clear();
}

/// Fits the rings to the tree's power: each ring's radius scales with it.
public static class PortalRail
{
	/// The radii as first seen, so a refit never compounds an earlier one.
	static float[] authored;

	public static void Reapply(float power)
	{
		authored ??= Tree.RingRadii;
		if (authored != null) Tree.RingRadii = authored.Select(r => r * power).ToArray();
	}
}

/// Tags the two gates carry.
public static class WellKnown
{
	public const string EntryArrow = "entry_arrow", ExitArrow = "exit_arrow";
}

/// Tag keys of reserves a mod can grant.
public static class Reserve
{
	public const string ExitMagicFor10m = "exit_magic_10m";
}

/// Places the nodes that have no position yet evenly on the first ring around the root.
public static class Geometry
{
	public static void Refill(string rootId)
	{
		if (!Tree.Nodes.TryGetValue(rootId, out var root)) return;
		var loose = Tree.Nodes.Values.Where(n => n != root && n.Pos == default).OrderBy(n => n.Id, System.StringComparer.Ordinal).ToList();
		float radius = Tree.RingRadii != null && Tree.RingRadii.Length > 1 ? Tree.RingRadii[1] : Tree.CaptionRadius;
		for (int i = 0; i < loose.Count; i++)
		{
			float a = Mathf.PI / 2f - i * 2f * Mathf.PI / loose.Count;
			loose[i].Pos = root.Pos + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * radius;
		}
	}
}

/// The path sectors around the root: Neutral's gate is straight up, then Hunter to NullHub
/// clockwise.
public static class Sector
{
	public static int BranchIndex(Branch b) => (int)b - (int)Branch.Neutral;

	public static Vector2 CenterOf(Branch b)
	{
		float a = TreePaint.GateAngleOf(BranchIndex(b));
		return new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * Tree.CaptionRadius;
	}
}

public static class TreePaint
{
	/// The angle of the i-th of six gates, clockwise from straight up; the sixth wraps to the top.
	public static float GateAngleOf(int i) => Mathf.PI / 2f - i * 2f * Mathf.PI / 6f;
}
