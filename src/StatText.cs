/*
 * Says how each stat reads. StatFormat is the two ways a stat value is written: flat points or
 * percent points. Format gives a stat's format: the stats named ...Percent and the two
 * effectiveness stats are percent, every other stat is flat. StatText.Is compares a stat's format,
 * Effectiveness marks the stats that trinket effectiveness scales, and Names gives every stat its
 * enum name as its known-text label.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PassiveTree;

public enum StatFormat { Flat, Percent }

public static class StatFormats
{
	/// <summary>
	/// HealthPercent, StaminaPercent, EitrPercent, FoodEffectiveness and TrinketEffectiveness are
	/// percent points (25 means 25%); all other stats, ReqModifier included, are flat.
	/// </summary>
	public static StatFormat Format(this Stat stat)
		=> stat.ToString().EndsWith("Percent", StringComparison.Ordinal)
			|| stat == Stat.FoodEffectiveness || stat == Stat.TrinketEffectiveness
			? StatFormat.Percent : StatFormat.Flat;
}

public static class StatText
{
	/// <summary>
	/// Every stat, None included, mapped to its enum name, so Names[Stat.Heal] is "Heal".
	/// </summary>
	public static readonly IReadOnlyDictionary<Stat, string> Names =
		Enum.GetValues(typeof(Stat)).Cast<Stat>().Distinct().ToDictionary(stat => stat, stat => stat.ToString());

	/// <summary>
	/// True when the stat is written in the given format; the value is read in the stat's own
	/// format, so it does not change the answer.
	/// </summary>
	public static bool Is(Stat stat, StatFormat format, float value) => stat.Format() == format;

	/// <summary>
	/// Trinket effectiveness scales every stat except None, the two effectiveness stats and
	/// ReqModifier, which size effects and requirements rather than being effects themselves.
	/// </summary>
	public static bool Effectiveness(Stat stat)
		=> stat != Stat.None && stat != Stat.FoodEffectiveness
			&& stat != Stat.TrinketEffectiveness && stat != Stat.ReqModifier;
}
