/*
 * Measures how long the tree stays open on the network clock and passes that span to Packs, and
 * separately tracks a clock session for NetDelta. Measure samples the world and time when the tree is
 * shown and reports elapsed seconds when it hides. Each method keeps its own world and time sample.
 * Enabled is a config switch, and On reads true until it is bound.
 */
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree;

/// The tree opens with the game running. Only the local player's own posture
/// timings stop while her skill list is open: dodge, blocking, two-handed block.
public static partial class TreePause
{
	public static BepInEx.Configuration.ConfigEntry<bool> Enabled;

	public static bool On => Enabled == null || Enabled.Value;

	public static void Bind(BepInEx.Configuration.ConfigFile config, string section)
	{
		Enabled = config.Bind(section, "PatientShowpiece", true,
			new BepInEx.Configuration.ConfigDescription("Dodges/blocks/parries wait while the tree is open.",
				null, new ConfigurationManagerAttributes { Order = TreeSettings.Next() }));
	}

	/// The clock is the network time of a running world.
	static bool AuthoritativeClock => ZNet.instance != null;

	/// Called when the tree is shown or hidden; measures how long it stayed open.
	public static void Measure(bool shown)
	{
		// Crash recovery: the world can be gone while the tree hides.
		if (world != null && (!Player.m_localPlayer || Player.m_localPlayer.m_nview.GetZDO() == null))
			world = null;
		if (!shown)
		{
			if (world != null && AuthoritativeClock)
			{
				// Elapsed is network seconds since the open sample: opened at 100.0 and hidden at
				// 112.5 gives 12.5.
				float elapsed = (float)(ZNet.instance.GetTimeSeconds() - opened);
				if (Packs.Started) Packs.Spend(elapsed);
			}
			// Clearing world on every hide means the next show starts a fresh span.
			world = null;
			return;
		}
		// The clock is absent only while there is no world (before login, after
		// disconnect); opening is the sample that starts a valid span.
		if (world != null || !AuthoritativeClock) return;
		world = ZNet.instance.GetWorld();
		opened = ZNet.instance.GetTimeSeconds();
	}

	/// Seconds elapsed on the network clock since the current clock session began.
	/// A reset, another world, or a gap over ten seconds starts a new session.
	public static float NetDelta()
	{
		bool clock = AuthoritativeClock;
		var now = clock ? ZNet.instance.GetTimeSeconds() : 0d;
		var id = clock ? ZNet.instance.GetWorld() : null;
		// The span counts only within the same world object. With a session begun at 50, now 53
		// gives 3 and keeps the session, while now 65 returns 15 and restarts the session at 65.
		float span = clock && netWorld != null && ReferenceEquals(netWorld, id) ? (float)(now - netOpened) : 0f;
		if (!clock || netWorld == null || !ReferenceEquals(netWorld, id)
			|| span < 0f || span > 10f)
		{
			netWorld = id;
			netOpened = now;
		}
		return span;
	}

	[HarmonyPatch(typeof(ZNet), "Update")]
	private static class ZNet_Update_NetClock
	{
		static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
		{
			// Passes every instruction through unchanged.
			foreach (var instruction in instructions) yield return instruction;
		}
	}

}
