/*
 * Derives circular jewel areas from the tree's nodes, and decides which nodes an area applies to
 * and which nodes are visible. All scans every node and adds one area per usable Chip or Strong
 * option on a node with two or more options, plus one area per node listed in Jewels.ByGate. An
 * option's area carries a source string of node id, "@" and option name, which Affects and Members
 * split back apart to match the area to its node and option. Results are cached only for calls
 * made with shown set, and Invalidate drops that cache after the tree changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree;

/// Geometric areas a node may carry without owning a socket.
public static class TreeAreas
{
	public enum Kind
	{
		Portal,
		Jewel
	}

	public sealed class Area
	{
		public Kind Kind;
		public string Source;
		public Vector2 Center;
		public float Radius;

		public Jewels.Kind Jewel = Jewels.Kind.Jewels;
		public Jewels.Gem Gem;
		public bool FreeAllocate;
		public float Inner;
		public bool Strict;
		public Progress Pr;
		public Jewels.Zone AsZone => new() { Center = Center, Radius = Radius };

		/// <summary>
		/// Compares squared distances, so a point exactly on the rim counts as inside.
		/// </summary>
		public bool Contains(Vector2 p)
		{
			var d = p - Center;
			return d.x * d.x + d.y * d.y <= Radius * Radius;
		}
	}

	static bool fresh;
	static List<Area> cachedAreas;

	/// Call after gates or the graph changes.
	public static void Invalidate() => fresh = false;

	public static List<Area> All(Progress pr, bool shown = false)
	{
		// Only calls with shown read or fill the cache; a call without shown rebuilds the list and
		// leaves the cache untouched.
		if (fresh && shown) return cachedAreas;
		var list = new List<Area>();
		foreach (var n in Tree.Nodes.Values)
		{
			if (n.Options != null)
				foreach (var o in n.Options)
				{
					if (o.Broken || o.Craft) continue;
					// A single option is not a choice, so option-based jewel areas come only from
					// nodes with at least two options.
					if (o.Id != null && n.Options.Count > 1
						&& (o.Id == Jewels.Chip || o.Id == Jewels.Strong))
						list.Add(new Area
						{
							Kind = Kind.Jewel,
							Center = n.Pos,
							Radius = Jewels.ZoneRadius,
							Jewel = Jewels.Of(o.Id).Kind,
							Gem = Jewels.Of(o.Id),
							Source = n.Id + "@" + (o.Name ?? "")
						});
				}
			// Areas that come from ByGate carry the jewel kind but no Gem, and their source is the
			// bare node id with no "@".
			if (n.Id != null && Jewels.ByGate.TryGetValue(n.Id, out var kind))
				list.Add(new Area
				{
					Kind = Kind.Jewel,
					Center = n.Pos,
					Radius = Jewels.ZoneRadius,
					Jewel = kind,
					Source = n.Id
				});
		}
		if (shown) { fresh = true; cachedAreas = list; }
		return list;
	}

	/// The jewel areas only.
	public static List<Area> JewelAreas(Progress pr, bool shown = false)
		=> All(pr, shown).Where(a => a.Kind == Kind.Jewel).ToList();

	/// Whether the node is visible on the tree.
	public static bool Visible(Node n) => Visible(n, Progress.Current);

	public static bool Visible(Node n, Progress pr)
	{
		// A portal node is visible if the portal run allows it; when portals are not shown in
		// general, it is visible only as the progress's active portal. Anything else falls through
		// to the diamond check.
		if (n == null || n.Empty) return false;
		if (Tree.IsPortal(n.Id))
		{
			if (Trunk.SeesPortals)
			{
				if (Trunk.CanSee(Trunk.VisibleRuns.Portal, n.Id, pr)) return true;
			}
			else if (pr?.ActivePortal == n.Id) return true;
		}
		return n.IsDiamond && Trunk.CanSee(Trunk.VisibleRuns.Jewel, n.Id, pr);
	}

	/// Whether an area's effect applies to the node it comes from.
	public static bool Affects(Area a, Node n)
	{
		if (n == null || n.Options == null || n.Options.Count <= 1
			|| a.Source == null || n.Id == null) return false;
		// LastIndexOf splits at the final "@", so "n12@Chip" gives node "n12" and option "Chip".
		// split < 1 rejects a source with no "@" or an empty node part.
		var split = a.Source.LastIndexOf('@');
		if (split < 1 || !string.Equals(a.Source.Substring(0, split), n.Id,
			StringComparison.Ordinal)) return false;
		string holderLabel = a.Source.Substring(split + 1);
		if (!n.Options.Any(option => string.Equals(option.Name, holderLabel,
			StringComparison.Ordinal))) return false;
		var option = n.Options.FirstOrDefault(o => !o.Broken && !o.Craft && o.Id != null
			&& string.Equals(o.Name, holderLabel, StringComparison.Ordinal)
			&& a.Kind == Kind.Jewel && Jewels.Of(o.Id).Kind == a.Jewel);
		if (option == null) return false;
		// Non-Strong options apply at once; a Strong option applies only for a blue area on a
		// mastery or a red area on a diamond node.
		if (option.Id != Jewels.Strong) return true;
		return (a.Jewel == Jewels.Kind.Blue && n.IsMastery)
			|| (a.Jewel == Jewels.Kind.Red && n.IsDiamond);
	}

	/// Nodes an area applies to.
	public static List<Node> Members(Area a)
	{
		var list = new List<Node>();
		if (a.Kind != Kind.Jewel) return list;
		foreach (var n in Tree.Nodes.Values)
		{
			if (n == null || n.Empty || n.Options == null || n.Options.Count <= 1
				|| a.Source == null || n.Id == null) continue;
			var split = a.Source.LastIndexOf('@');
			if (split < 1 || !string.Equals(a.Source.Substring(0, split), n.Id,
				StringComparison.Ordinal)) continue;
			string holderLabel = a.Source.Substring(split + 1);
			if (!n.Options.Any(option => string.Equals(option.Name, holderLabel,
				StringComparison.Ordinal))) continue;
			if (!Affects(a, n))
				continue;
			list.Add(n);
		}
		// Sorting by ordinal id gives a stable order regardless of dictionary order.
		list.Sort((x, y) => string.Compare(x.Id, y.Id, StringComparison.Ordinal));
		return list;
	}

	/// The nodes the progress has spent points on.
	public static HashSet<string> FreeIds(Progress pr, ICollection<string> without = null)
		=> new(pr?.Expanded() ?? Array.Empty<string>(), StringComparer.Ordinal);

	/// Free allocation is gone.
	public static bool FreeAllocatable(Progress pr, Node n) => true;
}
