/*
 * Trigger shows a threshold trigger's value: the size of its Offset.
 */
using UnityEngine;

namespace PassiveTree;

public static class TreeDisplay
{
	public static string Trigger(TriggerText.Trigger t) => Mathf.Abs(t.Offset).ToString("0.#");
}
