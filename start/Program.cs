/*
 * The start: does the loader's and the game's part on the stand-ins. It makes the world (the
 * object database with a few items, the console, the network and a local player), creates the
 * real Plugin on a GameObject so its Awake runs, drives frames, and passes each line typed on
 * standard input to the console. The plug-in's log goes to standard output.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PassiveTree;
using UnityEngine;

public static class Start
{
	static readonly List<(MonoBehaviour, MethodInfo)> driven = new List<(MonoBehaviour, MethodInfo)>();

	static void Drive(MonoBehaviour b) => driven.Add((b, b.GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)));

	/// <summary>Makes the stand-in world and loads the plug-in; returns it once Awake has run.</summary>
	public static Plugin Boot()
	{
		var db = new GameObject("ObjectDB").AddComponent<ObjectDB>();
		foreach (var (name, type) in new[] { ("Wood", ItemDrop.ItemData.ItemType.Material), ("Stone", ItemDrop.ItemData.ItemType.Material), ("AxeStone", ItemDrop.ItemData.ItemType.OneHandedWeapon) })
		{
			var item = new GameObject(name).AddComponent<ItemDrop>();
			item.m_itemData.m_shared.m_name = "$item_" + name.ToLowerInvariant();
			item.m_itemData.m_shared.m_itemType = type;
			db.m_items.Add(item.gameObject);
		}
		db.UpdateRegisters();
		new GameObject("Console").AddComponent<Terminal>();
		Drive(new GameObject("ZNet").AddComponent<ZNet>());
		Drive(Player.m_localPlayer = new GameObject("Player").AddComponent<Player>());
		var plugin = new GameObject("BepInEx_Manager").AddComponent<Plugin>();
		Drive(plugin);
		return plugin;
	}

	/// <summary>One frame: Update on each driven behaviour.</summary>
	public static void Frame()
	{
		foreach (var (b, update) in driven) update?.Invoke(b, null);
	}

	/// <summary>A line typed into the game's console.</summary>
	public static void Type(string line)
	{
		Terminal.instance.TryRunCommand(line);
		Frame();
	}

	static void Main()
	{
		Boot();
		Frame();
		Console.WriteLine("Type console commands; end of input (Ctrl-D) ends.");
		// The settings file, edited while running, is read back before each line, as the game's settings window sets it.
		for (string line; (line = Console.ReadLine()) != null;) { Plugin.Instance.Config.Reload(); Type(line); }
	}
}
