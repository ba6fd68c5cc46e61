using System.Collections.Generic;
using System.Linq;
using PassiveTree;
using Xunit;

[Collection("plug-in")]
public class TreeTests
{
	static Node Add(string id, NodeSize size, params string[] links)
	{
		var n = new Node { Id = id, Size = size, Links = links.ToList(), Mods = new List<Mod> { Mod.If(Condition.Night, Mod.Pct(Stat.MoveSpeed, 20f)) } };
		Tree.Nodes[id] = n;
		return n;
	}

	[Fact]
	public void AnAllocationIsReadBackByTheTreeAndItsPoints()
	{
		_ = Loaded.Plugin;
		var near = Add("t_near", NodeSize.Travel, Tree.RootId);
		var far = Add("t_far", NodeSize.Travel, "t_near");
		near.Options = new List<NodeOption> { new() { Name = "a", Id = "opt_a" }, new() { Name = "b", Id = "opt_b" } };
		try
		{
			Assert.True(TreeAreas.Visible(near));
			Assert.False(TreeAreas.Visible(far));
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
			var areas = TreeAreas.All(Progress.Current).Where(a => a.Source.StartsWith("t_jewel@")).ToList();
			var chip = areas.Single(a => a.Source == "t_jewel@chip");
			var strong = areas.Single(a => a.Source == "t_jewel@strong");
			Assert.Equal((Jewels.Kind.Blue, Jewels.Kind.Red), (chip.Jewel, strong.Jewel));
			Assert.True(TreeAreas.Affects(chip, n));
			// A red area of a Strong option applies only on a diamond node.
			Assert.False(TreeAreas.Affects(strong, n));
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
		Assert.Equal("Swift. +20% MoveSpeed while Night", n.Description);
	}

	[Fact]
	public void StatsFromOthersCountInTheTotalOnly()
	{
		var s = new StatSet();
		s.Add(Stat.Heal, 5f);
		s.Add(Stat.Heal, 3f, fromOthers: true);
		Assert.Equal((5f, 8f), (s.Own(Stat.Heal), s.Total(Stat.Heal)));
	}

	[Fact]
	public void SubjectsAreCopiedByValue()
	{
		var a = new Subjects();
		a.Add(Subject.Melee);
		var b = a;
		b.Add(Subject.Area);
		Assert.True(a.Has(Subject.Melee) && b.Has(Subject.Melee));
		Assert.False(a.Has(Subject.Area));
		Assert.True(b.Has(Subject.Area));
	}
}
