/*
 * The remote tree's live state and how text becomes it. Parse reads one JSON snapshot within the
 * size, node and localisation limits, skipping mods it cannot read. Answer adopts parsed text as
 * the server's or the file's tree, or, with no text, falls back to the built-in tree; unparsable
 * text keeps the last good tree. Install copies a snapshot into the live state, BuildAuthorities
 * lays it over the tree, and Begin fetches the remote off the game thread for Tick to take.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace PassiveTree;

public static partial class TreeRemote
{
	public const string RootId = Tree.RootId;

	/// Where the live tree's data came from.
	public static Payloads Payload { get; private set; }
	public static string Generated { get; private set; }

	/// The live remote nodes, their categories and broken marks, and the nodes an apply removes.
	public static readonly Dictionary<string, Node> Nodes = new();
	public static readonly Dictionary<string, string> Categories = new();
	public static readonly HashSet<string> Broken = new();
	public static readonly HashSet<string> Removed = new();

	/// The pick in force after the last Build.
	public static string Pick;
	public static Node Root { get; private set; }

	static bool remoteGrant;
	static int generation;
	static Result pending;

	public static bool HasCommitted => Tree.Force != null;

	/// First eight lowercase hex digits of the text's SHA-256.
	public static string HashOf(string text)
	{
		using var sha = SHA256.Create();
		var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
		return string.Concat(hash.Take(4).Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
	}

	/// Node ids: 1 to 63 letters, digits, '_' or '-'.
	public static bool ValidId(string id)
		=> !string.IsNullOrEmpty(id) && id.Length < 64 && id.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '-');

	/// Option keys: 1 to 127 letters, digits, '_', '-', '.' or '$'.
	public static bool ValidOption(string key)
		=> !string.IsNullOrEmpty(key) && key.Length < 128
			&& key.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.' || c == '$');

	/// Labels: 1 to 63 letters or digits.
	public static bool ValidLabel(string label)
		=> !string.IsNullOrEmpty(label) && label.Length < 64 && label.All(char.IsLetterOrDigit);

	static void Answer(string text, string why, bool local, bool host)
	{
		Runtime.RemoteActiveKnown = true;
		Runtime.RemoteActive = text != null;
		if (text == null)
		{
			Runtime.Network("Treesync", "using built-in tree: " + why);
			Text = TextHash = null;
			Runtime.LocalPayloads.Builtin = true;
			Runtime.LocalPayloads.File = false;
			Install(null, Payloads.Builtin);
			Build();
			return;
		}
		if (!Parse(text, out var data, out var error))
		{
			// The last good tree is kept.
			Runtime.Network("Treesync", "remote tree rejected (" + why + "): " + error);
			return;
		}
		Runtime.Network("Treesync", $"read nodes {string.Join(", ", data.Nodes.Select(n => n.Id))}; skipped {data.SkippedMods}: {string.Join(", ", data.SkippedNames)}");
		Text = text;
		TextHash = HashOf(text);
		Runtime.PayloadIsAuthority = host;
		Runtime.LocalPayloads.Builtin = false;
		Runtime.LocalPayloads.File = local;
		Authority.Source = local ? TreeSource.File : TreeSource.Client;
		Install(data, local ? Payloads.File : Payloads.Server);
		Build();
	}

	/// Copies a snapshot into the live state; null clears it.
	internal static void Install(Data data, Payloads payload)
	{
		Payload = payload;
		Nodes.Clear();
		Categories.Clear();
		Broken.Clear();
		Removed.Clear();
		Revision = data?.Revision;
		Balance = data?.Balance;
		Generated = data?.Generated;
		SkippedMods = data?.SkippedMods ?? 0;
		if (data == null) { NodeCount = 0; return; }
		foreach (var n in data.Nodes) Nodes[n.Id] = n;
		foreach (var kv in data.Categories) Categories[kv.Key] = kv.Value;
		Broken.UnionWith(data.Broken);
		// Broken nodes grant nothing, so an apply refunds them.
		Removed.UnionWith(data.Broken);
		NodeCount = Nodes.Count;
	}

	/// Rebuilds the built-in tree, keeps its nodes, lays the live remote nodes over it and marks
	/// broken nodes; the authority takes the live revision and balance.
	static void BuildAuthorities()
	{
		Authority.Revision = Revision;
		Authority.Balance = Balance;
		Tree.Nodes.Clear();
		Tree.Build();
		Built.Nodes.Clear();
		foreach (var kv in Tree.Nodes) Built.Nodes[kv.Key] = kv.Value;
		foreach (var n in Nodes.Values) Tree.Nodes[n.Id] = n;
		foreach (var id in Broken)
			if (Tree.Nodes.TryGetValue(id, out var n)) n.Broken = true;
	}

	/// Drops stored categories and marks of nodes the live data no longer has.
	static void ReconcileValues()
	{
		foreach (var id in Categories.Keys.Where(id => !Nodes.ContainsKey(id)).ToList()) Categories.Remove(id);
		Broken.RemoveWhere(id => !Nodes.ContainsKey(id));
		Removed.RemoveWhere(id => !Nodes.ContainsKey(id));
	}

	/// A world hosted in this process is the native host.
	static void SelfHostedWorld() => Runtime.NativeHost = ZNet.instance != null && ZNet.instance.IsServer();

	/// Starts fetching the remote tree off the game thread; with no remote, the built-in is used.
	public static void Begin()
	{
		int gen = ++generation;
		string url = RemotePrefs.Pinned ?? Runtime.TryRemote;
		if (string.IsNullOrEmpty(url)) { UseBuiltin("no remote tree set"); return; }
		Task.Run(async () =>
		{
			// A failed fetch is tried again twice a second until one succeeds or a newer Begin starts.
			for (var r = new Result { Warning = true }; r.Warning && gen == generation; await Task.Delay(500))
			{
				r = new Result { Generation = gen };
				try
				{
					using var http = new HttpClient();
					r.Text = await http.GetStringAsync(url);
					if (r.Text.Length > MaxBytes) { r.Text = null; r.Message = "remote tree over the size limit"; r.Warning = true; }
					else
					{
						r.Hash = HashOf(r.Text);
						if (!Parse(r.Text, out r.Data, out r.Message)) r.Warning = true;
					}
				}
				catch (Exception e) { r.Message = e.Message; r.Warning = true; }
				pending = r;
			}
		});
	}

	/// Takes a finished fetch on the game thread; results of an older Begin are dropped.
	public static void Tick()
	{
		var r = pending;
		if (r == null) return;
		pending = null;
		if (r.Generation != generation) return;
		if (r.Warning) { Runtime.Network("Treesync", "remote tree unavailable: " + r.Message); return; }
		RemotePrefs.Pinned = Runtime.TryRemote;
		Take(r.Text, "fetched", false);
	}

	/// Reads one JSON snapshot. Nodes without a valid id and mods with an unknown stat are skipped.
	public static bool Parse(string text, out Data data, out string why)
	{
		data = null;
		why = null;
		if (string.IsNullOrEmpty(text)) { why = "empty"; return false; }
		if (text.Length > MaxBytes) { why = "over the size limit"; return false; }
		JObject doc;
		try { doc = JObject.Parse(text); }
		catch (Exception e) { why = "not readable as json: " + e.GetType().Name; return false; }

		var d = new Data
		{
			Revision = (string)doc["revision"],
			Base = (string)doc["base"],
			Min = (string)doc["min"],
			Balance = (string)doc["balance"],
			Generated = (string)doc["generated"],
		};
		if (doc["nodes"] is JArray nodes)
		{
			if (nodes.Count > MaxNodes) { why = "too many nodes"; return false; }
			foreach (var t in nodes.OfType<JObject>())
			{
				string id = (string)t["id"];
				if (!ValidId(id)) { d.Skipped("node " + id); continue; }
				d.Nodes.Add(new Node
				{
					Id = id,
					Name = (string)t["name"],
					Extra = (string)t["extra"],
					Icon = (string)t["icon"],
					Category = (string)t["category"],
					Size = Enum.TryParse((string)t["size"], out NodeSize size) ? size : NodeSize.Small,
					Pos = new Vector2((float?)t["x"] ?? 0f, (float?)t["y"] ?? 0f),
					Links = t["links"] is JArray l ? l.Select(x => (string)x).Where(x => x != null).ToList() : new List<string>(),
					Mods = Mods(t["mods"] as JArray, d, id),
					Options = t["options"] is JArray o
						? o.OfType<JObject>().Select(x => new NodeOption
						{
							Name = (string)x["name"],
							Extra = (string)x["extra"],
							Icon = (string)x["icon"],
							Id = (string)x["id"],
							Mods = Mods(x["mods"] as JArray, d, id),
						}).ToList()
						: null,
				});
			}
		}
		if (doc["links"] is JArray links)
			foreach (var l in links.OfType<JArray>())
				if (l.Count == 2) d.Links.Add(new[] { (string)l[0], (string)l[1] });
		if (doc["curves"] is JObject curves)
			foreach (var c in curves.Properties())
				if (c.Value is JArray xy && xy.Count == 2) d.Curves[c.Name] = new Vector2((float)xy[0], (float)xy[1]);
		if (doc["hidden"] is JArray hidden) d.Hidden.UnionWith(hidden.Select(x => (string)x).Where(x => x != null));
		if (doc["categories"] is JObject cats)
			foreach (var c in cats.Properties()) d.Categories[c.Name] = (string)c.Value;
		if (doc["knobs"] is JObject knobs)
			foreach (var k in knobs.Properties())
				if (k.Value.Type is JTokenType.Float or JTokenType.Integer) d.Knobs[k.Name] = (float)k.Value;
		if (doc["broken"] is JArray broken) d.Broken.UnionWith(broken.Select(x => (string)x).Where(ValidId));
		if (doc["loc"] is JObject loc)
		{
			if (loc.Count > MaxLocLangs) { why = "too many languages"; return false; }
			int rows = 0;
			foreach (var lang in loc.Properties())
			{
				var table = d.Loc[lang.Name] = new Dictionary<string, string>();
				if (!(lang.Value is JObject keys)) continue;
				foreach (var k in keys.Properties())
				{
					if (++rows > MaxLocRows) { why = "too many localisation rows"; return false; }
					table[k.Name] = (string)k.Value;
				}
			}
		}
		data = d;
		return true;
	}

	/// Stat mods written as {"stat": name or number, "value": number[, "form": name]}.
	static List<Mod> Mods(JArray list, Data d, string owner)
	{
		if (list == null) return null;
		var mods = new List<Mod>();
		foreach (var m in list.OfType<JObject>())
		{
			string stat = (string)m["stat"];
			if (!Enum.TryParse(stat, out Stat s) || !Enum.IsDefined(typeof(Stat), s)
				|| !(m["value"]?.Type is JTokenType.Float or JTokenType.Integer))
			{ d.Skipped(owner + "." + stat); continue; }
			mods.Add(new Mod
			{
				Stat = s,
				Value = (float)m["value"],
				Form = Enum.TryParse((string)m["form"], out Form f) ? f : default,
			});
		}
		return mods;
	}
}
