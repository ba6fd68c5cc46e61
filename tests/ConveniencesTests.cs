/*
 * Checks that crafting takes the materials a player lacks from containers within the configured
 * hand reach. Chest builds a container at a given position holding a stack of wood. The test puts
 * one chest inside reach and one outside it, then consumes a requirement from a new player who
 * holds no wood.
 */
using System.Linq;
using PassiveTree;
using UnityEngine;
using Xunit;

[Collection("plug-in")]
public class ConveniencesTests
{
	static ItemDrop Wood => ObjectDB.instance.GetItemPrefab("Wood").GetComponent<ItemDrop>();

	static Container Chest(Vector3 at, int wood)
	{
		var c = new GameObject("chest").AddComponent<Container>();
		c.transform.position = at;
		var item = Wood.m_itemData.Clone();
		// Gives the item a new shared record with a stack cap of 50, so the cap is not set on the
		// record read from the prefab.
		item.m_shared = new ItemDrop.ItemData.SharedData { m_name = item.m_shared.m_name, m_maxStackSize = 50 };
		item.m_stack = wood;
		c.GetInventory().AddItem(item);
		return c;
	}

	[Fact]
	public void CraftingTakesWhatThePlayerLacksFromChestsInReach()
	{
		_ = Loaded.Plugin;
		var p = new GameObject("crafter").AddComponent<Player>();
		var near = Chest(new Vector3(1f, 0f, 0f), 5);
		// This chest sits one unit past the reach setting, so it must keep all 5 wood.
		var far = Chest(new Vector3(Plugin.ChestReachHand.Value + 1f, 0f, 0f), 5);
		string wood = Wood.m_itemData.m_shared.m_name;
		try
		{
			p.ConsumeResources(new[] { new Piece.Requirement { m_resItem = Wood, m_amount = 3 } }, 1);
			Assert.Equal(0, p.GetInventory().CountItems(wood));
			// The player has no wood, so all 3 come from the near chest, leaving 5 − 3 = 2.
			Assert.Equal(2, near.GetInventory().CountItems(wood));
			Assert.Equal(5, far.GetInventory().CountItems(wood));
		}
		finally { Object.Destroy(near.gameObject); Object.Destroy(far.gameObject); Object.Destroy(p.gameObject); }
	}
}
