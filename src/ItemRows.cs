/*
 * Reads an item's affix rows: one row per mod that ItemAffixes reads off the item.
 */
using System.Collections.Generic;
using System.Linq;

namespace PassiveTree;

public static class ItemRows
{
	/// <summary>
	/// A fresh list with one row per mod, in the order ItemAffixes.Mods gives them. No scroll
	/// rows are kept on items yet, so countCarriedScroll has nothing to add or leave out.
	/// </summary>
	public static List<ItemAffixCodec.Row> Rows(this ItemDrop.ItemData item, bool countCarriedScroll = true)
		=> ItemAffixes.Mods(item).Select(mod => new ItemAffixCodec.Row { Mod = mod }).ToList();
}
