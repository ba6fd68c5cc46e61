/*
 * Live overrides of tuned stats. At reads the override, or the default when there is none;
 * Overrides says whether a stat has one; Clear drops them all.
 */
using System.Collections.Generic;

namespace PassiveTree;

public static class LiveKnobs
{
	static readonly Dictionary<Stat, float> overrides = new();

	public static float At(Stat s) => overrides.TryGetValue(s, out var v) ? v
		: DefaultTuning.Raw.TryGetValue(s, out var d) ? d : 0f;

	public static bool Overrides(Stat s) => overrides.ContainsKey(s);

	public static void Clear() => overrides.Clear();
}
