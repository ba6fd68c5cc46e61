/*
 * Keeps the player's saved builds in one in-memory list, read from library.yml under the BepInEx
 * config folder when the class is first used and rewritten whole by Save. Add, AddDraft, Rename,
 * Recode, Remove and Move edit that list by position through Get, then save it and raise Changed
 * when they change it. Sign and SetShowAuthor save without raising Changed. How many builds fit
 * depends on the local player's Journeys skill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;
using UnityEngine.UI;
using Logger = Jotunn.Logger;

namespace PassiveTree;

public static partial class BuildLibrary
{
	[Serializable]
	public class Entry
	{
		public string Name;

		public string Code;

		public string Version;

		public string Source;

		public string From;

		public string Author;

		public bool ShowAuthor;

		public long Added;
	}

	[Serializable]
	private class Store
	{
		public int Format;

		public List<Entry> Builds = new List<Entry>();

		public bool ShareAuthor;
	}

	public const int BaseCapacity = 4;

	public const int MaxCapacity = 15;

	/// <summary>
	/// Load runs during type initialization. shareAuthor has no initializer of its own, so the
	/// value Load writes through its out parameter is kept.
	/// </summary>
	private static readonly List<Entry> store = Load(Path, out shareAuthor);

	private static bool shareAuthor;

	/// <summary>
	/// Four slots plus the whole skill level, capped at 15: level 7.6 gives 4 + 7 = 11, and level
	/// 12 gives 15. With no local player it is 4.
	/// </summary>
	public static int Capacity => Math.Min(MaxCapacity, BaseCapacity + Mathf.FloorToInt(Player.m_localPlayer?.GetSkillLevel(Plugin.SkJourneys) ?? 0f));

	/// <summary>
	/// Uses the unrounded level: level 10.5 gives 14.5 &lt; 15, which is true, while level 11 gives
	/// false. With no player it is true.
	/// </summary>
	public static bool CanGrow => BaseCapacity + (Player.m_localPlayer?.GetSkillLevel(Plugin.SkJourneys) ?? 0) < MaxCapacity;

	public static bool Open => true;

	/// <summary>
	/// Reacts only to files whose name ends with library.yml, in any case, and disposes the watcher
	/// when the plugin disposes.
	/// </summary>
	public static void Watch()
	{
		Plugin.FileEvents events = new Plugin.FileEvents(Dir, delegate(string changed)
		{
			if (changed.EndsWith("library.yml", StringComparison.OrdinalIgnoreCase))
			{
				ApplyOnMain();
			}
		}, Plugin.BuildAfter);
		Plugin.OnDispose += delegate
		{
			events.Dispose();
		};
	}

	public static bool ShareAuthor => shareAuthor;

	public static bool CanSign => ZNet.instance != null && !ZNet.instance.IsServer();

	/// <summary>
	/// Returns the stored code with a header naming the current client, showing or hiding the
	/// author according to the library-wide shareAuthor flag.
	/// </summary>
	public static string Outgoing(Entry e)
	{
		if (e == null)
		{
			return null;
		}
		string author = BuildStats.ClientName(null);
		return CharacterShare.WithHeader(e.Code, author, shareAuthor, null, null);
	}

	public static bool Mine(Entry e)
	{
		if (e == null)
		{
			return false;
		}
		return CharacterShare.IsMine(e.Code, e.Author, BuildStats.ClientPlayerId(null));
	}

	public static void Sign(int index, bool on)
	{
		Entry e = Get(index);
		if (e == null)
		{
			return;
		}
		string current = e.Code;
		string want = on ? BuildStats.ClientName(null) : null;
		// When turning signing off, the header is stripped only if rebuilding it without an author
		// would change the code, and the code is replaced only if the stripped body differs from
		// the trimmed original. When turning it on, the author is rewritten only if it differs
		// from the one already in the header.
		if (!CharacterShare.WithHeader(current, want, shareAuthor, null, null).Equals(current) && want == null)
		{
			string body = CharacterShare.Strip(current);
			if (!body.Equals(current.Trim()))
			{
				e.Code = body;
			}
		}
		else if (want != null && want != CharacterShare.Author(current))
		{
			e.Code = CharacterShare.WithAuthor(current, want);
		}
		string author = (on ? BuildStats.ClientName(null) : null);
		e.Author = author?.Trim().Replace("|", "").Replace("\"", "").Replace("\n", " ").Replace("\r", " ");
		Save();
	}

	public static void SetShowAuthor(int index, bool on)
	{
		Entry entry = Get(index);
		if (entry != null)
		{
			entry.ShowAuthor = on;
			Save();
		}
	}

	public static event Action Changed;

	public static event Action<string, string, string, string> Adopted;

	public static IReadOnlyList<Entry> All => store;

	public static bool Full => store.Count >= Capacity;

	/// <summary>
	/// The entry at that position, or null outside the list.
	/// </summary>
	private static Entry Get(int index) => index >= 0 && index < store.Count ? store[index] : null;

	private static string Path => System.IO.Path.Combine(BepInEx.Paths.ConfigPath, "WelbeTix", "library.yml");

	private static string Dir => System.IO.Path.GetDirectoryName(Path);

	/// <summary>
	/// Returns an empty list, with share false, when the file is missing, unpacks to nothing or
	/// cannot be read.
	/// </summary>
	private static List<Entry> Load(string path, out bool share)
	{
		List<Entry> list = new List<Entry>();
		share = false;
		if (!File.Exists(path))
		{
			return list;
		}
		try
		{
			Store s = ValheimBinary.Unpack<Store>(File.ReadAllBytes(path), "PT_Library");
			if (s == null)
			{
				return list;
			}
			share = s.ShareAuthor;
			foreach (Entry b in s.Builds ?? new List<Entry>())
			{
				if (!string.IsNullOrWhiteSpace(b.Code))
				{
					// Entries with a blank code are dropped. A missing version is looked up from
					// the code, and the entry is kept only if it then has a version or a From
					// value.
					b.Version = (string.IsNullOrWhiteSpace(b.Version) ? Version.LookupLabel(b.Code) : b.Version);
					if (!string.IsNullOrWhiteSpace(b.Version) || !string.IsNullOrWhiteSpace(b.From))
					{
						list.Add(b);
					}
				}
			}
			return list;
		}
		catch (Exception ex)
		{
			// Entries read before the failure are still in the list and are returned.
			Logger.LogWarning("Build library did not load (" + ex.GetType().Name + ").");
			return list;
		}
	}

	/// <summary>
	/// Writes the whole list as format 1 together with shareAuthor. A failed write is only logged,
	/// so the in-memory change stays while the file does not change.
	/// </summary>
	private static void Save()
	{
		try
		{
			Directory.CreateDirectory(Dir);
			File.WriteAllBytes(Path, ValheimBinary.Pack(new Store
			{
				Format = 1,
				Builds = store,
				ShareAuthor = shareAuthor
			}, "PT_Library"));
		}
		catch (Exception ex)
		{
			Logger.LogWarning("Build library did not save (" + ex.GetType().Name + ").");
		}
	}

	/// <summary>
	/// Returns null when the tree is not loaded or decoding throws.
	/// </summary>
	public static string VersionOf(string code)
	{
		try
		{
			TreeIndex index = TreeIndex.Load();
			if (index == null)
			{
				return null;
			}
			string stripped = CharacterShare.Strip(code);
			BuildCodec.Decode(stripped, index, out Version v);
			return v.Label();
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// On success, returns the version with the name in brackets. On failure, returns a reason.
	/// Null means the library is full but CanGrow is still true.
	/// </summary>
	public static string Add(string name, string code, string source = "", string from = "", string author = null)
	{
		if (string.IsNullOrWhiteSpace(code))
		{
			return "there was no build there";
		}
		string use = (string.IsNullOrWhiteSpace(author) ? null : author.Trim());
		string stripped = CharacterShare.Strip(code);
		foreach (Entry held in store)
		{
			// Compares the header-free input with each stored code, its header stripped too.
			// Example: name " Tank " against a held entry labelled v3 gives "Tank (v3) is already
			// in your builds".
			if (CharacterShare.Strip(held.Code) == stripped)
			{
				string lead = (string.IsNullOrWhiteSpace(name) ? "" : (name.Trim().Replace("|", "").Replace("\"", "")
					.Replace("\n", " ")
					.Replace("\r", " ") + " ("));
				string close = (string.IsNullOrWhiteSpace(name) ? "" : ")");
				return lead + held.Version + close + " is already in your builds";
			}
		}
		if (store.Count >= Capacity)
		{
			if (!CanGrow)
			{
				return "your library is full (" + Capacity + ")";
			}
			return null;
		}
		Entry e = new Entry
		{
			Name = (string.IsNullOrWhiteSpace(name) ? null : name.Trim().Replace("|", "").Replace("\"", "")
				.Replace("\n", " ")
				.Replace("\r", " ")),
			Code = stripped,
			Version = VersionOf(code),
			Source = (string.IsNullOrWhiteSpace(source) ? null : source),
			From = (string.IsNullOrWhiteSpace(from) ? null : from),
			Author = use,
			Added = DateTime.UtcNow.Ticks
		};
		// The version is read from the code as given, so an unrecognised code is rejected before
		// anything is stored.
		if (string.IsNullOrWhiteSpace(e.Version))
		{
			return "that is not a valid code";
		}
		store.Add(e);
		Save();
		BuildLibrary.Changed?.Invoke();
		return e.Version + (e.Name == null ? "" : (" (" + e.Name + ")"));
	}

	/// <summary>
	/// Stores the currently allocated points as a new signed entry. Unlike Add, it does not check
	/// for duplicates.
	/// </summary>
	public static string AddDraft()
	{
		TreeIndex index = TreeIndex.Load();
		if (index == null)
		{
			return "the tree is not loaded yet";
		}
		if (store.Count >= Capacity)
		{
			if (!CanGrow)
			{
				return "your library is full (" + Capacity + ")";
			}
			return null;
		}
		string code = CharacterShare.WithAuthor(BuildCodec.Encode(Plugin.Points, index), BuildStats.ClientName(null));
		Entry e = new Entry
		{
			Name = null,
			Code = code,
			Version = Version.LookupLabel(code),
			Source = null,
			From = null,
			Author = BuildStats.ClientName(null),
			Added = DateTime.UtcNow.Ticks
		};
		store.Add(e);
		Save();
		BuildLibrary.Changed?.Invoke();
		return "stored as " + e.Version;
	}

	/// <summary>
	/// A blank name clears the name to null. Nothing is saved or announced when the cleaned name
	/// equals the current one.
	/// </summary>
	public static void Rename(int index, string name)
	{
		Entry e = Get(index);
		if (e != null)
		{
			string clean = (string.IsNullOrWhiteSpace(name) ? null : name.Trim().Replace("|", "").Replace("\"", "")
				.Replace("\n", " ")
				.Replace("\r", " "));
			if (clean != e.Name)
			{
				e.Name = clean;
				Save();
				BuildLibrary.Changed?.Invoke();
			}
		}
	}

	public static string Recode(int index, string text)
	{
		Entry e = Get(index);
		if (e == null)
		{
			return "that build is not in your library";
		}
		// The old author is carried into the rebuilt header only when the entry shows its author.
		string author = (e.ShowAuthor ? CharacterShare.Author(e.Code) : null);
		string clean = CharacterShare.Strip(text);
		string ver = VersionOf(clean);
		// An invalid code leaves the entry untouched. A valid one replaces the code and version
		// and clears From.
		if (string.IsNullOrWhiteSpace(ver))
		{
			return "that is not a valid code";
		}
		e.Code = CharacterShare.WithHeader(clean, author, shareAuthor: true, null, null);
		e.Version = ver;
		e.From = null;
		if (author != null)
		{
			e.Author = author;
		}
		Save();
		BuildLibrary.Changed?.Invoke();
		return e.Version;
	}

	public static void Remove(int index)
	{
		Entry e = Get(index);
		if (e != null)
		{
			store.Remove(e);
			Save();
			BuildLibrary.Changed?.Invoke();
		}
	}

	/// <summary>
	/// Both positions must lie inside the list or nothing happens. With four entries, Move(2, -1)
	/// makes the third entry second, while Move(0, -1) is ignored.
	/// </summary>
	public static void Move(int index, int by)
	{
		int to = index + by;
		if (index >= 0 && index < store.Count && to >= 0 && to < store.Count)
		{
			Entry e = store[index];
			store.RemoveAt(index);
			store.Insert(to, e);
			Save();
			BuildLibrary.Changed?.Invoke();
		}
	}
}
