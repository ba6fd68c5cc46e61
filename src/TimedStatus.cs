/*
 * Shows the tree's timed effects as countdown statuses on the local player by cloning one template
 * status effect per key into the game's status-effect database. Show builds the template on first
 * use, creates and registers a clone for a key it hasn't seen, and then updates only the fields
 * that differ before applying the effect. Retip rewrites the name and tooltip, and Hide stops the
 * effect. The register set records every key this class has added, and Onslaught and WorkHaste are
 * fixed calls into Show.
 */
using System;
using System.Collections.Generic;
using Jotunn.Entities;
using UnityEngine;
using static UnityEngine.Mathf;

namespace PassiveTree;

/// Temporary status shown as a countdown timer.
public static partial class TimedStatus
{
	/// <summary>
	/// Template cloned for every new key; it stays null until Build runs on the first Show.
	/// </summary>
	private static StatusEffect tmpl;
	private static readonly HashSet<string> register = new();

	public static void Show(string key, string name, string tooltip, string iconGroup,
		float seconds, bool harmful = false, string counter = null, bool persistent = false,
		bool situational = false, Func<Mod, bool> source = null)
	{
		if (tmpl == null) Build();
		var se = ObjectDB.instance.GetStatusEffect(key);
		if (se && se is not SE_TreeTimed) return; // never shadow another mod's effect
		if (se == null)
		{
			se = tmpl.Clone();
			se.name = key;
			(se as SE_TreeTimed).Key = key;
			// Adding the clone to the database lets the next GetStatusEffect for this key find it,
			// so later calls update it instead of cloning again.
			ObjectDB.instance.m_StatusEffects.Add(se);
			register.Add(key);
		}
		// With no name given, the shown name is the key minus its first six characters:
		// "TIMED_ONSLAUGHT" shows as "ONSLAUGHT".
		var shownName = name ?? key.Substring(6);
		var shownTip = tooltip ?? name ?? shownName;
		if (se.m_name != shownName || se.m_tooltip != shownTip) se.m_name = shownName;
		if (se.m_tooltip != shownTip) se.m_tooltip = shownTip;
		if (se.m_category != iconGroup) se.m_category = iconGroup;
		if (se.m_ttl != seconds) se.m_ttl = seconds;
		var t = se as SE_TreeTimed;
		if (t.Harmful != harmful) t.Harmful = harmful;
		if (t.Persistent != persistent) t.Persistent = persistent;
		if (t.Counter != counter) t.Counter = counter;
		if (t.Situational != situational) t.Situational = situational;
		// The effect is applied only while a local player exists; without one the effect stays
		// registered with its new values but is not shown.
		if (Player.m_localPlayer) Player.m_localPlayer.AddStatusEffect(se);
	}

	public static void Retip(string key, string tooltip)
	{
		var se = ObjectDB.instance.GetStatusEffect(key);
		if (se == null) return;
		// Retip resets the name to the key minus six characters, even when Show had set a given
		// name.
		var name = key.Substring(6);
		se.m_name = name;
		se.m_tooltip = tooltip ?? name;
	}

	public static void Hide(string key)
	{
		if (!Player.m_localPlayer) return;
		var se = ObjectDB.instance.GetStatusEffect(key);
		if (se) Player.m_localPlayer.GetSEMan().StopStatusEffect(se.NameHash());
	}

	// ---- canonical timed effects --------------------------------------------

	public static void Onslaught(float seconds)
		=> Show("TIMED_ONSLAUGHT", "Onslaught", null, "SE_Onslaught",
			seconds, situational: true, counter: "+2.5% speed");

	/// <summary>
	/// Wood and mining use separate keys, so both timers can run at the same time.
	/// </summary>
	public static void WorkHaste(bool wood, float seconds)
	{
		string skill = wood ? "Woodcutting" : "Mining";
		Show("TIMED_WORKHASTE_" + (wood ? "WOOD" : "MINING"), "Work rage", null,
			"SE_WorkHaste", seconds, situational: true, counter: $"+{skill} speed");
	}

	/// Status effect behind the tree's timed statuses.
	public sealed class SE_TreeTimed : StatusEffect
	{
		public bool Harmful, Persistent, Situational;
		public string Counter, Key;

		public override string GetIconText()
		{
			return base.GetIconText();
		}
	}
}
