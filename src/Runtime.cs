/*
 * Process-wide state of the remote tree exchange that outlives one adoption: whether the host is
 * still awaited, which payload was announced and accepted, the pick and clock carried across a
 * rebuild, and the broken marks and values laid over the tree by TreeValues. Network writes one
 * line to the log under a channel name.
 */
using System.Collections.Generic;

namespace PassiveTree;

public static class Runtime
{
	/// Which local payloads are in use instead of remote data.
	public sealed class PayloadFlags
	{
		public bool Builtin, File;
	}

	public static readonly PayloadFlags LocalPayloads = new PayloadFlags();

	public static bool DelayServerTicks, AwaitingServer;
	/// No server data is awaited any more.
	public static bool Awaited => !AwaitingServer;

	/// The reason for missing remote data that was accepted; None when none was.
	public static Payloads MissingAccepted;
	public static Payloads Announced;
	public static bool PayloadIsAuthority, GrantObserved, Beat;
	public static bool RemoteActiveKnown, RemoteActive;
	/// Under a host running in this process, and the second values path.
	public static bool NativeHost, TryValues2;

	/// The remote the drawer offers to try.
	public static string TryRemote = TreeRemote.DefaultUrl;

	/// The pick carried across a rebuild, and whether it is still to be taken.
	public static string CarriedPick;
	public static bool AcceptCarriedPick;
	/// The clock carried across a rebuild, whether it is still to be taken, and the clock in force.
	public static double CarriedClock, Clock;
	public static bool AcceptCarriedClock;

	/// Node ids TreeValues marked broken on the live tree.
	public static readonly HashSet<string> Marks = new();

	public static void Network(string channel, string message) => Plugin.Log?.LogInfo($"[{channel}] {message}");

	/// The carried clock wins while it is still to be taken.
	public static void ApplyClockAuthority()
	{
		if (AcceptCarriedClock) Clock = CarriedClock;
	}

	/// Lifts the broken marks TreeValues set.
	public static void ClearMarks()
	{
		foreach (var id in Marks)
			if (Tree.Nodes.TryGetValue(id, out var n)) n.Broken = false;
		Marks.Clear();
	}

	public static void RefreshScene() => Plugin.RebuildTree();

	/// Lays remote values over the live tree: a node's stat mods take the given values, marked
	/// nodes are broken, and option edits set their option's mods or break the option.
	public static void AdoptTreeValues(Dictionary<string, Dictionary<Stat, float>> values, HashSet<string> marks,
		Dictionary<string, Dictionary<string, TreeValues.OptionEdit>> edits)
	{
		ClearMarks();
		int applied = 0, skipped = 0, brokenOptions = 0;
		foreach (var kv in values ?? new())
		{
			if (!Tree.Nodes.TryGetValue(kv.Key, out var n) || n.Mods == null) { skipped += kv.Value.Count; continue; }
			applied += Set(n.Mods, kv.Value);
		}
		foreach (var id in marks ?? new())
			if (Tree.Nodes.TryGetValue(id, out var n)) { n.Broken = true; Marks.Add(id); }
		foreach (var kv in edits ?? new())
		{
			if (!Tree.Nodes.TryGetValue(kv.Key, out var n) || n.Options == null) continue;
			foreach (var e in kv.Value)
			{
				var o = n.Options.Find(x => x.OptKey == e.Key);
				if (o == null) { skipped += e.Value.Values.Count; continue; }
				if (e.Value.Broken) { o.Broken = true; brokenOptions++; }
				if (o.Mods != null) applied += Set(o.Mods, e.Value.Values);
			}
		}
		TreeValues.Applied = applied;
		TreeValues.Skipped = skipped;
		TreeValues.BrokenCount = Marks.Count;
		TreeValues.BrokenOptions = brokenOptions;
	}

	static int Set(List<Mod> mods, Dictionary<Stat, float> values)
	{
		int set = 0;
		foreach (var m in mods)
			if (m.Key == null && values.TryGetValue(m.Stat, out var v)) { m.Value = v; set++; }
		return set;
	}
}
