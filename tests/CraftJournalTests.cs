/*
 * Exercises the crafting journal through the local player. FreshBoard makes a new CraftProgress
 * the current one and has the runtime issue catalog tasks into its free slots. Craft drives the
 * inventory GUI's crafting step with a recipe found by item name. The tests check task progress
 * and payouts, rerolls paid in eyes, and a save and load of the board, the points and the work
 * values.
 */
using System.Linq;
using PassiveTree;
using Xunit;

[Collection("plug-in")]
public class CraftJournalTests
{
	/// A new character's progress, with catalog tasks in its free slots.
	static CraftProgress FreshBoard()
	{
		_ = Loaded.Plugin;
		// The assignment inside the call makes the new progress current before any tasks are
		// issued into it.
		CraftWorkRuntime.IssueAll(CraftProgress.Current = new CraftProgress());
		return CraftProgress.Current;
	}

	static void Craft(string item)
	{
		InventoryGui.instance.m_craftRecipe = ObjectDB.instance.m_recipes.Find(r => r.m_item.name == item);
		InventoryGui.instance.DoCrafting(Player.m_localPlayer);
	}

	[Fact]
	public void CraftingTheAxeTwiceRetiresItsTaskAndEarnsItsRewardAndTaskPoints()
	{
		var cp = FreshBoard();
		var axe = cp.Journal.Tasks.Values.Single(a => a?.Event == "craft:AxeStone");
		Craft("Hammer");
		Craft("AxeStone");
		// After one AxeStone craft, its task has Done 1, the whole board's Done sum is 1 (the
		// Hammer craft counted for nothing), and no points are paid yet.
		Assert.Equal((1, 1, 0), (axe.Done, cp.Journal.Tasks.Values.Sum(a => a?.Done ?? 0), cp.Points));
		Craft("AxeStone");
		Assert.DoesNotContain(axe, cp.Journal.Tasks.Values);
		// The second craft retires the task and pays its reward plus the configured per-task
		// points, and it raises Blacksmith's completed count to 1.
		Assert.Equal((2, axe.Reward + Plugin.CraftTaskPoints.Value, 1), (axe.Done, cp.Points, cp.Journal.CompletedOf("Blacksmith")));
		// The retired task's key still maps to a task, so its slot was filled again.
		Assert.NotNull(cp.Journal.Tasks[axe.Task]);
	}

	[Fact]
	public void ARerollWithoutEyesIsRefusedAndOneWithThemTakesThePrice()
	{
		var cp = FreshBoard();
		var inventory = Player.m_localPlayer.GetInventory();
		var old = cp.Journal.Tasks["Blacksmith|G0"];
		// With no eyes in the inventory, the reroll returns Poor and the slot keeps its old task.
		Assert.Equal(CraftWorkRuntime.RerollResult.Poor, CraftWorkRuntime.Reroll(cp, "Blacksmith|G0"));
		Assert.Same(old, cp.Journal.Tasks["Blacksmith|G0"]);
		var eyes = new ItemDrop.ItemData { m_stack = 3 };
		(eyes.m_shared.m_name, eyes.m_shared.m_maxStackSize) = (CraftronMisc.Eye, 10);
		inventory.AddItem(eyes);
		try
		{
			// A global slot that the global board left empty has no task to replace.
			cp.Journal.IssueGlobal(null, 0, null, new[] { "*" }, _ => true, null);
			Assert.Equal(CraftWorkRuntime.RerollResult.NoTask, CraftWorkRuntime.Reroll(cp, "*|G1"));
			Assert.Equal(CraftWorkRuntime.RerollResult.Done, CraftWorkRuntime.Reroll(cp, "Blacksmith|G0"));
			// The price is taken out of the 3 eyes added above.
			Assert.Equal(3 - CraftWorkRuntime.RerollPrice(cp), inventory.CountItems(CraftronMisc.Eye));
			Assert.DoesNotContain(old, cp.Journal.Tasks.Values);
		}
		finally { inventory.RemoveItem(CraftronMisc.Eye, 10); }
	}

	[Fact]
	public void ASavedCharacterLoadsItsBoardPointsAndAnOlderWorkState()
	{
		var cp = FreshBoard();
		var player = Player.m_localPlayer;
		cp.Points = 4;
		cp.Journal.Tasks.Values.First(a => a != null).Done = 1;
		// A work state saved before schema 6 kept its keys bare.
		cp.Work.SchemaVersion = 5;
		cp.Work.Values["streak"] = 3;
		var saved = new ZPackage();
		player.Save(saved);
		player.Load(new ZPackage(saved.GetArray()));
		var loaded = CraftProgress.Current;
		// Loading replaces Current with a new instance, so the comparisons below are between two
		// separate objects.
		Assert.NotSame(cp, loaded);
		static System.Collections.Generic.List<(string, string, int, int)> Board(CraftProgress p) => p.Journal.Tasks.Where(t => t.Value != null).Select(t => (t.Key, t.Value.Event, t.Value.Done, t.Value.Count)).ToList();
		Assert.Equal(Board(cp), Board(loaded));
		// The bare "streak" key saved under schema 5 reads back as "cw.streak" with value 3, and
		// the points come back as 4.
		Assert.Equal((4, 3d), (loaded.Points, loaded.Work.Get("cw.streak")));
	}
}
