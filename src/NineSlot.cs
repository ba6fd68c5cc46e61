/*
 * The ninth equipment slot: the trinkets a player wears, and whether the auxiliary (left) hand of
 * the local player holds an item.
 */
using System.Collections.Generic;
using System.Linq;

namespace PassiveTree;

/// A struct, so the default value Trinkets keeps is ready to use.
public struct NineSlot
{
	/// <summary>
	/// A fresh list of the equipped trinkets in the player's inventory, in inventory order.
	/// </summary>
	public List<ItemDrop.ItemData> Equipped(Player p)
		=> p.GetInventory().GetAllItems().Where(item => item.m_equipped && Trinkets.Is(item)).ToList();

	/// <summary>
	/// True when a local player exists and holds an item in the left hand.
	/// </summary>
	public bool AuxOccupied => Player.m_localPlayer != null && Player.m_localPlayer.GetLeftItem() != null;
}
