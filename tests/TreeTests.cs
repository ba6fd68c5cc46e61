/*
 * xUnit tests of the passive tree: most add temporary nodes to the shared Tree.Nodes dictionary,
 * allocate or inspect them through Progress, TreeAreas, NodeUpdatePolicy and Tree, and then remove
 * them in finally blocks. This cleanup lets later tests in the same "plug-in" collection see the
 * tree as it was. Several tests read Loaded.Plugin first, before touching the tree. Other tests
 * check plain value types on their own: a node's description, a StatSet and Subjects.
 */
using System.Collections.Generic;
using System.Linq;
using PassiveTree;
using Xunit;

[Collection("plug-in")]
public class TreeTests
{
	/// <summary>
	/// Registers the node under its id in the global Tree.Nodes, replacing any entry with that id,
	/// so each caller has to remove it afterwards.
	/// </summary>
	static Node Add(string id, NodeSize size, params string[] links)
	{
		// Every node made here carries the same Night-conditional 20% MoveSpeed mod.
		var n = new Node { Id = id, Size = size, Links = links.ToList(), Mods = new List<Mod> { Mod.If(Condition.Night, Mod.Pct(Stat.MoveSpeed, 20f)) } };
		Tree.Nodes[id] = n;
		return n;
	}

	[Fact]
	public void AnAllocationIsReadBackByTheTreeAndItsPoints()
	{
		_ = Loaded.Plugin;
		// near links to the root and far links only to near, so far should become visible only
		// once near is allocated.
		var near = Add("t_near", NodeSize.Travel, Tree.RootId);
		var far = Add("t_far", NodeSize.Travel, "t_near");
		near.Options = new List<NodeOption> { new() { Name = "a", Id = "opt_a" }, new() { Name = "b", Id = "opt_b" } };
		try
		{
			Assert.True(TreeAreas.Visible(near));
			Assert.False(TreeAreas.Visible(far));
			// Allocating with the option named "b" is expected to claim that option's Id, "opt_b".
			Progress.Current.Allocate("t_near", "b");
			Assert.True(TreeAreas.Visible(far));
			Assert.Contains("opt_b", Progress.Current.Claimed);
			Assert.Contains("t_near", Plugin.Points);
		}
		finally { Tree.Nodes.Remove("t_near"); Tree.Nodes.Remove("t_far"); Progress.Current.Nodes.Remove("t_near"); }
	}

	[Fact]
	public void AJewelOptionMakesAnAreaThatAffectsOnlyItsOwnKindOfNode()
	{
		_ = Loaded.Plugin;
		var n = Add("t_jewel", NodeSize.Small, Tree.RootId);
		n.Options = new List<NodeOption> { new() { Name = "chip", Id = Jewels.Chip }, new() { Name = "strong", Id = Jewels.Strong } };
		try
		{
			// Option areas are named as node id, '@' and option name, so this filter keeps only
			// this node's areas.
			var areas = TreeAreas.All(Progress.Current).Where(a => a.Source.StartsWith("t_jewel@")).ToList();
			var chip = areas.Single(a => a.Source == "t_jewel@chip");
			var strong = areas.Single(a => a.Source == "t_jewel@strong");
			// A Chip option gives a blue area and a Strong option a red one.
			Assert.Equal((Jewels.Kind.Blue, Jewels.Kind.Red), (chip.Jewel, strong.Jewel));
			Assert.True(TreeAreas.Affects(chip, n));
			// A red area of a Strong option applies only on a diamond node.
			Assert.False(TreeAreas.Affects(strong, n));
			// Once the node's size is Travel, the red area applies, and the node is its only
			// member.
			n.Size = NodeSize.Travel;
			Assert.True(TreeAreas.Affects(strong, n));
			Assert.Equal(new[] { n }, TreeAreas.Members(strong));
		}
		finally { Tree.Nodes.Remove("t_jewel"); }
	}

	[Fact]
	public void ANodeCardWordsItsConditionalMods()
	{
		var n = new Node { Id = "t_card", Name = "Swift", Mods = new List<Mod> { Mod.If(Condition.Night, Mod.Pct(Stat.MoveSpeed, 20f)) } };
		// The description joins the name and each mod, worded as "+value% Stat while Condition".
		Assert.Equal("Swift. +20% MoveSpeed while Night", n.Description);
	}

	[Fact]
	public void StatsFromOthersCountInTheTotalOnly()
	{
		var s = new StatSet();
		s.Add(Stat.Heal, 5f);
		s.Add(Stat.Heal, 3f, fromOthers: true);
		// Own sees only the 5; Total adds the 3 from others, giving 8.
		Assert.Equal((5f, 8f), (s.Own(Stat.Heal), s.Total(Stat.Heal)));
	}

	[Fact]
	public void SubjectsAreCopiedByValue()
	{
		var a = new Subjects();
		a.Add(Subject.Melee);
		// Subjects is copied on assignment, so adding Area to b leaves a unchanged while both keep
		// Melee.
		var b = a;
		b.Add(Subject.Area);
		Assert.True(a.Has(Subject.Melee) && b.Has(Subject.Melee));
		Assert.False(a.Has(Subject.Area));
		Assert.True(b.Has(Subject.Area));
	}

	/// Saves and loads the local player through the game's Player.Save and Player.Load.
	static Progress SaveAndLoad()
	{
		// The saved bytes are copied into a fresh package, so Load reads a separate buffer from
		// the one Save wrote.
		var saved = new ZPackage();
		Player.m_localPlayer.Save(saved);
		Player.m_localPlayer.Load(new ZPackage(saved.GetArray()));
		return Progress.Current;
	}

	[Fact]
	public void ASavedAllocationLoadsWithItsPicksAndLosesWhatHungOffARemovedNode()
	{
		_ = Loaded.Plugin;
		// Kept so the finally block can restore the shared progress.
		var before = Progress.Current;
		var keen = Add("t_keen", NodeSize.Notable, Tree.RootId);
		keen.Options = new List<NodeOption> { new() { Name = "edge", Mods = new List<Mod> { Mod.Pct(Stat.MoveSpeed, 5f) } }, new() { Name = "guard", Mods = new List<Mod> { Mod.Pct(Stat.MoveSpeed, 3f) } } };
		Add("t_swift", NodeSize.Small, Tree.RootId);
		Add("t_deep", NodeSize.Small, "t_keen");
		try
		{
			// A fresh Progress ensures that only this test's allocations are saved.
			Progress.Current = new Progress();
			foreach (var id in new[] { "t_swift", "t_deep" }) Progress.Current.Allocate(id);
			Progress.Current.Allocate("t_keen", "guard");
			var loaded = SaveAndLoad();
			// Sorted before comparing, because the test checks membership and not order.
			Assert.Equal(new[] { "t_deep", "t_keen", "t_swift" }, loaded.Nodes.OrderBy(x => x));
			Assert.Equal("guard", loaded.Options["t_keen"]);

			// On a tree without the first node, the node that hung off it goes with it.
			Tree.Nodes.Remove("t_keen");
			// t_deep links only to t_keen, so it drops out with it; t_swift still reaches the
			// root.
			Assert.Equal(new[] { "t_swift" }, SaveAndLoad().Nodes);
		}
		finally { Progress.Current = before; foreach (var id in new[] { "t_keen", "t_swift", "t_deep" }) Tree.Nodes.Remove(id); }
	}

	[Fact]
	public void ACharacterWithNothingOrGarbageSavedLoadsAnEmptyAllocation()
	{
		_ = Loaded.Plugin;
		Assert.Empty(Progress.Load(new Dictionary<string, string>()).Nodes);
		// Malformed data under both save keys must still load as an empty allocation rather than
		// throw.
		Assert.Empty(Progress.Load(new Dictionary<string, string> { [Progress.Key] = "{oops", [NodeUpdatePolicy.SaveKey] = "x=y;;=" }).Nodes);
	}

	[Fact]
	public void HidingALinkBetweenTwoNodesThatListEachOtherRemovesBothDirections()
	{
		// Each node lists the other, so one Hide call has to clear both link lists.
		var a = Add("t_a", NodeSize.Small, "t_b");
		var b = Add("t_b", NodeSize.Small, "t_a");
		try
		{
			// The finally block removes the hidden pair under the key "t_a~t_b".
			Tree.Hide("t_a", "t_b");
			Assert.Empty(a.Links.Concat(b.Links));
		}
		finally { Tree.Nodes.Remove("t_a"); Tree.Nodes.Remove("t_b"); Tree.HiddenLinks.Remove("t_a~t_b"); }
	}

	[Fact]
	public void ARemovedPortalRecordMovesOntoANodeWithoutOptionsOrOntoItsEntranceOption()
	{
		_ = Loaded.Plugin;
		Add("t_plain", NodeSize.Small, Tree.RootId);
		Add("t_door", NodeSize.Small, Tree.RootId).Options = new List<NodeOption> { new() { Name = "Stay" }, new() { Name = "Discover a dungeon entrance" } };
		var allocated = new HashSet<string> { "t_plain", "t_door" };
		// -1 marks a node without options; 0 is the index of the door's first option.
		var choices = new Dictionary<string, int> { ["t_plain"] = -1, ["t_door"] = 0 };
		try
		{
			NodeUpdatePolicy.Restore(NodeUpdatePolicy.Esc("t_plain=r1;0;Plain;118;0") + ";" + NodeUpdatePolicy.Esc("t_door=r1;0;Door;118;0"), null, true, allocated, choices);
			// The plain node gets RemovedChoice, the door moves to option 1, its entrance option,
			// and both nodes stay allocated.
			Assert.Equal((NodeUpdatePolicy.RemovedChoice, 1, 2), (choices["t_plain"], choices["t_door"], allocated.Count));
		}
		finally { Tree.Nodes.Remove("t_plain"); Tree.Nodes.Remove("t_door"); }
	}
}
