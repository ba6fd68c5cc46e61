/*
 * The default tuning table. Raw lists each tuned stat's default; ScaleRawValues gives a fresh
 * copy of it for Tunables.
 */
using System.Collections.Generic;

namespace PassiveTree;

public static class DefaultTuning
{
	public static readonly Dictionary<Stat, float> Raw = new();

	public static Dictionary<Stat, float> ScaleRawValues() => new(Raw);
}
