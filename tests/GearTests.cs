/*
 * Tests gear behaviour on players built for each case. Prefab registers a minimal item prefab in
 * the object database when none of that name exists. Give adds one of that prefab to a player's
 * inventory. The tests cover upgrading a worn helmet and a bagged one, and per-frame
 * weightlessness of worn utility items. They also cover the tool bar under the HUD setting, the
 * trinket slot, the combined requirement formula, look-change refusals and reading an affix row.
 */
using System.Linq;
using PassiveTree;
using PassiveTree.Gear;
using UnityEngine;
using Xunit;
using ItemType = ItemDrop.ItemData.ItemType;
using State = PassiveTree.Gear.State;

[Collection("plug-in")]
public class GearTests
{
	/// A prefab of that name and type in the start's object database.
	static ItemDrop Prefab(string name, ItemType type)
	{
		_ = Loaded.Plugin;
		// An existing prefab is returned as it is, so repeated calls share one registration.
		if (ObjectDB.instance.GetItemPrefab(name)?.GetComponent<ItemDrop>() is { } known) return known;
		var drop = new GameObject(name).AddComponent<ItemDrop>();
		drop.m_itemData.m_shared = new() { m_name = "$item_" + name.ToLowerInvariant(), m_itemType = type };
		ObjectDB.instance.m_items.Add(drop.gameObject);
		// The registers are rebuilt after the add, so lookups by name, such as Give's AddItem,
		// find the new prefab.
		ObjectDB.instance.UpdateRegisters();
		return drop;
	}

	static ItemDrop.ItemData Give(Player p, string name, ItemType type)
	{
		Prefab(name, type);
		// Adds one item of the named prefab at quality 1 and variant 0, marked as crafted by this
		// player.
		return p.GetInventory().AddItem(name, 1, 1, 0, p.GetPlayerID(), p.GetPlayerName());
	}

	[Fact]
	public void UpgradingAWornHelmetKeepsTheUpgradeWornAndOneInTheBagStaysInTheBag()
	{
		var p = new GameObject("smith").AddComponent<Player>();
		var worn = Give(p, "HelmetBronze", ItemType.Helmet);
		var bag = Give(p, "HelmetBronze", ItemType.Helmet);
		p.EquipItem(worn);
		// The global GUI instance is saved here and put back at the end, so later tests see the
		// one they had.
		var before = InventoryGui.instance;
		var gui = new GameObject("InventoryGui").AddComponent<InventoryGui>();
		gui.m_craftRecipe = new Recipe { m_item = Prefab("HelmetBronze", ItemType.Helmet) };
		// Items are looked up again by grid position, because the upgraded item is read from the
		// inventory and not taken to be the same object as worn.
		ItemDrop.ItemData At(Vector2i pos) => p.GetInventory().GetAllItems().Single(i => i.m_gridPos.x == pos.x && i.m_gridPos.y == pos.y);

		gui.m_craftUpgradeItem = worn;
		gui.DoCrafting(p);
		var upgraded = At(worn.m_gridPos);
		// Upgrading the worn helmet gives quality 2, and the result is still equipped and still
		// the player's helmet.
		Assert.Equal((2, true), (upgraded.m_quality, upgraded.m_equipped));
		Assert.Same(upgraded, p.m_helmetItem);

		gui.m_craftUpgradeItem = bag;
		gui.DoCrafting(p);
		// Upgrading the copy in the bag raises it to quality 2 without equipping it, and the worn
		// helmet stays in place.
		Assert.Equal((2, false), (At(bag.m_gridPos).m_quality, At(bag.m_gridPos).m_equipped));
		Assert.Same(upgraded, p.m_helmetItem);
		Object.Destroy(gui.gameObject);
		Object.Destroy(p.gameObject);
		InventoryGui.instance = before;
	}

	[Fact]
	public void AFrameMakesWornUtilityItemsWeightlessAndShowsTheToolBarWhileTheHudIsOn()
	{
		var p = Player.m_localPlayer;
		var worn = Give(p, "BeltStrength", ItemType.Customization);
		var bag = Give(p, "RingWisp", ItemType.Customization);
		var copy = Give(p, "BeltStrength", ItemType.Customization);
		p.EquipItem(worn);
		try
		{
			Start.Frame();
			// Only the equipped belt weighs 0. The ring and the second belt in the bag keep a
			// weight of 1.
			Assert.Equal((0f, 1f, 1f), (worn.Weight(), bag.Weight(), copy.Weight()));
			Assert.True(ToolBar.Shown);
			// Turning the HUD setting off hides the bar on the next frame, and turning it back on
			// shows it again.
			Plugin.HudEnabled.Value = false;
			Start.Frame();
			Assert.False(ToolBar.Shown);
			Plugin.HudEnabled.Value = true;
			Start.Frame();
			Assert.True(ToolBar.Shown);
			p.UnequipItem(worn);
			Start.Frame();
			// After unequipping, one frame restores the belt's weight to 1.
			Assert.Equal(1f, worn.Weight());
		}
		finally
		{
			Plugin.HudEnabled.Value = true;
			p.UnequipItem(worn);
			p.GetInventory().RemoveItem(worn);
			p.GetInventory().RemoveItem(bag);
			p.GetInventory().RemoveItem(copy);
		}
	}

	[Fact]
	public void TheTrinketIsTheNinthSlot()
	{
		Assert.Equal(9, Trinkets.Slots);
		var p = new GameObject("jeweller").AddComponent<Player>();
		var trinket = Give(p, "TrinketBronze", ItemType.Trinket);
		// Both items are marked equipped directly, without EquipItem, so only the slot rule
		// decides which one counts as a worn trinket.
		Give(p, "BeltStrength", ItemType.Customization).m_equipped = true;
		trinket.m_equipped = true;
		Assert.Same(trinket, Assert.Single(Trinkets.Worn(p)));
		Object.Destroy(p.gameObject);
	}

	[Fact]
	public void FlatReductionsAddToTheBaselineOfTheCombinedRequirement()
	{
		// The flat reductions 20 and 30 sum to 50 and are added to the baseline of 100, giving
		// 100·100/150 ≈ 66.667, checked to 3 decimals.
		Assert.Equal(100f * 100f / 150f, Trinkets.CombinedRequirement(100f, new[] { 20f, 30f }), 3);
	}

	[Fact]
	public void AWornHelmetsRefusalReadsTheWornItemInEnglishAndTheUtilitySlotReadsItsBinding()
	{
		var p = new GameObject("wearer").AddComponent<Player>();
		p.m_playerID = 17;
		var helmet = Give(p, "HelmetBronze", ItemType.Helmet);
		var copy = Give(p, "HelmetBronze", ItemType.Helmet);
		var axe = Give(p, "AxeStone", ItemType.OneHandedWeapon);
		var belt = Give(p, "BeltStrength", ItemType.Customization);
		p.EquipItem(helmet);
		// The worn helmet is unlocked before the refusal checks below.
		Assert.True(State.Unlock(helmet));

		Assert.Null(State.Refusal(p, Slot.Helmet, copy));
		// The same axe gets a different refusal for the helmet slot than for the chest slot.
		Assert.Equal("You need runes to change a look.", State.Refusal(p, Slot.Helmet, axe));
		Assert.Equal("This item can't change its look.", State.Refusal(p, Slot.Chest, axe));
		Assert.True(State.Assign(p, Slot.Utility, belt));
		Assert.Null(State.Refusal(p, Slot.Utility, belt));
		// Clearing the utility binding keeps it from carrying over to other tests in this
		// collection.
		State.Clear(p, Slot.Utility);
		Object.Destroy(p.gameObject);
	}

	[Fact]
	public void AnAffixRowKeepsItsSourceAndResource()
	{
		var boots = new ItemDrop.ItemData();
		// The fields are split by '|': source, stat, value, form, an empty key, and the resource.
		boots.m_customData[ItemAffixes.Key] = "boots|Health|5|Flat||OfEitr";

		var row = Assert.Single(boots.Rows());
		Assert.Equal(("boots", Stat.Health, 5f, Subject.OfEitr), (row.Source, row.Stat, row.Value, row.Resource));
	}
}
