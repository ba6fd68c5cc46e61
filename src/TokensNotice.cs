/*
 * Max is the grant bound of a token (3). Notice plays the named sound prefab at the local
 * player when a token reaches its bound.
 */
using UnityEngine;

namespace PassiveTree;

public static partial class Tokens
{
	private const int Max = 3;

	private static void Notice(string sound)
	{
		var player = Player.m_localPlayer;
		var prefab = ZNetScene.instance ? ZNetScene.instance.GetPrefab(sound) : null;
		if (player && prefab) Object.Instantiate(prefab, player.transform.position, Quaternion.identity);
	}
}
