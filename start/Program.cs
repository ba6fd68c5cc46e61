/*
 * The start: does the loader's and the game's part on the stand-ins. It makes the world (the
 * object database with a few items, the console, the network and a local player), creates the
 * real Plugin on a GameObject so its Awake runs, drives frames, and passes each line typed on
 * standard input to the console. The plug-in's log goes to standard output. It also gives the
 * game (the character's profile, loaded at the start and saved at the end), the crafting panel
 * with two recipes, the host's lines for crafting and the task board (Host), and the keys, clicks
 * and buttons of the tree window, printing what it shows (Line).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PassiveTree;
using PassiveTree.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Start
{
	static readonly List<(MonoBehaviour, MethodInfo)> driven = new List<(MonoBehaviour, MethodInfo)>();

	static void Drive(MonoBehaviour b) => driven.Add((b, b.GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)));

	/// <summary>Makes the stand-in world and loads the plug-in; returns it once Awake has run.</summary>
	public static Plugin Boot()
	{
		var db = new GameObject("ObjectDB").AddComponent<ObjectDB>();
		foreach (var (name, type) in new[] { ("Wood", ItemDrop.ItemData.ItemType.Material), ("Stone", ItemDrop.ItemData.ItemType.Material), ("AxeStone", ItemDrop.ItemData.ItemType.OneHandedWeapon), ("Hammer", ItemDrop.ItemData.ItemType.Tool) })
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
		new GameObject("Game").AddComponent<Game>();
		new GameObject("InventoryGui").AddComponent<InventoryGui>();
		foreach (string name in new[] { "AxeStone", "Hammer" })
		{
			var recipe = ScriptableObject.CreateInstance<Recipe>();
			recipe.m_item = db.GetItemPrefab(name).GetComponent<ItemDrop>();
			db.m_recipes.Add(recipe);
		}
		Game.instance.m_playerProfile.LoadPlayerData(Player.m_localPlayer);
		return plugin;
	}

	/// <summary>The host's own lines: "craft ITEM" crafts the item's recipe on the crafting panel, "board" prints the task board and the craft points, "reroll SLOT" asks for a new task in the slot; false for any other line.</summary>
	static bool Host(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		if (words[0] == "craft" && words.Length > 1)
		{
			InventoryGui.instance.m_craftRecipe = ObjectDB.instance.m_recipes.Find(r => r.m_item.name == words[1]);
			InventoryGui.instance.DoCrafting(Player.m_localPlayer);
			Console.WriteLine(InventoryGui.instance.m_craftRecipe == null ? "No recipe for " + words[1] : "Crafted " + words[1]);
		}
		else if (words[0] == "board")
		{
			foreach (var pair in CraftProgress.Current.Journal.Tasks)
				if (pair.Value != null) Console.WriteLine($"{pair.Key}  {pair.Value.Event}  {pair.Value.Done}/{pair.Value.Count}  reward {pair.Value.Reward}");
			Console.WriteLine("Craft points: " + CraftProgress.Current.Points);
		}
		else if (words[0] == "reroll" && words.Length > 1) Console.WriteLine("Reroll " + words[1] + ": " + CraftWorkRuntime.Reroll(CraftProgress.Current, words[1]));
		else return false;
		Frame();
		return true;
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

	/// <summary>Holds the keys (e.g. "P" or "LeftShift+Mouse0") down for one frame.</summary>
	public static void Press(string keys)
	{
		foreach (var k in keys.Split('+'))
			if (Enum.TryParse(k.Trim(), true, out KeyCode key)) { Input.Held.Add(key); Input.Down.Add(key); }
			else Console.WriteLine($"no key {k}");
		Frame();
		Input.Held.Clear(); Input.Down.Clear();
	}

	/// <summary>Clicks the view of a node of the open window with the left or the right button; false when no view shows it.</summary>
	public static bool Click(string id, bool right)
	{
		var view = TreeWindow.Instance.GetComponentsInChildren<NodeView>().FirstOrDefault(v => v.Node.Id == id);
		view?.OnPointerClick(new PointerEventData(EventSystem.current) { button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left });
		return view != null;
	}

	/// <summary>Clicks a button of the open window by its name; false when none shows.</summary>
	public static bool Button(string name)
	{
		var button = TreeWindow.Instance.GetComponentsInChildren<Button>().FirstOrDefault(b => b.name == name);
		button?.OnPointerClick(new PointerEventData(EventSystem.current));
		return button != null;
	}

	/// <summary>What the tree window shows: closed, or each node view's id, state and picked option, the points left, the queue and the refunds.</summary>
	public static string Screen()
	{
		var w = TreeWindow.Instance;
		if (!TreeWindow.IsOpen) return "tree window: closed";
		var model = (PassiveTreeModel)w.Model;
		return "tree window: open\n" + string.Concat(w.GetComponentsInChildren<NodeView>().Select(v => $"  {v.Node.Id}: {v.Shows}{(v.Node.Options != null ? ", option " + v.Node.Options[model.ChoiceOf(v.Node.Id)].OptKey : "")}\n"))
			+ $"  points left: {model.Available}\n  queue: {string.Join(", ", model.Scratch.Pending)}\n  refunds: {string.Join(", ", w.refunds)}";
	}

	/// <summary>A typed line: "press KEYS", "click ID [left|right]", "button NAME", a host line (Host), else a console command.</summary>
	public static void Line(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "press" when words.Length > 1: Press(words[1]); break;
			case "click" when words.Length > 1: if (!Click(words[1], words.ElementAtOrDefault(2) == "right")) Console.WriteLine($"no node view {words[1]}"); break;
			case "button" when words.Length > 1: if (!Button(words[1])) Console.WriteLine($"no button {words[1]}"); break;
			default: if (!Host(line)) Type(line); return;
		}
		Console.WriteLine(Screen());
	}

	static void Main()
	{
		Boot();
		Frame();
		Console.WriteLine("Type console commands, or press KEYS, click ID [left|right], button NAME, craft ITEM, board, reroll SLOT; end of input (Ctrl-D) ends.");
		// The settings file, edited while running, is read back before each line, as the game's settings window sets it.
		for (string line; (line = Console.ReadLine()) != null;) { Plugin.Instance.Config.Reload(); Line(line); }
		Game.instance.m_playerProfile.SavePlayerData(Player.m_localPlayer);
	}
}
