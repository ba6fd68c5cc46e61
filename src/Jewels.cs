/*
 * The jewels a tree option can carry: a Chip option gives a blue area, a Strong option a red one,
 * and the gates listed in ByGate give an area of their own kind. Of names the gem an option id
 * stands for.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree;

public static class Jewels
{
	public enum Kind
	{
		Jewels,
		Blue,
		Red
	}

	public sealed class Gem
	{
		public Kind Kind;
		public string Id;
	}

	public struct Zone
	{
		public Vector2 Center;
		public float Radius;
	}

	/// Option ids of the two jewel options.
	public const string Chip = "jewel_chip", Strong = "jewel_strong";

	/// Radius of a jewel's area, in tree units.
	public const float ZoneRadius = 500f;

	/// The tree has no gates, so no gate carries a jewel area.
	public static readonly Dictionary<string, Kind> ByGate = new();

	public static Gem Of(string id) => new()
	{
		Id = id,
		Kind = id == Chip ? Kind.Blue : id == Strong ? Kind.Red : Kind.Jewels
	};
}
