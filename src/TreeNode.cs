/*
 * Models the passive tree: Node is one point with a position, links, mods and optional choices,
 * and NodeOption is one of those choices. Both render their headline three ways: Title
 * unlocalized, Told localized, and Text localized and lowercased. Reserved, Closed, Description
 * and DisplayCategory read the current progress, so their results change with the active
 * character.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using static UnityEngine.Mathf;
using static PassiveTree.Branch;
using Random = System.Random;

namespace PassiveTree;

/// One choice on a node of the passive tree.
public class NodeOption
{
	public string Name, Extra, Icon, Id;
	public List<Mod> Mods;
	public bool Broken;   // present but withheld: no effect, no jewel ring
	public bool Craft;    // eligible only under crafting

	/// <summary>
	/// A null name becomes "", which Closed treats as having no key.
	/// </summary>
	public string OptKey => Name ?? "";

	/// The one-line tooltip headline of a choice option.
	public string Title => Name == null ? "choice option"
		: Extra == null ? Name
		: $"{Name} — {Extra}";

	public string Told => Name == null ? TreeWords.Say(TreeWords.Key("Choice"))
		: Extra == null ? TreeWords.Say(Name)
		: TreeWords.Say(Name) + " — " + TreeWords.Say(Extra);

	public string Text => Name == null ? TreeWords.Say("$tree_choice").ToLower(CultureInfo.CurrentCulture)
		: Extra == null ? TreeWords.Say(Name).ToLower(CultureInfo.CurrentCulture)
		: (TreeWords.Say(Name) + " — " + TreeWords.Say(Extra)).ToLower(CultureInfo.CurrentCulture);

	/// Reserved by another node (not chosen by you).
	public bool Reserved
	{
		get
		{
			var p = Progress.Current;
			// Reserved means some node has claimed this option's id while that id is not among the
			// taken nodes.
			return p != null && Id != null && p.Claimed.Contains(Id) && !p.Nodes.Contains(Id);
		}
	}

	/// Some option on this node is chosen, so this option can no longer be.
	public bool Closed
	{
		get
		{
			var p = Progress.Current;
			if (p == null || OptKey == "") return false;
			// Options hold no back-reference, so the owning node is found by scanning every node
			// for this exact option object.
			var key = Tree.Nodes.Values.FirstOrDefault(n =>
				n.Options != null && n.Options.Contains(this))?.Id;
			// Closed only when the owning node has a recorded pick that differs from this option's
			// key; the picked option itself is not closed.
			return key != null && p.Options.TryGetValue(key, out var pick) && pick != OptKey;
		}
	}
}

/// One point on the passive tree.
public class Node
{
	public string Id, Name, Extra, Icon, Category, NameKey;
	public int Sig;
	public NodeSize Size;
	public Branch Branch;
	public Vector2 Pos;
	public List<Mod> Mods;          // null = no effect
	public List<string> Links;      // adjacency
	public List<NodeOption> Options; // 2+ choices = pick one
	public bool MasteryNotable;     // notable that unlocks its mastery
	public List<string> MasteryUnlocks; // what taking it can reveal
	public string MasteryId;             // the mastery it belongs to
	public int DefaultChoice = -1;  // -1 = no default choice
	public bool Broken;             // present but withheld: no effect, no ring, untakeable
	public List<string> Tags, TopicTerms;  // search/topic channels

	public bool IsMastery => Size == NodeSize.Mastery;
	public bool IsMasteryNotable => MasteryNotable;
	/// <summary>
	/// Any size above Mastery counts as a diamond, so this depends on the declared order of
	/// NodeSize.
	/// </summary>
	public bool IsDiamond => Size > NodeSize.Mastery;
	public bool IsSmall => Size == NodeSize.Small;

	/// No effect and no options.
	public bool Empty => Mods == null && Options == null;

	public string Title => Name ?? "tree_notable".Localize();

	public string Told => Name == null ? TreeWords.Say("Choice")
		: Extra == null ? TreeWords.Say(Name)
		: TreeWords.Say(Name) + " — " + TreeWords.Say(Extra);

	public string Description
	{
		get
		{
			var p = Progress.Current;
			// Empty nodes read as keystones, and option nodes show only their headline.
			if (Empty) return "tree_keystone".Localize();
			if (Options != null) return Told;
			// Mods tied to a pick, and their timing lines, are listed only when they match the
			// current pick; with no progress, every mod is listed.
			var listed = Mods.Where(m => p == null || m.Pick == null || m.Pick == p.Pick).ToList();
			var lines = listed.Select(m => Trunk.Describe(m, targets: p?.For)).ToList();
			foreach (var m in listed)
				if (m.Timing != null) lines.Add(Trunk.Timing.Describe(m.Timing));
			var told = string.Join(". ", lines);
			// The headline leads and is joined to the mod lines with ". "; an empty headline
			// leaves just the lines.
			return Told != "" ? Told + ". " + told : told;
		}
	}

	/// The card's top line: the node's own category, else a note on the reader's choice.
	public string DisplayCategory
	{
		get
		{
			if (Category != null) return Category.Localize();
			if (Options == null || Progress.Current == null) return null;
			var pick = Progress.Current.Pick;
			// Without its own category, an option node is labelled "you chose" only when the
			// current pick matches one of its option keys.
			return pick != null && Options.Any(o => o.OptKey == pick) ? TreeWords.Say("YouChose") : null;
		}
	}

	/// <summary>
	/// Unnamed nodes use TopicTerms, and named nodes use their tags followed by the name.
	/// </summary>
	public List<string> Topics => Name == null ? TopicTerms
		: Tags == null ? new List<string> { Name }
		: Tags.Concat(new[] { Name }).ToList();
}
