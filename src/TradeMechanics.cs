/*
 * Reads mechanic levels from a stat set and reflects changes in each knowledge stat in the local
 * player's known texts. Expand clears and rereads the shared levels, stops if there are none,
 * removes or writes each knowledge value, then hands the set to the casualty rows before writing
 * the levels back.
 */
using System.Globalization;

namespace PassiveTree;

/// Trade mechanic levels read from a stat set.
public static class TradeMechanics
{
	public const int MaxRows = 3;
	private static MechanicLevels mechanicLevels = new();

	public static float StrideStep => mechanicLevels.StrideStep;

	public static void Expand(StatSet s)
	{
		if (s == null) return;
		mechanicLevels.Clear();
		mechanicLevels.Read(s);
		RetiredDynamicMechanics.Read(s);
		if (mechanicLevels.Count == 0) return;
		var body = Player.m_localPlayer;

		mechanicLevels.DropUnread();

		foreach (Stat key in MechanicLevels.Knowledge)
		{
			// A level of zero or less removes the value, and the known text is set to "0".
			int learned = mechanicLevels.Read(key);
			if (learned <= 0)
			{
				// Known text is written only when the remove or write reports a change, a local
				// player exists and Trunk.Installed holds.
				if (mechanicLevels.RemoveValue(key) && body && Trunk.Installed)
					body.AddKnownText(StatText.Names[key], "0");
				continue;
			}
			if (mechanicLevels.WriteValue(key, learned) && body && Trunk.Installed)
				body.AddKnownText(StatText.Names[key], learned.ToString(CultureInfo.InvariantCulture));
		}
		TreeCasualties.Initialize(s);
		mechanicLevels.Write(s);
	}

	// ---- rows ---------------------------------------------------------------

	public static int Rows(StatSet s) => mechanicLevels.Rows(s);

	public static void TickRows(Player p) => TreeCasualties.Apply(p);
}
