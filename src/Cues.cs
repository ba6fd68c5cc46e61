/*
 * Item and node cue lookups. IconSemantics maps a tree Node to a string. Influences keeps one
 * shared list of Def entries, with a Key constant, lookup by id, per-prefab fixing, and per-item
 * read and add operations.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree
{
	internal static class IconSemantics
	{
		public static string Resolve(Node n)
		{
			throw null;
		}
	}

	public static class Influences
	{
		/// <summary>
		/// readonly fixes only the reference: entries can still be added to or removed from this
		/// list through it.
		/// </summary>
		public static readonly List<Def> All;
		public const string Key = "pt.influence";

		public static Def Find(string id)
		{
			throw null;
		}

		public static void Fix(string prefab, string id)
		{
			throw null;
		}

		public static List<Def> Of(ItemDrop.ItemData item)
		{
			throw null;
		}

		public static void Add(ItemDrop.ItemData item, string id)
		{
			throw null;
		}

		/// <summary>
		/// Sealed: no subclass can extend it. Each entry holds an id, a name, a colour and two
		/// style strings, with Shown read as a derived string.
		/// </summary>
		public sealed class Def
		{
			public string Id;
			public string Name;
			public Color Color;
			public string Background;
			public string Style;

			public string Shown
			{
				get
				{
					throw null;
				}
			}
		}
	}
}
