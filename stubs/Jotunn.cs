// Plain stand-in for the mod helper library (namespaces Jotunn, Jotunn.Managers, Jotunn.Entities,
// Jotunn.Configs, Jotunn.Utils, Jotunn.Extensions): only the parts the plug-in uses. Managers keep what is
// registered with them in plain lists/dictionaries.
using System;
using System.Collections.Generic;
using System.Linq;
using Jotunn.Entities;
using UnityEngine;

namespace Jotunn
{
	public static class Main
	{
		public const string ModGuid = "com.jotunn.jotunn";
	}

	/// The library's shared log: prints to the console with a level prefix.
	public static class Logger
	{
		static readonly BepInEx.Logging.ManualLogSource Source = BepInEx.Logging.Logger.CreateLogSource("Jotunn");
		public static void LogFatal(object data) => Source.LogFatal(data);
		public static void LogError(object data) => Source.LogError(data);
		public static void LogWarning(object data) => Source.LogWarning(data);
		public static void LogMessage(object data) => Source.LogMessage(data);
		public static void LogInfo(object data) => Source.LogInfo(data);
		public static void LogDebug(object data) => Source.LogDebug(data);
	}
}

namespace Jotunn.Managers
{
	/// Prefabs added here are found by name first; other names are looked up in the game's ZNetScene.
	public class PrefabManager
	{
		public static PrefabManager Instance { get; } = new PrefabManager();
		public readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		public void AddPrefab(GameObject prefab) => Prefabs[prefab.name] = prefab;
		public GameObject GetPrefab(string name) => Prefabs.TryGetValue(name, out var p) && p ? p : ZNetScene.instance ? ZNetScene.instance.GetPrefab(name) : null;
	}

	/// Holds the added console commands; the game's Terminal hands typed lines to TryRun.
	public class CommandManager
	{
		public static CommandManager Instance { get; } = new CommandManager();
		public readonly List<ConsoleCommand> CustomCommands = new List<ConsoleCommand>();
		public void AddConsoleCommand(ConsoleCommand cmd)
		{
			if (CustomCommands.Any(c => c.Name == cmd.Name)) Logger.LogWarning("Console command " + cmd.Name + " is already added");
			else CustomCommands.Add(cmd);
		}
		public ConsoleCommand Find(string name) => CustomCommands.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
		/// Runs "name arg1 arg2 ..." if name is an added command; false when no such command.
		public bool TryRun(string line)
		{
			var parts = (line ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var cmd = parts.Length > 0 ? Find(parts[0]) : null;
			cmd?.Run(parts.Skip(1).ToArray());
			return cmd != null;
		}
	}
}

namespace Jotunn.Entities
{
	public abstract class ConsoleCommand
	{
		public abstract string Name { get; }
		public abstract string Help { get; }
		public virtual bool IsCheat => false;
		public virtual bool IsNetwork => false;
		public virtual bool IsSecret => false;
		public abstract void Run(string[] args);
		public virtual List<string> CommandOptionList() => null;
	}
}

namespace Jotunn.Configs
{
	/// One crafting/building requirement.
	public class RequirementConfig
	{
		public string Item;
		public int Amount = 1, AmountPerLevel;
		public bool Recover;
		public RequirementConfig() { }
		public RequirementConfig(string item, int amount, int amountPerLevel = 0, bool recover = false) { Item = item; Amount = amount; AmountPerLevel = amountPerLevel; Recover = recover; }
	}
}

namespace Jotunn.Utils
{
	public enum CompatibilityLevel { NotEnforced, VersionCheckOnly, EveryoneMustHaveMod, ClientMustHaveMod, ServerMustHaveMod }
	public enum VersionStrictness { None, Major, Minor, Patch }

	[AttributeUsage(AttributeTargets.Class)]
	public class NetworkCompatibilityAttribute : Attribute
	{
		public CompatibilityLevel EnforceModOnClients { get; }
		public VersionStrictness EnforceSameVersion { get; }
		public NetworkCompatibilityAttribute(CompatibilityLevel enforceModOnClients, VersionStrictness enforceSameVersion) { EnforceModOnClients = enforceModOnClients; EnforceSameVersion = enforceSameVersion; }
	}
}

namespace Jotunn.Extensions
{
	public static class GameObjectExtensions
	{
		public static T GetOrAddComponent<T>(this GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
