/*
 * Builds trigger labels. A null trigger reads as the default trigger's name; Say words a zero-Clip
 * trigger by the sign of its Offset, and anything else, a null trigger included, as "triggered
 * by".
 */
using UnityEngine;

namespace PassiveTree;

public static partial class TriggerText
{
	public static string Name(Trigger t) => (t?.Name ?? Trigger.Default.Name).Localize();
	public static bool Suffered(Trigger t) => t?.Basis == TriggerBasis.Suffered;
	public static string Say(Trigger t) => t?.Clip == 0 ? (t?.Offset > 0 ? "trigger_at" : "trigger_below")
		.Localize(Name(t), TreeDisplay.Trigger(t)) : "triggered by".Localize(Name(t));
}
