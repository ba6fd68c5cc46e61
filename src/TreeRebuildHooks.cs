/*
 * Small pieces the remote tree's Build touches around a rebuild: the gesture that blocks one, the
 * record of what was adopted and why remote data was missing, the data catalog version and how
 * balance versions compare, the cling and tether state, saving the adopted text, the upgrade
 * focus, the beaten revision, search terms, the freshness beat, the preparing pop, rebirth, the
 * pinned remote, the announced title and the log attribution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx;

namespace PassiveTree;

/// A gesture in progress; a busy context keeps the previous tree.
public static class Gestures
{
	public static bool Animating;
}

/// What the last Build adopted and why remote data was missing.
public sealed class AwarenessRecord
{
	public static AwarenessRecord Latest;
	public string Revision;
	public Payloads Payload, Missing;

	public static AwarenessRecord Create(string revision, Payloads payload, Payloads missing)
		=> Latest = new AwarenessRecord { Revision = revision, Payload = payload, Missing = missing };
}

/// The balance version this image's data is catalogued at.
public static class DataCatalog
{
	public static string Current = Plugin.VERSION;

	public static void Adopt(string version) => Current = version;
}

/// A dotted balance version: "5.0.10" is above "5.0.9"; missing or unreadable parts count as 0.
public readonly struct BalanceVersion : IComparable<BalanceVersion>
{
	readonly int[] parts;

	BalanceVersion(int[] parts) { this.parts = parts; }

	public static BalanceVersion Parse(string text)
	{
		var split = (text ?? "").Split('.');
		var parts = new int[split.Length];
		for (int i = 0; i < split.Length; i++) int.TryParse(split[i], out parts[i]);
		return new BalanceVersion(parts);
	}

	public int CompareTo(BalanceVersion other)
	{
		int n = Math.Max(parts?.Length ?? 0, other.parts?.Length ?? 0);
		for (int i = 0; i < n; i++)
		{
			int a = parts != null && i < parts.Length ? parts[i] : 0;
			int b = other.parts != null && i < other.parts.Length ? other.parts[i] : 0;
			if (a != b) return a.CompareTo(b);
		}
		return 0;
	}
}

/// Whether the player clings on; carried across a rebuild.
public static class SilverwingCling
{
	public static bool Clinging;

	public static bool BeforeBuild() => Clinging;

	public static void Restore(bool clinging) => Clinging = clinging;
}

/// The tether drawn to the tree; a rebuild makes the one in progress invalid.
public static class TreeTether
{
	public static int Transaction;

	public static void InvalidateTransaction() => Transaction++;
}

/// Keeps the adopted tree text on disk.
public static class Fetch
{
	public static string File => Path.Combine(Paths.ConfigPath, Plugin.GUID + ".tree.json");

	/// Whether the saved text still waits for the server to assert it.
	public static bool Unverified;

	public static void Save(bool unverified)
	{
		Unverified = unverified;
		if (TreeRemote.Text == null) return;
		try { System.IO.File.WriteAllText(File, TreeRemote.Text); }
		catch (Exception e) { Plugin.Log?.LogWarning("[Treesync] saving the tree failed: " + e.Message); }
	}
}

/// The node upgrades focus on; dropped when the tree no longer has it.
public static class UpgradeFocus
{
	public static string Focus;

	public static void Sync()
	{
		if (Focus != null && !Tree.Nodes.ContainsKey(Focus)) Focus = null;
	}
}

/// The revision the world was beaten at.
public static class BeatenSync
{
	public static string Revision;

	public static void Save(string revision) => Revision = revision;
}

/// Search terms for nodes.
public static class HuntExtension
{
	/// Unnamed nodes get an empty topic list when they have none, so search reads them.
	public static void EnsureSearch(Dictionary<string, Node> nodes)
	{
		foreach (var n in nodes.Values)
			if (n.Name == null && n.TopicTerms == null) n.TopicTerms = new List<string>();
	}
}

/// When the tree was last known fresh.
public static class Heartbeat
{
	public static DateTime Last;

	public static void Fresh() => Last = DateTime.UtcNow;
}

/// The pop shown while a tree is prepared.
public static class Pop
{
	public static bool Preparing;
}

/// Rebirth carried over from the old save layout.
public static class LegacyRebirth
{
	public static void Restore() { }
}

/// The remote pinned as working.
public static class RemotePrefs
{
	public static string Pinned;

	public static void Forget(string why)
	{
		Pinned = null;
		Runtime.Network("Treesync", "pinned remote forgotten: " + why);
	}
}

/// The title announced to the player.
public static class Announce
{
	public static string Shown;

	public static void Title(string key) => Shown = key.Localize();
}

public static class AssemblyAttribution
{
	/// Prefixes a log line with the plug-in's name and version.
	public static string Multipart(string text) => $"[{Plugin.NAME} {Plugin.VERSION}] {text}";
}

/// Tree knowledge and the title that shows the tree's source.
public sealed class State
{
	public static readonly State Current = new State();
	public static string Title;
	public bool TreeKnowledgeDirty;

	public void MarkTreeKnowledgeDirty() => TreeKnowledgeDirty = true;

	public static void RefreshTitle()
		=> Title = TreeRemote.Active ? $"{Plugin.NAME} ({TreeRemote.Revision})" : Plugin.NAME;
}
