/*
 * Writes an option weight as plain invariant digits and reads it back. Only non-negative whole
 * numbers come back out, so a negative weight does not survive the round trip.
 */
using System.Globalization;

namespace PassiveTree;

public static class TreeOptionCodec
{
	public static string Encode(int weight) => weight.ToString(CultureInfo.InvariantCulture);

	public static bool Decode(string text, out int weight)
		=> int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out weight);
}
