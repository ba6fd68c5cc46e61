/*
 * Holds the remote tree state and decides, on the game thread, whether fetched data, file data or
 * the built-in tree becomes the live tree. Data is one parsed snapshot. PendingDiff and
 * PendingLoss compare live nodes with the built tree and the removal set to count the points an
 * apply would refund. Build settles on a missing-data reason, compares the remote balance version
 * with the built-in catalog, and rebuilds the authorities. It then resets picks and clocks, saves,
 * refreshes the scene, restores cling state and raises Applied. Take and UseBuiltin both route
 * into Answer, the latter with no text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BepInEx.Configuration;
using UnityEngine;

namespace PassiveTree;

/// Optional remote tree data: structure, links, categories and knob values.
/// Fetched off the game thread, checked against its hash and adopted on the game
/// thread; the last good tree is kept.
public static partial class TreeRemote
{
	public const string DefaultUrl = "";

	/// Development service URL.
	public const string DevUrl = "https://dev-tree.example/tree.json";

	/// <summary>
	/// 8 MiB, that is 8,388,608.
	/// </summary>
	public const int MaxBytes = 8 * 1024 * 1024;
	public const int MaxNodes = 8000;
	public const int MaxLocLangs = 12;
	public const int MaxLocRows = 8000;

	/// Whether the host waits for remote data before character selection.
	public static bool AwaitHost;
	public static bool Awaited { get { return PassiveTree.Runtime.Awaited; } }

	/// True while a fetched tree's payload is the active tree (not file/empty).
	public static bool Active => Payload == Payloads.Server;

	/// When the adopted data was generated.
	public static bool TryGenerated(out DateTimeOffset at)
		=> DateTimeOffset.TryParse(Generated, CultureInfo.InvariantCulture,
			DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out at);

	public static string Revision { get; private set; }
	public static string Balance { get; private set; }
	public static int NodeCount { get; private set; }
	public static int SkippedMods { get; private set; }

	// ---- diff ---------------------------------------------------------------

	public sealed class Data
	{
		public string Revision;
		public string Base, Min, Balance, Generated;
		public readonly List<Node> Nodes = new();
		public readonly List<string[]> Links = new();
		public readonly Dictionary<string, Vector2> Curves = new();
		public readonly HashSet<string> Hidden = new();
		public readonly Dictionary<string, string> Categories = new();
		public readonly Dictionary<string, float> Knobs = new();
		public readonly HashSet<string> Broken = new();
		public readonly Dictionary<string, Dictionary<string, string>> Loc = new();
		public int SkippedMods;
		public readonly List<string> SkippedNames = new();
		/// <summary>
		/// Every skip is counted, but only the first 20 names are kept, so a report stays bounded.
		/// </summary>
		public void Skipped(string what)
		{
			SkippedMods++;
			if (SkippedNames.Count < 20) SkippedNames.Add(what);
		}
	}

	public enum Diff { None, Changed, Removed }

	/// How a node would change under the pending apply.
	public static Diff PendingDiff(string id)
	{
		if (!Nodes.TryGetValue(id, out var n)) return Diff.None; // foreign
		if (!Built.Nodes.ContainsKey(id)) return Diff.None;       // unknown upstream
		// A node that is both live and built reads as Changed unless it is listed for removal.
		return Removed.Contains(id) ? Diff.Removed : Diff.Changed;
	}

	/// How many of this character's node points would be refunded by the
	/// pending apply. Announced plainly at apply time.
	public static int PendingLoss(Progress p)
	{
		int n = 0;
		// Each taken node whose diff isn't None adds one: three taken nodes, one of them foreign,
		// give 2.
		foreach (var id in p.Expanded()) n += PendingDiff(id) == Diff.None ? 0 : 1;
		return n;
	}

	/// Data text (fetched or file) and its hash.
	public static string Text { get; private set; }

	public static string TextHash { get; private set; }

	public static event Action Applied;

	/// Holds server ticks back.
	public static bool Hold
	{
		get { return PassiveTree.Runtime.DelayServerTicks; }
		set
		{
			// The setter does nothing unless the authority's source is Missing; when it applies,
			// it also marks the runtime as awaiting the server and clears the remote grant.
			if (PassiveTree.Authority.Source != TreeSource.Missing) return;
			PassiveTree.Runtime.DelayServerTicks = value;
			PassiveTree.Runtime.AwaitingServer = true;
			remoteGrant = false;
		}
	}

	public static void Take(string text, string why, bool local, bool host = false)
		=> Answer(text, why, local, host);

	public static void UseBuiltin(string why) => Answer(null, why, false, false);

	// ---- other content ------------------------------------------------------

	/// What a change touches: numbers, geometry or structure.
	[Flags]
	public enum Change { None = 0, Numbers = 1, Geometry = 2, Structure = 4 }

	/// <summary>
	/// The adopted category wins, then the live node's own category, else null.
	/// </summary>
	public static string CategoryOf(string id)
		=> Categories.TryGetValue(id, out var c) ? c
			: Nodes.TryGetValue(id ?? "", out var n) ? n.Category : null;

	/// Recompute one snapshot's shapes without rebuilding its node objects.
	public static void MoveInPlace(Data data)
	{
		if (data == null) return;
		// The local shape is compiled every time; the committed shape is compiled only when a
		// committed layout exists, and each is transferred onto a new target for its side.
		var builtShape = BuildAutoShape.Compile(DynamicLayout.Local, false);
		var committedShape = HasCommitted ? BuildAutoShape.Compile(DynamicLayout.Committed, false) : null;

		LayoutSide[] sides = HasCommitted
			? new[] { LayoutSide.Local, LayoutSide.Committed } : new[] { LayoutSide.Local };
		foreach (var side in sides)
		{
			var targets = DynamicLayout.New(side);
			// Only the local side passes true as the last argument.
			BuildAutoShape.Transfer(side == LayoutSide.Committed ? committedShape : builtShape,
				targets, side == LayoutSide.Local);
		}
	}

	/// Same as MoveInPlace, then reconciles the stored values.
	public static void ApplyInPlace(Data data) { MoveInPlace(data); ReconcileValues(); }

	/// Adopt server data on the game thread.
	public static void Adopt(Data data)
	{
		PassiveTree.Authority.Adopt(data);
	}

	/// Whether the adopted data marks the node broken.
	public static bool MarkedBroken(string id) => Broken.Contains(id);

	// Broken-marked nodes stay present but grant nothing: the client shows a dead
	// node and can't take it.

	public static void Build()
	{
		// A busy context keeps the previous tree rather than rebuilding mid-gesture.
		if (Gestures.Animating) return;
		PassiveTree.Runtime.AwaitingServer = false;
		Authority.AwaitingDisk = false;

		// Missing starts as the runtime's accepted reason. A reason is worked out here only when
		// none is set, the payload is not the server's, neither built-in nor file payload flags
		// are set, and nodes exist.
		var missing = PassiveTree.Runtime.MissingAccepted;
		if (missing == Payloads.None && Payload != Payloads.Server
			&& !PassiveTree.Runtime.LocalPayloads.Builtin && !PassiveTree.Runtime.LocalPayloads.File
			&& Nodes.Count > 0)
		{
			var fetched = Text;
			bool url = PassiveTree.Authority.Source == TreeSource.Client;
			if (url)
			{
				// For client-sourced text: empty or unparsable text gives Fallback, balances set
				// on both sides that differ give Conflict, a differing revision gives Revision,
				// and otherwise Hash. Other sources give Duplicate for Cancel, else File.
				bool ok = fetched != null && fetched.Length > 0 && Parse(fetched, out _, out var why);
				missing = !ok ? Payloads.Fallback
					: Balance != null && PassiveTree.Authority.Balance != null
						&& PassiveTree.Authority.Balance != Balance
						? Payloads.Conflict
						: Revision != PassiveTree.Authority.Revision ? Payloads.Revision : Payloads.Hash;
			}
			else
				missing = PassiveTree.Authority.Source == TreeSource.Cancel ? Payloads.Duplicate
					: Payloads.File;
		}
		// The awareness record takes the resolved reason before any of it is logged.
		AwarenessRecord.Create(Revision, Payload, missing);

		if (missing != Payloads.None)
		{
			string reason = missing == Payloads.Cached ? "process has no remote tree cache"
				: missing == Payloads.Throttled ? "client request throttle interval is not expired"
				: missing == Payloads.Fallback ? "client fetched tree was not valid"
				: missing == Payloads.Conflict ? "built-in and client balance shapes differ"
				: missing == Payloads.Duplicate ? "cancel duplicate of an already shown tree"
				: missing == Payloads.Hash ? "client base hash did not verify"
				: missing == Payloads.Revision ? "client revision did not verify"
				: "client data absent";
			// Only Cached, Throttled and Fallback reach the network log; the other reasons are
			// built here but not written.
			if (missing == Payloads.Cached || missing == Payloads.Throttled
				|| missing == Payloads.Fallback)
				PassiveTree.Runtime.Network("Treesync", "remote tree cache unavailable; " + reason + "; using data-catalogued built-in");
		}

		// The remote tree and its cost function are a pair: data catalogued below
		// this build falls back to the built-in tree.
		var built = DataCatalog.Current;
		// With no remote balance, the built-in is compared with itself, so it can never count as
		// worse.
		string theirs = Balance ?? built;
		int cmp = BalanceVersion.Parse(theirs).CompareTo(BalanceVersion.Parse(built));
		bool worse = cmp < 0;
		bool fromServer = Payload == Payloads.Server;
		bool isAuthority = PassiveTree.Runtime.PayloadIsAuthority;
		// The revoke title shows only while remote activity is known and on.
		if (worse && PassiveTree.Runtime.RemoteActiveKnown
			&& PassiveTree.Runtime.RemoteActive)
			PassiveTree.Announce.Title("tree_revoker");
		if (worse) PassiveTree.Runtime.Network("Treesync", "using data-catalogued built-in: remote data is data-catalogued "
			+ theirs + " while this image is data-catalogued " + built);

		// The catalog takes the remote version only when the payload is the authority, nodes exist
		// and the version is not older.
		if (PassiveTree.Runtime.PayloadIsAuthority && Nodes.Count > 0 && !worse)
			DataCatalog.Adopt(theirs);

		PassiveTree.Runtime.ClearMarks();
		// Cling state is captured before the rebuild and restored after the scene refresh.
		var clingBefore = SilverwingCling.BeforeBuild();
		TreeTether.InvalidateTransaction();

		// A failed rebuild is logged and Build carries on, so picks, clocks and saving still run
		// on whatever tree remains.
		try { BuildAuthorities(); }
		catch (Exception e) { PassiveTree.Runtime.Network("Treesync", "rebuild after adoption failed: " + e.Message); }

		Broken.Clear();
		Pick = PassiveTree.Runtime.CarriedPick;
		PassiveTree.Runtime.AcceptCarriedPick = false;
		var payload = Payload;
		PassiveTree.Runtime.Announced = payload;
		PassiveTree.Runtime.GrantObserved = payload == Payloads.Server;
		bool beaten = PassiveTree.Runtime.Beat;

		PassiveTree.Runtime.ApplyClockAuthority();
		PassiveTree.Runtime.AcceptCarriedClock = false;

		// Persist locally first; the server asserts after verification.
		Fetch.Save(fromServer && !isAuthority);
		UpgradeFocus.Sync();

		// The beaten revision is saved only for server data that is also the authority.
		if (beaten && fromServer && isAuthority) BeatenSync.Save(Revision);

		State.Current.MarkTreeKnowledgeDirty();

		// Root falls back to the built tree's root when the live nodes lack one, and is null when
		// neither has it.
		Root = Nodes.TryGetValue(RootId, out var r) ? r : Built.Nodes.GetValueOrDefault(RootId);
		HuntExtension.EnsureSearch(Nodes);

		Heartbeat.Fresh();
		Plugin.Log.LogInfo(PassiveTree.AssemblyAttribution.Multipart(
			$"[Treesync] adopted {Nodes.Count} nodes, {Categories.Count} categories at revision {Revision}"));

		PassiveTree.Runtime.RefreshScene();

		Pop.Preparing = false;

		SilverwingCling.Restore(clingBefore);

		// Applied is raised only after the scene refresh and cling restore, so handlers see the
		// finished tree.
		Applied?.Invoke();
		SelfHostedWorld();
		// A failed rebirth restore is logged as a warning and does not stop Build.
		try { LegacyRebirth.Restore(); } catch (Exception e)
		{ Plugin.Log.LogWarning(PassiveTree.AssemblyAttribution.Multipart($"[Rebirth] restore failed: {e.Message}")); }
	}

	private sealed class Result
	{
		public int Generation;
		public string Text, Hash, ETag, Message;
		public bool Warning, Local, Host, Pending, Restore, Button;
		public Data Data;
	}
}
