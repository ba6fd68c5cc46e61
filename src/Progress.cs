/*
 * One character's progress on the passive tree: the allocated nodes, the options picked on them,
 * the nodes queued but not yet bought, and the mastery gifts taken. Current is the active
 * character's progress, which the tree, its window and the stats read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PassiveTree;

public sealed class Progress
{
	public static Progress Current = new Progress();
	/// Trinket slots the tree opens, and the extra ones the key drawers add.
	public static int TreeSlots = 7, KeyDrawers = 1;

	/// Allocated node ids.
	public readonly HashSet<string> Nodes = new(StringComparer.Ordinal);
	/// Option ids some allocated node has claimed.
	public readonly HashSet<string> Claimed = new(StringComparer.Ordinal);
	/// Queued nodes, not yet bought.
	public readonly HashSet<string> Pending = new(StringComparer.Ordinal);
	/// The picked option key of each node that has one.
	public readonly Dictionary<string, string> Options = new(StringComparer.Ordinal);
	/// Mastery gifts taken, by node id, with the choice they were taken under.
	public readonly Dictionary<string, List<(Mod Gift, int Choice)>> Taken = new(StringComparer.Ordinal);
	/// Mastery ids opened in this progress.
	public readonly HashSet<string> Mastery = new(StringComparer.Ordinal);
	/// The character's pick, which mods tied to a pick follow; null for none.
	public string Pick;
	/// Names the targets that mod descriptions are worded for; null for any.
	public string For;
	public string ActivePortal;
	/// A path preview's progress rather than a character's.
	public bool IsPath;

	/// Allocates a node, claiming the option it picks.
	public void Allocate(string id, string option = null)
	{
		Nodes.Add(id);
		Pending.Remove(id);
		if (option == null) return;
		Options[id] = option;
		var o = Tree.Nodes.TryGetValue(id, out var n) ? n.Options?.FirstOrDefault(x => x.OptKey == option) : null;
		if (o?.Id != null) Claimed.Add(o.Id);
	}

	/// The allocated nodes together with the queued ones.
	public IEnumerable<string> Expanded() => Nodes.Concat(Pending.Where(id => !Nodes.Contains(id)));
}
