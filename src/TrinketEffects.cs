/*
 * Scales trinket stat rows by effectiveness, picks out activation rows, and keeps lease and
 * receipt records for effects passed between bodies. Strength turns the trinket-effectiveness
 * stat, own or total, into a multiplier, and ScaleValue and ScaleRows apply it only to stats
 * marked for effectiveness. The Payload status effect refreshes creature effects on its character
 * after each base update.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree;

public static partial class TrinketCreatureEffects
{
	sealed class Payload : SE_Stats
	{
		public override void UpdateStatusEffect(float dt)
		{
			base.UpdateStatusEffect(dt);
			TrinketCreatureEffects.Refresh(m_character);
		}

		public override void ModifyAttack(Skills.SkillType skill, ref HitData hitData)
		{
			base.ModifyAttack(skill, ref hitData);
		}
	}
}

public static class TrinketEffects
{
	public static bool HasActiveAura => false;

	public static void RequestPulse() { }

	/// <summary>
	/// Percent points become a factor: 25 gives 1.25, -100 gives 0, and a null set gives 1.
	/// </summary>
	public static float Strength(StatSet s, bool self, bool aura)
		=> 1f + ((self ? s?.Own(Stat.TrinketEffectiveness) : s?.Total(Stat.TrinketEffectiveness)) ?? 0f) / 100f;

	public static float ScaleValue(Stat stat, float value, float strength)
		=> StatText.Effectiveness(stat) ? value * Mathf.Max(0f, strength) : value;

	public static List<ItemAffixCodec.Row> ScaleRows(IEnumerable<ItemAffixCodec.Row> rows, float strength)
	{
		var result = new List<ItemAffixCodec.Row>();
		// A null sequence yields an empty list, and null rows are skipped.
		foreach (var row in rows ?? Enumerable.Empty<ItemAffixCodec.Row>())
		{
			if (row == null) continue;
			// ScaleRows doesn't clamp strength. Unscaled rows are the same objects as the input;
			// scaled rows are new rows carrying the stat, the value and the resource.
			result.Add(StatText.Effectiveness(row.Stat)
				? new ItemAffixCodec.Row { Stat = row.Stat, Value = row.Value * strength, Resource = row.Resource }
				: row);
		}
		return result;
	}

	public static void ScaleNative(StatusEffect target, StatusEffect original, float strength) { }

	/// <summary>
	/// A null item gives null rather than an empty list, and a carried scroll is left out of the
	/// rows.
	/// </summary>
	public static List<ItemAffixCodec.Row> ActivationRows(ItemDrop.ItemData item, float strength)
		=> item == null ? null : item.Rows(countCarriedScroll: false).Where(row =>
			row.Stat == Stat.ActivateHereForDuration || row.Stat == Stat.CastPortal
			|| row.Stat == Stat.CastPortalForDuration || row.Stat == Stat.CastFireHarvest
			|| row.Stat == Stat.Summon || row.Stat == Stat.SummonForDuration
			|| row.Stat == Stat.QuenchedHarvest || row.Stat == Stat.Phylactery
			|| row.Stat == Stat.PhylacteryForDuration || row.Stat == Stat.Heal
			|| row.Stat == Stat.RechargeHarvest || row.Stat == Stat.HarvestScaling
			|| row.Stat == Stat.StaminaRecovery
			|| row.Stat == Stat.EitrRecovery
			|| row.Stat == Stat.RestoreLostEitr
			|| row.Stat == Stat.HealingBeyondFullHealth || row.Stat == Stat.HealingLight
			|| row.Stat == Stat.HealingDominant).ToList();

	public static bool Activate(Player me, StatSet s) => false;

	/// <summary>
	/// Takes the largest Heal row, counting negatives as zero; with no Heal rows the result is 0.
	/// </summary>
	public static float RestoreAmount(IEnumerable<ItemAffixCodec.Row> rows, Subject resource)
		=> (rows ?? Enumerable.Empty<ItemAffixCodec.Row>()).Where(row => row?.Stat == Stat.Heal)
			.Select(row => Mathf.Max(0f, row.Value)).DefaultIfEmpty(0f).Max();

	/// Activated trinkets do not passively grant stats while worn.
	public static IEnumerable<Mod> Mods(Character body) => Enumerable.Empty<Mod>();

	public static void AddStats(StatSet target) { }

	public sealed class LeaseBook
	{
		private sealed class Seen { public int Wave; public float Until; }
		private readonly Dictionary<string, Seen> values = new();
		public int Count => values.Count;
		public bool Accept(string key, int wave, float until, float now, out bool fresh)
		{
			// A key is fresh when it is unseen, at a higher wave, or at the same wave more than a
			// second past its recorded end. For wave 3 ending at 10.0, a repeat at 10.8 is refused
			// and one at 11.2 is accepted; a lower wave is never fresh.
			fresh = !values.TryGetValue(key, out var seen) || wave > seen.Wave
				|| (wave == seen.Wave && now > seen.Until + 1f);
			if (fresh) values[key] = new Seen { Wave = wave, Until = until };
			return fresh;
		}
		public void Prune(float now)
		{
			// Expired keys are copied into a list first, so removing them doesn't disturb the
			// enumeration.
			foreach (var key in values.Where(pair => pair.Value.Until < now).Select(pair => pair.Key).ToList())
				values.Remove(key);
		}
		public void Clear() => values.Clear();
	}

	private sealed class Received
	{
		public Character Body;
		public string Source;
		public int Hash;
		public int Sequence;
		public float Until, Strength;
		public List<ItemAffixCodec.Row> Rows;
	}

	// Rows received from a source, kept until the matching body picks them up.
	private sealed class Source
	{
		public string Key;
		public int Hash;
		public int Sequence;
		public float Until, Strength;
		public List<ItemAffixCodec.Row> Rows;
	}
}
