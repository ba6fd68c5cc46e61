/*
 * Parses a JSON values overlay and hands it to the runtime to lay over the built-in tree. Parse
 * reads a top-level object: "format" and "base" give a version and an eight-character lowercase
 * hex base hash, "broken" lists node ids to mark, "options" maps node ids to per-option edits, and
 * every other key is a node id mapping stat numbers to values. It stops at the first structural
 * error with a message, and drops only out-of-range or undefined values without error. Apply
 * rebuilds the tree only under the native host, the second values path or a forced layout, and
 * polling is delegated to Requests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace PassiveTree;

/// Applies remote overlay values on top of the built-in tree. The built-in tree
/// is the default and the fallback.
public static partial class TreeValues
{
	public const int MaxEntries = 8000;
	/// <summary>
	/// Node values outside ±10000 are skipped rather than rejected.
	/// </summary>
	public const float Limit = 10000f;
	public const int MaxBroken = 2000;

	/// Upper bound on the overlay file size.
	public const int MaxBytes = 256 * 1024;

	public static string Version, Base;
	public static int Pairs, Applied, Skipped, BrokenCount, BrokenOptions;

	// ---- adoption -----------------------------------------------------------

	/// Edits to one node's options.
	public sealed class OptionEdit
	{
		public readonly Dictionary<Stat, float> Values = new();
		public bool Broken;
	}

	public static void Adopt(Dictionary<string, Dictionary<Stat, float>> values, HashSet<string> marks,
		Dictionary<string, Dictionary<string, OptionEdit>> edits)
		=> PassiveTree.Runtime.AdoptTreeValues(values, marks, edits);

	public static void Apply()
	{
		if (PassiveTree.Runtime.NativeHost || PassiveTree.Runtime.TryValues2 || Tree.Force != null)
			Tree.Build();
	}

	// ---- static file parse (JSON object: "nodeId": number | {stat:value, ...}) --

	static partial class Json
	{
		public static object Parse(string s)
		{
			int i = 0;
			// Leading byte-order marks are stripped; after the value and trailing whitespace, any
			// leftover character goes to Err.
			s = s.TrimStart('\uFEFF');
			var v = Value(s, ref i);
			Ws(s, ref i);
			return i == s.Length ? v : Err();
		}
	}

	// ---- polling ------------------------------------------------------------
	// One URL setting carries the server's values file.

	public static string Balance;

	public const string DefaultUrl = "";

	public static void Bind(BepInEx.Configuration.ConfigFile config) => Requests.Bind(config);

	public static void Begin() => Requests.Begin();

	public static void Tick() => Requests.Tick();

	sealed class Result
	{
		public int Generation;
		public string Text, Hash, ETag, Version, Base, Message;
		public bool Warning;
		public Dictionary<string, Dictionary<Stat, float>> Values;
		public HashSet<string> Broken;
		public int Pairs;
		public Dictionary<string, Dictionary<string, OptionEdit>> Options;
	}

	/// Reject unreadable JSON and out-of-bounds entries.
	public static bool Parse(string text, out Dictionary<string, Dictionary<Stat, float>> values,
		out int pairs, out string version, out string baseHash, out string error)
		=> Parse(text, out values, out _, out pairs, out version, out baseHash, out error);

	public static bool Parse(string text, out Dictionary<string, Dictionary<Stat, float>> values,
		out HashSet<string> brokenIds, out int pairs, out string version, out string baseHash,
		out string error)
		=> Parse(text, out values, out brokenIds, out _, out pairs, out version, out baseHash, out error);

	public static bool Parse(string text, out Dictionary<string, Dictionary<Stat, float>> values,
		out HashSet<string> brokenIds, out Dictionary<string, Dictionary<string, OptionEdit>> optionEdits,
		out int pairs, out string version, out string baseHash, out string error)
	{
		// Every out value is set before any return, so a failure still hands back defined, empty
		// results.
		values = null;
		brokenIds = new HashSet<string>();
		optionEdits = new Dictionary<string, Dictionary<string, OptionEdit>>(StringComparer.Ordinal);
		pairs = 0;
		version = baseHash = null;
		error = "empty file";
		if (text == null) return false;
		// The limit counts string characters, not encoded bytes: at most 262,144 characters.
		if (text.Length > MaxBytes) { error = "file over the size limit"; return false; }
		object root;
		try { root = Json.Parse(text); }
		catch (Exception e)
		{
			error = "not readable as values in json: " + e.GetType().Name;
			return false;
		}
		if (!(root is Dictionary<string, object> doc)) { error = "top level is not a json object"; return false; }

		values = new Dictionary<string, Dictionary<Stat, float>>();
		// The static Pairs is reset at the start, so a failed parse leaves it at zero or a partial
		// count.
		int count = Pairs = 0;
		foreach (var kv in doc)
		{
			// format and base take a string shorter than 48 characters, else "?"; a "?" base later
			// fails the eight-digit hex check.
			if (kv.Key == "format") { version = kv.Value is string s && s.Length < 48 ? s : "?"; continue; }
			if (kv.Key == "base") { baseHash = kv.Value is string s && s.Length < 48 ? s : "?"; continue; }
			if (kv.Key == "broken")
			{
				if (kv.Value is not List<object> broken)
				{ error = "\"broken\" is not a list"; return false; }
				foreach (var item in broken)
				{
					if (!(item is string id) || id.Length == 0
						|| !TreeRemote.ValidId(id))
					{ error = $"invalid broken-mark id: {item}"; return false; }
					// A duplicate broken id is skipped before the limit test, so only distinct ids
					// count toward 2000.
					if (!brokenIds.Add(id)) continue;
					if (brokenIds.Count > MaxBroken)
					{ error = "broken marks are over the values limit"; return false; }
				}
				continue;
			}
			if (kv.Key == "options")
			{
				if (kv.Value is not Dictionary<string, object> perNode)
				{ error = "\"options\" is not a json object"; return false; }
				foreach (var pair in perNode)
				{
					// Option node ids must be 1 to 63 letters or digits.
					if (pair.Key.Length == 0 || pair.Key.Length >= 64
						|| !pair.Key.All(char.IsLetterOrDigit))
					{ error = $"invalid game-mechanic node id: {pair.Key}"; return false; }
					if (pair.Value is not Dictionary<string, object> opts)
					{ error = $"options set of {pair.Key} is not a json object"; return false; }
					if (opts.Count == 0 || opts.Count > MaxEntries)
					{ error = $"options set of {pair.Key} is not a bounded json object"; return false; }
					var nodeEdits = new Dictionary<string, OptionEdit>(StringComparer.Ordinal);
					int optionEntries = 0;
					foreach (var entry in opts)
					{
						if (++optionEntries > MaxEntries)
						{ error = $"options set of {pair.Key} has too many entries"; return false; }
						if (!TreeRemote.ValidOption(entry.Key))
						{ error = $"invalid mentioned option: {pair.Key}.{entry.Key}"; return false; }
						var edit = nodeEdits[entry.Key] = new OptionEdit();
						// true marks the option broken; false is rejected as an error rather than
						// read as unmarking.
						if (entry.Value is bool b)
						{
							if (!b) { error = "broken option edit must be true"; return false; }
							edit.Broken = true;
							continue;
						}
						if (entry.Value is not Dictionary<string, object> changes)
						{ error = $"values of {pair.Key}.{entry.Key} are not a json object"; return false; }
						if (changes.Count == 0 || changes.Count > MaxEntries)
						{ error = $"values of {pair.Key}.{entry.Key} are not one bounded json object"; return false; }
						foreach (var knob in changes)
						{
							// Each key must be a valid label and a plain non-negative integer,
							// since NumberStyles.None forbids signs and spaces. Each weight must
							// be an integer that survives an encode and decode round trip.
							if (!TreeRemote.ValidLabel(knob.Key)
								|| !int.TryParse(knob.Key, NumberStyles.None,
									CultureInfo.InvariantCulture, out int label)
								|| !knob.Value.IsInt(out int weight)
								|| !TreeOptionCodec.Decode(TreeOptionCodec.Encode(weight), out _))
							{ error = $"invalid option value: {pair.Key}.{entry.Key}.{knob.Key}"; return false; }
							edit.Values[(Stat)label] = weight;
						}
					}
					optionEdits[pair.Key] = nodeEdits;
					pairs += nodeEdits.Values.Sum(e => e.Values.Count);
				}
				continue;
			}

			// Any other key is a node id and gets an entry even when its value is not an object,
			// so a node given a bare number ends up with an empty row set.
			values[kv.Key] = new Dictionary<Stat, float>();
			if (kv.Value is not Dictionary<string, object> knobs) continue;

			int objectEntries = 0;
			foreach (var knob in knobs)
			{
				if (++objectEntries > MaxEntries) { error = $"node {kv.Key} is over the entry limit"; return false; }
				// A stat key that isn't a non-negative integer, or a value that isn't a number,
				// rejects the whole file.
				if (!int.TryParse(knob.Key, NumberStyles.None, CultureInfo.InvariantCulture, out int label)
					|| !knob.Value.IsNum(out float v))
				{ error = $"invalid stat value: {kv.Key}.{knob.Key}"; return false; }
				// NaN, infinite and out-of-range values are dropped without error: 20000 or
				// -10000.5 is skipped, while 10000 is kept.
				if (float.IsNaN(v) || float.IsInfinity(v) || v < -Limit || v > Limit) continue;
				if (label == 0) continue; // explicit zero payload: one row, zero contribution
				// Stat numbers with no matching Stat member are dropped.
				if (!Enum.IsDefined(typeof(Stat), label)) continue;
				values[kv.Key][(Stat)label] = v;
				count++;
			}
		}
		pairs = Pairs = pairs + count;
		// pairs adds the kept node values to the option edits, while count covers only the node
		// values; more than 8000 of those in total fails even when each node stayed under its own
		// limit.
		if (count > MaxEntries) { error = "overlay is over the value limit"; return false; }
		// "0a1b2c3d" passes; "0A1B2C3D" fails on case, and a seven-character hash fails on length.
		if (version == null || baseHash == null || baseHash.Length != 8
			|| !baseHash.All(c => (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f')))
		{ error = "missing or malformed format/base hash"; return false; }
		error = null;
		return true;
	}
}
