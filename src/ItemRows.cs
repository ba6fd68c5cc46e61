/*
 * Reads an item's affix rows: the rows stored on the item under ItemAffixes.Key.
 */
using System.Collections.Generic;

namespace PassiveTree;

public static class ItemRows
{
	/// <summary>
	/// A fresh list of the stored rows in stored order, each with its source and resource. No
	/// scroll rows are kept on items yet, so countCarriedScroll has nothing to add or leave out.
	/// </summary>
	public static List<ItemAffixCodec.Row> Rows(this ItemDrop.ItemData item, bool countCarriedScroll = true)
		=> ItemAffixCodec.Decode(item.m_customData.GetValueOrDefault(ItemAffixes.Key));
}
