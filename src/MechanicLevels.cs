/*
 * The trade mechanic levels read from a stat set, and the knowledge values last written from them.
 * Read takes every knowledge stat the set holds as a whole level; Write hands the levels back so
 * the set totals them again. RemoveValue and WriteValue report whether the kept value changed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree;

/// Mechanic levels of one stat set, with the knowledge values written from them.
public sealed class MechanicLevels
{
	/// The stats that carry a mechanic's knowledge level; none yet.
	public static readonly Stat[] Knowledge = new Stat[0];

	private readonly Dictionary<Stat, int> levels = new();
	private readonly Dictionary<Stat, int> values = new();

	/// Step of the stride mechanic; 0 until a level sets it.
	public float StrideStep { get; private set; }

	public int Count => levels.Count;

	public void Clear() => levels.Clear();

	/// Takes each knowledge stat the set holds, rounded down to a whole level.
	public void Read(StatSet s)
	{
		foreach (Stat key in Knowledge)
		{
			int level = Mathf.FloorToInt(s.Total(key));
			if (level != 0) levels[key] = level;
		}
	}

	/// The level read for a stat, 0 when it has none.
	public int Read(Stat key) => levels.TryGetValue(key, out int v) ? v : 0;

	/// Drops kept values of stats no longer read.
	public void DropUnread()
	{
		var gone = new List<Stat>();
		foreach (Stat key in values.Keys) if (!levels.ContainsKey(key)) gone.Add(key);
		foreach (Stat key in gone) values.Remove(key);
	}

	public bool RemoveValue(Stat key) => values.Remove(key);

	public bool WriteValue(Stat key, int level)
	{
		if (values.TryGetValue(key, out int was) && was == level) return false;
		values[key] = level;
		return true;
	}

	/// Adds to the set whatever it lacks of each level, so its totals match the levels again.
	public void Write(StatSet s)
	{
		foreach (var kv in levels)
		{
			float lack = kv.Value - Mathf.FloorToInt(s.Total(kv.Key));
			if (lack != 0) s.Add(kv.Key, lack);
		}
	}

	/// Rows the levels fill, at most TradeMechanics.MaxRows.
	public int Rows(StatSet s) => Mathf.Min(Count, TradeMechanics.MaxRows);
}
