/*
 * One tree the window can show, the passive one or the craft one: where a node's portal lies,
 * which sockets stand empty, the oath's outcome, and the options a node offers grouped by the
 * attribute they raise.
 */
using System.Collections.Generic;
using System.Linq;
using PassiveTree;

public class CraftTree
{
    public readonly bool IsCraft;
    /// The outcome of the last oath, or null before one is sworn.
    public string OathOutcome;
    public readonly Dictionary<string, Location> Locations = new Dictionary<string, Location>();
    /// Socket ids that hold a jewel.
    public readonly HashSet<string> Filled = new HashSet<string>();

    public CraftTree(bool craft) { IsCraft = craft; }

    public class CNode { public string Id; public Node Node; }
    public class Chunk { public string Key; public List<string> Nodes = new List<string>(); }
    public sealed class Location { public string Zone; public bool IsDebug; }
    public sealed class Group { public string Attribute; }
    public sealed class Option { public NodeOption Opt; public Group Group; }

    /// Null for a node whose portal is nowhere.
    public Location LocationOf(string id) => id != null && Locations.TryGetValue(id, out var l) ? l : null;

    public bool IsVacant(string id) => !Filled.Contains(id);

    /// A node's options in order; the group's attribute is the stat of the option's first mod,
    /// null for an option without mods.
    public static List<Option> Options(Node n) => (n.Options ?? new List<NodeOption>())
        .Select(o => new Option { Opt = o, Group = new Group { Attribute = o.Mods?.FirstOrDefault()?.Stat.ToString() } })
        .ToList();
}

/// Set helpers the tree window reads without a prefix; none are needed yet.
public static class ItemSets
{
}
