/*
 * Writes a set of allocated points as a build code and reads it back against the live tree. A code
 * is the version label, a colon, then the node ids in ordinal order joined by commas, as in
 * "v5:a,b,root"; codes are written for the tree's current content version. A code without that
 * lead, or naming a node the tree lacks, does not decode and gives no version.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PassiveTree;

public static class BuildCodec
{
	/// <summary>
	/// Keeps only the points the index knows; a null index keeps them all.
	/// </summary>
	public static string Encode(IEnumerable<string> points, TreeIndex index)
		=> Version.Current.Label() + ":" + string.Join(",", points.Where(id => index == null || index.Has(id)).OrderBy(id => id, StringComparer.Ordinal));

	/// <summary>
	/// Takes a header-free code. On failure both the result and the version are null.
	/// </summary>
	public static List<string> Decode(string code, TreeIndex index, out Version version)
	{
		version = Version.Of(code);
		List<string> points = version == null ? null : code.Substring(code.IndexOf(':') + 1).Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
		if (points != null && points.All(index.Has)) return points;
		version = null;
		return null;
	}
}

/// <summary>
/// The tree content version a code was written for, labelled "v" and its number.
/// </summary>
public sealed class Version
{
	public readonly int Number;

	public Version(int number) => Number = number;

	public static Version Current => new Version(Tree.ContentVersion);

	public string Label() => "v" + Number;

	/// <summary>
	/// Reads the lead of a header-free code: "v5:..." gives 5, anything else null.
	/// </summary>
	public static Version Of(string body)
	{
		int colon = body?.IndexOf(':') ?? -1;
		return colon > 1 && body[0] == 'v' && int.TryParse(body.Substring(1, colon - 1), NumberStyles.None, CultureInfo.InvariantCulture, out int n) ? new Version(n) : null;
	}

	/// <summary>
	/// The label a code names, with or without its header, without needing the tree; null when it
	/// names none.
	/// </summary>
	public static string LookupLabel(string code) => Of(CharacterShare.Strip(code))?.Label();
}

/// <summary>
/// The node ids of the live tree, which codes are written and read against.
/// </summary>
public sealed class TreeIndex
{
	private readonly HashSet<string> ids;

	private TreeIndex(IEnumerable<string> ids) => this.ids = new HashSet<string>(ids, StringComparer.Ordinal);

	public bool Has(string id) => ids.Contains(id);

	/// <summary>
	/// Null while the tree has no nodes.
	/// </summary>
	public static TreeIndex Load() => Tree.Nodes.Count == 0 ? null : new TreeIndex(Tree.Nodes.Keys);
}

/// <summary>
/// The allocated points by node id. As text it is the code naming all of them.
/// </summary>
public sealed class Points : HashSet<string>
{
	public Points(IEnumerable<string> ids) : base(ids, StringComparer.Ordinal) { }

	public override string ToString() => BuildCodec.Encode(this, null);
}
