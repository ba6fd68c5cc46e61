/*
 * Holds the live tree graph as a shared static store: nodes by id, ring radii, captions, dividers,
 * hidden and curved links, and the portal list. A link key joins the two ids in ordinal order with
 * "~", so both directions of a link share one entry. Reset clears all of this and sets RingRadii
 * to null, which makes HasBase false. Build then fills the labyrinth and ring paths, adds the
 * entry and exit gate nodes linked to the root, and refills the geometry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree;

public static class Tree
{
	public const string RootId = "root";

	public static readonly Dictionary<string, Node> Nodes = new();
	public static float[] RingRadii = { 0, 3511.544f, 3781.348f, 5079.627f, 7695.38f, 8271.567f, 8716.719f };
	public static List<(Branch, float)> Captions = new();
	public static List<float> Dividers = new();
	public static readonly HashSet<string> HiddenLinks = new();
	public static readonly Dictionary<string, Vector2> LinkCurve = new();
	public static void Curve(string a, string b, Vector2 controlOffset) => LinkCurve[LinkKey(a, b)] = controlOffset;
	/// <summary>
	/// Ids "b" and "a" both give the key "a~b".
	/// </summary>
	public static string LinkKey(string a, string b) => string.CompareOrdinal(a, b) < 0 ? a + "~" + b : b + "~" + a;
	public static Vector2 CurveOf(string a, string b) => LinkCurve.TryGetValue(LinkKey(a, b), out var c) ? c : default;

	public static void Hide(string a, string b)
	{
		if (!Nodes.ContainsKey(a) || !Nodes.ContainsKey(b)) return;
		HiddenLinks.Add(LinkKey(a, b));
		// If a lists b, b's link to a is removed; if b lists a, a's link to b is removed. Both are
		// read before either removal, so two nodes that list each other lose both links. The key
		// stays recorded as hidden.
		bool ab = Nodes[a].Links.Contains(b), ba = Nodes[b].Links.Contains(a);
		if (ab) Nodes[b].Links.Remove(a);
		if (ba) Nodes[a].Links.Remove(b);
	}

	/// Remove one authored adjacency before building the live graph.
	public static bool Disconnect(string a, string b)
	{
		if (!Nodes.ContainsKey(a) || !Nodes.ContainsKey(b)) return false;
		// Both removals run because each is its own assignment; when either link existed, its
		// hidden key is dropped too.
		bool ab = Nodes[a].Links.Remove(b), ba = Nodes[b].Links.Remove(a);
		if (ab || ba) HiddenLinks.Remove(LinkKey(a, b));
		return ab || ba;
	}

	public static bool RemoveNode(string id)
	{
		// Drops the node, every link to it, every option whose id is this node's id, and every
		// hidden key naming it; if the node was the portal option's notable, the portal site is
		// resolved again.
		if (!Nodes.Remove(id)) return false;
		foreach (var host in Nodes.Values)
		{
			host.Links.Remove(id);
			host.Options?.RemoveAll(o => o.Id == id);
		}
		// Splitting on "~" matches whole ids only, so removing "a" leaves "ab~c" in place.
		HiddenLinks.RemoveWhere(k => k.Split('~').Contains(id));
		if (PortalOption.NotableId == id) new PortalOption().ResolveSite();
		return true;
	}

	// ---- layout -------------------------------------------------------------

	public static TreeLayout Built;
	public static TreeLayout? Force;

	public static void Reset()
	{
		Nodes.Clear();
		(Built, Force) = (default, null);
		HiddenLinks.Clear();
		LinkCurve.Clear();
		// The portal site is resolved after the node table is cleared, so it resolves against an
		// empty tree.
		new PortalOption().ResolveSite();
		FindPortals();
		TreePaths.Reset();
		// HasBase reads false from here until RingRadii is assigned again.
		RingRadii = null;
		Portals.Clear();
		RingPaths.Reset();
		Captions.Clear();
		Dividers.Clear();
		TreeBackground.Reset();
	}

	public static bool HasBase => RingRadii != null;

	public static readonly List<string> Portals = new();

	public static void FindPortals() => Trunk.FillPortals(Nodes, Portals);

	/// Refit the rings.
	public static void Reapply(float power) => PortalRail.Reapply(power);

	public static bool IsPortal(string id) => Portals.Contains(id);

	/// Gate aliases; the tree has no gates.
	public static IEnumerable<string> Gates { get { yield break; } }

	public static bool IsGate(string id) => false;
	public static bool FreeGates = true;

	public static float CaptionRadius = 760f;

	/// Version of the tree's content geometry.
	public const int ContentVersion = 5;
	// ---- adjacency ----------------------------------------------------------

	public static void Build()
	{
		EvadeDim.Reset();
		Trunk.FillLabyrinth(Nodes);
		RingPaths.Build(Nodes, RootId);
		// The entry gate offers two conditional choices: +20% move speed while the entry is clear,
		// or +10% while it is disturbed.
		Nodes[Gate.Entry] = new Node
		{
			Id = Gate.Entry,
			Tags = new List<string> { "status-effect", WellKnown.EntryArrow },
			TopicTerms = new List<string> { "tree_arrow_identity_description" },
			Branch = Branch.Neutral,
			Size = NodeSize.Notable,
			Pos = default,
			Links = new List<string> { RootId },
			Options = new List<NodeOption>
			{
				new() { Name = "tree_arrow_identity_awake", Mods = new List<Mod> { Mod.If(Condition.EntryClear, Mod.Pct(Stat.MoveSpeed, 20f)) } },
				new() { Name = "tree_arrow_identity_sleeping", Mods = new List<Mod> { Mod.If(Condition.EntryDisturbed, Mod.Pct(Stat.MoveSpeed, 10f)) } }
			}
		};
		// The exit gate pairs a ten-minute exit reserve while lit with -10% move speed while dark.
		Nodes[Gate.Exit] = new Node
		{
			Id = Gate.Exit,
			Tags = new List<string> { WellKnown.ExitArrow },
			TopicTerms = new List<string> { "tree_arrow_identity_description" },
			Branch = Branch.Neutral, Size = NodeSize.Notable, Pos = default,
			Links = new List<string> { RootId },
			MasteryUnlocks = new List<string>(),
			Options = new List<NodeOption>
			{
				new()
				{
					Name = "tree_arrow_identity_awake",
					Mods = new List<Mod> { Mod.If(Condition.ExitLit, Mod.Tag(Reserve.ExitMagicFor10m, 10f)) }
				},
				new()
				{
					Name = "tree_arrow_identity_sleeping",
					Mods = new List<Mod> { Mod.If(Condition.ExitDark, Mod.Pct(Stat.MoveSpeed, -10f)) }
				}
			}
		};
		// Geometry is refilled after both gates are added, so they are included in the layout.
		Geometry.Refill(RootId);
	}
}
