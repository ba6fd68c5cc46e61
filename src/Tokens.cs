/*
 * Keeps short-lived combat tokens by kind, each with an expiry on the fixed-time clock and a count
 * of grants toward a bound. Grant extends or restarts a token and sweeps expired entries every
 * 32nd call. Armed reports whether a token is live and still under the bound.
 */
using System.Collections.Generic;
using Jotunn.Entities;
using UnityEngine;

namespace PassiveTree;

/// Short-lived hit tokens.
public static partial class Tokens
{
	private static readonly Dictionary<string, Token> all = new();
	private static readonly List<string> scratch = new();
	private static int grants;
	private sealed class Token { public float Until; public int Count; }

	private static void Grant(string kind, float seconds, int max, string sound)
	{
		var now = Time.fixedTime;
		// On every 32nd grant, expired keys are collected into scratch; scratch is cleared after
		// the removal so it starts empty each time.
		if (++grants % 32 == 0)
			foreach (var k in all) if (k.Value.Until <= now) scratch.Add(k.Key);
		foreach (var k in scratch) all.Remove(k);
		scratch.Clear();
		// An expired token is replaced, so its count restarts at zero; a live token keeps both its
		// count and its later expiry.
		if (!all.TryGetValue(kind, out var t) || t.Until <= now) t = all[kind] = new();
		if (t.Until <= now) t.Count = 0;
		t.Until = Mathf.Max(t.Until, now + seconds);
		// Notice fires once, on the grant that brings Count up to max; with max 3 it fires on the
		// third grant and later grants stop counting. A max of zero or less skips counting.
		if (max > 0 && t.Count < max && ++t.Count == max) Notice(sound);
		RateHooks.Status(RateEvent.TokenState, kind);
	}

	/// <summary>
	/// Once Count reaches Max the token reads as not armed until it expires and restarts.
	/// </summary>
	private static bool Armed(string kind) => all.TryGetValue(kind, out var t)
		&& t.Until > Time.fixedTime && (t.Count <= 0 || t.Count < Max);

	/// Lasts 8s.
	public static void Parried() => Grant(TreeWords.Key("Parry"), 8f, Max, "sfx_crit");

	/// Lasts 3s.
	public static void Broke(Character target) => Grant(TreeWords.Key("Broken"), 3f, Max, "sfx_crit_hit");

	public static void Begin(Character victim)
		=> Events.Mark(Trigger.WasHit, new(victim, "victim", victim?.m_name));

	public static void End() { }

	public static bool ParryArmed() => Armed(TreeWords.Key("Parry"));

	public static bool BrokenArmed() => Armed(TreeWords.Key("Broken"));
}
