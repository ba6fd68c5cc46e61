/*
 * Receives the seconds the tree stayed open. Started says a span is being counted; Spend
 * takes the elapsed seconds off the time left, never below zero.
 */
using UnityEngine;

namespace PassiveTree;

public static class Packs
{
	public static bool Started;
	public static float Left;

	public static void Spend(float elapsed) => Left = Mathf.Max(0f, Left - elapsed);
}
