/*
 * Checks two behaviours of the patched game. UpdateRegisters drops null and destroyed entries from
 * the object database's item list, while Wood can still be found. The plug-in's postfix on the
 * six-argument Inventory.AddItem is installed under its GUID and still lets a crafting add place
 * the item in the inventory.
 */
using System.Linq;
using HarmonyLib;
using PassiveTree;
using UnityEngine;
using Xunit;

[Collection("plug-in")]
public class ReportsTests
{
	[Fact]
	public void RegistersDropDeadPrefabsAndKeepLiveOnes()
	{
		_ = Loaded.Plugin;
		var db = ObjectDB.instance;
		var gone = new GameObject("Gone");
		Object.Destroy(gone);
		db.m_items.Add(null);
		db.m_items.Add(gone);
		// Both a null entry and a destroyed object are in the list when the registers are rebuilt.
		db.UpdateRegisters();
		Assert.DoesNotContain(db.m_items, go => go == null);
		Assert.NotNull(db.GetItemPrefab("Wood"));
	}

	[Fact]
	public void CraftingAddRunsThePatchAndStillGivesTheItem()
	{
		_ = Loaded.Plugin;
		var add = AccessTools.Method(typeof(Inventory), nameof(Inventory.AddItem), new[] { typeof(string), typeof(int), typeof(int), typeof(int), typeof(long), typeof(string) });
		// The postfix is matched by its owner and by the name of its declaring patch class.
		Assert.Contains(Harmony.GetPatchInfo(add).Postfixes, p => p.owner == Plugin.GUID && p.PatchMethod.DeclaringType.Name == "Inventory_AddItem_Craft");

		var before = InventoryGui.instance;
		var gui = new GameObject("gui").AddComponent<InventoryGui>();
		try
		{
			// A craft recipe for Wood is active, so the add below happens while crafting.
			gui.m_craftRecipe = ScriptableObject.CreateInstance<Recipe>();
			gui.m_craftRecipe.m_item = ObjectDB.instance.GetItemPrefab("Wood").GetComponent<ItemDrop>();
			var p = new GameObject("p").AddComponent<Player>();
			var item = p.GetInventory().AddItem("Wood", 1, 1, 0, p.GetPlayerID(), p.GetPlayerName());
			Assert.Contains(item, p.GetInventory().GetAllItems());
		}
		finally { InventoryGui.instance = before; }
	}
}
