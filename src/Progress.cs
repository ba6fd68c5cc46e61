/*
 * One character's progress on the passive tree: the allocated nodes, the options picked on them,
 * the nodes queued but not yet bought, and the mastery gifts taken. Current is the active
 * character's progress, which the tree, its window and the stats read. The allocation is kept in
 * the player's own data when the player saves, and carried onto the current tree when it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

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

	/// The entry in the player's data that holds the allocated ids with their picked option keys.
	public const string Key = "pt.nodes";

	/// Writes the allocated ids with their picks, and under NodeUpdatePolicy.SaveKey the identity of
	/// each allocated choice node, in ordinal order of id.
	public void Save(IDictionary<string, string> data)
	{
		data[Key] = JsonConvert.SerializeObject(Nodes.ToDictionary(id => id, id => Options.GetValueOrDefault(id)));
		data[NodeUpdatePolicy.SaveKey] = string.Join(";", Nodes.Order(StringComparer.Ordinal)
			.Select(id => (id, n: Tree.Nodes.GetValueOrDefault(id))).Where(x => x.n?.Kind == NodeKind.Choice)
			.Select(x => NodeUpdatePolicy.Esc(x.id + "=" + NodeUpdatePolicy.Capture(x.n, x.n.Options.FindIndex(o => o.OptKey == Options.GetValueOrDefault(x.id))))));
	}

	/// A progress with the saved allocation carried onto the current tree: NodeUpdatePolicy moves or
	/// rejects the saved choice nodes, nodes no longer reached from the root are pruned, and ids the
	/// tree lacks are dropped; each is logged. Nothing saved, or unreadable, gives an empty one.
	public static Progress Load(IDictionary<string, string> data)
	{
		Dictionary<string, string> saved;
		try { saved = JsonConvert.DeserializeObject<Dictionary<string, string>>(data.TryGetValue(Key, out var text) ? text : "") ?? new(); }
		catch (JsonException) { saved = new(); }
		var allocated = new HashSet<string>(saved.Keys, StringComparer.Ordinal);
		var choices = saved.Where(p => p.Value != null).ToDictionary(p => p.Key,
			p => Tree.Nodes.TryGetValue(p.Key, out var n) && n.Options != null ? n.Options.FindIndex(o => o.OptKey == p.Value) : -1);
		var rejected = new List<string>();
		NodeUpdatePolicy.Restore(data.TryGetValue(NodeUpdatePolicy.SaveKey, out var identities) ? identities : null, null, false, allocated, choices, rejected);
		foreach (var r in rejected) Plugin.Log?.LogWarning($"Passive tree: dropped {r}");
		int pruned = NodeUpdatePolicy.PruneDisconnected(allocated, choices);
		if (pruned > 0) Plugin.Log?.LogWarning($"Passive tree: dropped {pruned} nodes no longer reached from the root");
		var progress = new Progress();
		foreach (var id in allocated)
			if (!Tree.Nodes.TryGetValue(id, out var n)) Plugin.Log?.LogWarning($"Passive tree: dropped {id}, which the tree no longer has");
			else progress.Allocate(id, choices.TryGetValue(id, out int c) && c >= 0 && c < (n.Options?.Count ?? 0) ? n.Options[c].OptKey : null);
		return progress;
	}
}
