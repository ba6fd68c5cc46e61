/*
 * Treats the trinket as a ninth slot after the ordinary slots, and computes requirement
 * denominators under flat reductions. SoloRequirement applies one item's delta to a baseline.
 * CombinedRequirement folds several flat deltas in order and returns NaN as soon as any value, the
 * baseline included, is not flat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree;

/// Trinkets: the ninth equipment slot beside the ordinary eight.
public static class Trinkets
{
	sealed class EquipState { public ItemDrop.ItemData Kept; public float Before; }

	static NineSlot nine;
	public static bool Is(ItemDrop.ItemData item) => item?.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Trinket;

	/// <summary>
	/// The ordinary count is tree slots plus key drawers, and Slots adds one for the trinket.
	/// </summary>
	public static int OrdinarySlots => Progress.TreeSlots + Progress.KeyDrawers;
	public static int Slots => OrdinarySlots + 1;

	public static List<ItemDrop.ItemData> Worn(Player p) => nine.Equipped(p);
	public static bool HandOccupied => nine.AuxOccupied;

	/// A trinket's own reduction shrinks only its own denominator. The caller still
	/// asks whether the ordinary equipment denominator can support that reading.
	public static float SoloRequirement(float baseline, float itemDelta)
		=> baseline * baseline / Mathf.Max(0f, baseline + itemDelta);

	/// Consecutive flat reductions add to the shared baseline. A percentage in
	/// either the baseline or a delta has no exact combined denominator, so this
	/// returns NaN.
	public static float CombinedRequirement(float baseline, IEnumerable<float> itemDeltas)
	{
		float total = baseline, req = baseline;
		// The baseline must itself be flat before any delta is folded in.
		if (!StatText.Is(Stat.ReqModifier, StatFormat.Flat, total)) return float.NaN;
		foreach (var delta in itemDeltas ?? Array.Empty<float>())
		{
			if (!StatText.Is(Stat.ReqModifier, StatFormat.Flat, delta)) return float.NaN;
			// Each step computes baseline² / (total + delta) with the denominator clamped at zero. For
			// baseline 100 with deltas 20 then 30: 100·100/120 ≈ 83.33, then 100·100/150 ≈ 66.67.
			req = baseline * baseline / Mathf.Max(0f, total + delta);
			total += delta;
		}
		return req;
	}

	public static void Refresh() { }
}
