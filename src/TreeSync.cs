/*
 * Binds the TreeUrl string setting under Remote with a custom drawer. The drawer shows one button
 * labelled with the runtime's remote target. Pressing it forgets the pinned remote, starts a new
 * remote fetch and refreshes the title, in that order. A changed setting is fetched at once; Begin
 * starts with the saved tree file while the setting is set.
 */
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Extensions;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;

namespace PassiveTree;

/// Registers the remote tree setting and its drawer.
public static class TreeSync
{
	public static void Register()
	{
		var attributes = new ConfigurationManagerAttributes
		{
			Order = TreeSettings.Next(),
			Category = "Remote",
			HideDefaultButton = true,
			CustomDrawer = entry =>
			{
				GUILayout.BeginVertical();
				string remote = PassiveTree.Runtime.TryRemote;
				GUILayout.BeginHorizontal();
				// When Localize returns null, the built-in English format is used, and {0} takes
				// the remote value.
				if (GUILayout.Button(string.Format(Locale.Localize("tree_help_unpin") ?? "Unpin and try again ({0})", remote),
					GUILayout.Width(260), GUILayout.Height(32)))
				{
					RemotePrefs.Forget("Unpinned by hand");
					TreeRemote.Begin();
					State.RefreshTitle();
				}
				GUILayout.EndHorizontal();
				GUILayout.EndVertical();
			}
		};
		// The help text uses the same fallback, with {0} filled by the setting name "TreeUrl".
		string help = string.Format(
			Locale.Localize("tree_help_server") ?? "On a dedicated Valheim server this mod uses the included nodes by default. Point {0} at the .json file you distribute to try a different authored snapshot; the place fetched last time survives the server launching before its network is up. It is fetched twice a second until it succeeds, bounded and in the background. A warning appears only when the remote tree is unavailable or revoked; all optional remotes are allowed a day to converge on the true value.",
			"TreeUrl");
		var url = Plugin.Instance.Config.Bind("Remote", "TreeUrl", "", new ConfigDescription(help, null, attributes));
		PassiveTree.Runtime.TryRemote = url.Value;
		// A changed URL forgets the pinned remote and is fetched; an empty one brings back the built-in tree.
		url.SettingChanged += (s, e) =>
		{
			PassiveTree.Runtime.TryRemote = url.Value;
			RemotePrefs.Forget("TreeUrl changed");
			TreeRemote.Begin();
		};
	}

	/// At a start, takes the tree file the last fetch saved while TreeUrl is set, then fetches TreeUrl.
	public static void Begin()
	{
		if (PassiveTree.Runtime.TryRemote != "" && System.IO.File.Exists(Fetch.File))
			TreeRemote.Take(System.IO.File.ReadAllText(Fetch.File), "saved tree file", local: true);
		TreeRemote.Begin();
	}

	enum Kind { Tree, Same, Builtin }
}
