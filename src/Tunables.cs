/*
 * Lists the stats that carry default tuning values and reports their live values. The defaults are
 * read once from the scaled default table when the type loads. All pairs each stat with its live
 * value, For and Find build knobs from the default, and Of reads the live value back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree;

/// Every value this mod uses that a later server could change.
public static class Tunables
{
	static readonly Dictionary<Stat, float> defaults = DefaultTuning.ScaleRawValues();

	public static IEnumerable<Knob> All => defaults.Select(pair => new Knob(pair.Key, LiveKnobs.At(pair.Key)))
		.ToList();

	public static IEnumerable<Knob> For(Stat s)
	{
		if (!defaults.TryGetValue(s, out var value)) yield break;
		yield return new Knob(s, value);
	}

	public static bool Has(Stat s) => defaults.ContainsKey(s);
	public static Knob Find(string id)
		=> Enum.TryParse(id, out Stat s) && defaults.TryGetValue(s, out var value)
			? new Knob(s, value) : null;
	public static float Of(string id) => Find(id) is Knob k ? LiveKnobs.At(k.Owner) : 0f;
	/// <summary>
	/// Counts the tuned stats that currently have a live override.
	/// </summary>
	public static int Edited => defaults.Keys.Count(LiveKnobs.Overrides);

	/// Adopting values clears every live override.
	public static void Adopt(Dictionary<string, float> values) => LiveKnobs.Clear();

	public sealed class Knob
	{
		public readonly string Id, Title, Unit;
		public readonly float Base;
		public readonly Stat Owner;
		public readonly bool Pct;

		public Knob(Stat owner, float value)
		{
			(Id, Owner, Base) = (owner.ToString(), owner, defaults[owner]);
			// Percent-format stats get the "%" unit; all others have none.
			Pct = owner.Format() == StatFormat.Percent;
			Unit = Pct ? "%" : "";
			Title = TreeText.BalanceTitle(owner);
		}
	}
}
