// Plain stand-in for the mod loader (namespaces BepInEx, BepInEx.Configuration, BepInEx.Logging,
// BepInEx.Bootstrap): the plug-in base class and attributes, a config file that really keeps its values
// and saves/loads a plain INI-like text file, log sources that print to the console, the loader's
// folders and the list of loaded plug-ins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public string GUID { get; }
		public string Name { get; }
		public Version Version { get; }
		public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; this.Name = Name; this.Version = System.Version.TryParse(Version, out var v) ? v : new Version(0, 0); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInDependency : Attribute
	{
		[Flags] public enum DependencyFlags { HardDependency = 1, SoftDependency = 2 }
		public string DependencyGUID { get; }
		public DependencyFlags Flags { get; }
		public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency) { this.DependencyGUID = DependencyGUID; this.Flags = Flags; }
	}

	public class PluginInfo
	{
		public BepInPlugin Metadata { get; internal set; }
		public BaseUnityPlugin Instance { get; internal set; }
		public string Location { get; internal set; }
	}

	/// The loader's folders. Root: env var BEPINEX_ROOT, else ./BepInEx under the current directory.
	public static class Paths
	{
		static string root, config, plugins;
		public static string BepInExRootPath { get => root ??= Environment.GetEnvironmentVariable("BEPINEX_ROOT") is { Length: > 0 } r ? r : Path.Combine(Directory.GetCurrentDirectory(), "BepInEx"); set => root = value; }
		public static string ConfigPath { get => config ?? Path.Combine(BepInExRootPath, "config"); set => config = value; }
		public static string PluginPath { get => plugins ?? Path.Combine(BepInExRootPath, "plugins"); set => plugins = value; }
	}

	/// Builds Info, Config (<ConfigPath>/<GUID>.cfg) and Logger when constructed and lists itself in Chainloader.PluginInfos.
	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		public PluginInfo Info { get; }
		public ConfigFile Config { get; }
		protected ManualLogSource Logger { get; }
		protected BaseUnityPlugin()
		{
			// With no BepInPlugin attribute on the type, this stub builds metadata from the type's
			// full name, its short name and version 0.0. BepInEx itself throws an
			// InvalidOperationException when the attribute is missing.
			var meta = GetType().GetCustomAttribute<BepInPlugin>() ?? new BepInPlugin(GetType().FullName, GetType().Name, "0.0");
			Info = new PluginInfo { Metadata = meta, Instance = this, Location = GetType().Assembly.Location };
			Logger = Logging.Logger.CreateLogSource(meta.Name);
			Config = new ConfigFile(Path.Combine(Paths.ConfigPath, meta.GUID + ".cfg"), false, meta);
			Chainloader.PluginInfos[meta.GUID] = Info;
		}
	}
}

namespace BepInEx.Bootstrap
{
	public static class Chainloader
	{
		public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();
	}
}

namespace BepInEx.Logging
{
	[Flags] public enum LogLevel { None = 0, Fatal = 1, Error = 2, Warning = 4, Message = 8, Info = 16, Debug = 32, All = 63 }

	public class ManualLogSource
	{
		public string SourceName { get; }
		public ManualLogSource(string sourceName) { SourceName = sourceName; }
		public void Log(LogLevel level, object data) => Console.WriteLine($"[{level,-7}:{SourceName,10}] {data}");
		public void LogFatal(object data) => Log(LogLevel.Fatal, data);
		public void LogError(object data) => Log(LogLevel.Error, data);
		public void LogWarning(object data) => Log(LogLevel.Warning, data);
		public void LogMessage(object data) => Log(LogLevel.Message, data);
		public void LogInfo(object data) => Log(LogLevel.Info, data);
		public void LogDebug(object data) => Log(LogLevel.Debug, data);
	}

	public static class Logger
	{
		public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
	}
}

namespace BepInEx.Configuration
{
	public sealed class ConfigDefinition : IEquatable<ConfigDefinition>
	{
		public string Section { get; }
		public string Key { get; }
		public ConfigDefinition(string section, string key) { Section = section; Key = key; }
		public bool Equals(ConfigDefinition o) => o != null && Section == o.Section && Key == o.Key;
		public override bool Equals(object o) => Equals(o as ConfigDefinition);
		public override int GetHashCode() => (Section, Key).GetHashCode();
		public override string ToString() => Section + "." + Key;
	}

	public class ConfigDescription
	{
		public string Description { get; }
		public AcceptableValueBase AcceptableValues { get; }
		public object[] Tags { get; }
		public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags) { Description = description ?? ""; AcceptableValues = acceptableValues; Tags = tags ?? new object[0]; }
		public static ConfigDescription Empty { get; } = new ConfigDescription("");
	}

	public abstract class AcceptableValueBase
	{
		public Type ValueType { get; }
		protected AcceptableValueBase(Type valueType) { ValueType = valueType; }
		public abstract object Clamp(object value);
		public abstract bool IsValid(object value);
		public abstract string ToDescriptionString();
	}

	public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
	{
		public T MinValue { get; }
		public T MaxValue { get; }
		/// <summary>
		/// This stub accepts any pair of bounds. BepInEx throws an ArgumentException when minValue
		/// is not lower than maxValue.
		/// </summary>
		public AcceptableValueRange(T minValue, T maxValue) : base(typeof(T)) { MinValue = minValue; MaxValue = maxValue; }
		public override object Clamp(object value) => MinValue.CompareTo(value) > 0 ? MinValue : MaxValue.CompareTo(value) < 0 ? MaxValue : value;
		public override bool IsValid(object value) => MinValue.CompareTo(value) <= 0 && MaxValue.CompareTo(value) >= 0;
		public override string ToDescriptionString() => $"# Acceptable value range: From {MinValue} to {MaxValue}";
	}

	public abstract class ConfigEntryBase
	{
		public ConfigFile ConfigFile { get; }
		public ConfigDefinition Definition { get; }
		public ConfigDescription Description { get; }
		public Type SettingType { get; }
		public object DefaultValue { get; }
		public abstract object BoxedValue { get; set; }
		protected ConfigEntryBase(ConfigFile file, ConfigDefinition definition, Type type, object defaultValue, ConfigDescription description)
		{ ConfigFile = file; Definition = definition; SettingType = type; DefaultValue = defaultValue; Description = description ?? ConfigDescription.Empty; }
		public string GetSerializedValue() => TypeConverter.Write(BoxedValue, SettingType);
		public void SetSerializedValue(string value)
		{
			try { BoxedValue = TypeConverter.Read(value, SettingType); }
			catch (Exception e) { Console.WriteLine($"[Warning:    Config] {Definition}: value \"{value}\" not read ({e.Message}), kept {GetSerializedValue()}"); }
		}
		protected object ClampValue(object value) => Description.AcceptableValues?.Clamp(value) ?? value;
		protected void OnSettingChanged(object sender) => ConfigFile.OnSettingChanged(sender, this);
	}

	public sealed class ConfigEntry<T> : ConfigEntryBase
	{
		T value;
		public event EventHandler SettingChanged;
		internal ConfigEntry(ConfigFile file, ConfigDefinition definition, T defaultValue, ConfigDescription description)
			: base(file, definition, typeof(T), defaultValue, description) { value = (T)ClampValue(defaultValue); }
		public T Value
		{
			get => value;
			set
			{
				value = (T)ClampValue(value);
				if (Equals(this.value, value)) return;
				this.value = value;
				SettingChanged?.Invoke(this, EventArgs.Empty);
				OnSettingChanged(this);
			}
		}
		public override object BoxedValue { get => Value; set => Value = (T)value; }
	}

	public sealed class SettingChangedEventArgs : EventArgs
	{
		public ConfigEntryBase ChangedSetting { get; }
		public SettingChangedEventArgs(ConfigEntryBase changedSetting) { ChangedSetting = changedSetting; }
	}

	/// Keeps bound entries and values read from the file; Save writes "[Section]" blocks of "# comment" lines and "Key = Value".
	public class ConfigFile : IEnumerable<KeyValuePair<ConfigDefinition, ConfigEntryBase>>
	{
		readonly Dictionary<ConfigDefinition, ConfigEntryBase> entries = new Dictionary<ConfigDefinition, ConfigEntryBase>();
		readonly Dictionary<ConfigDefinition, string> orphans = new Dictionary<ConfigDefinition, string>();
		readonly BepInPlugin owner;
		public string ConfigFilePath { get; }
		public bool SaveOnConfigSet { get; set; } = true;
		public event EventHandler<SettingChangedEventArgs> SettingChanged;
		public event EventHandler ConfigReloaded;

		public ConfigFile(string configPath, bool saveOnInit) : this(configPath, saveOnInit, null) { }
		public ConfigFile(string configPath, bool saveOnInit, BepInPlugin ownerMetadata)
		{
			ConfigFilePath = Path.GetFullPath(configPath);
			owner = ownerMetadata;
			if (File.Exists(ConfigFilePath)) Reload();
			else if (saveOnInit) Save();
		}

		public ConfigEntryBase this[ConfigDefinition key] => entries[key];
		public ConfigEntryBase this[string section, string key] => entries[new ConfigDefinition(section, key)];
		public int Count => entries.Count;
		public ICollection<ConfigDefinition> Keys => entries.Keys;
		public bool ContainsKey(ConfigDefinition key) => entries.ContainsKey(key);
		public IEnumerator<KeyValuePair<ConfigDefinition, ConfigEntryBase>> GetEnumerator() => entries.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public bool TryGetEntry<T>(string section, string key, out ConfigEntry<T> entry) => TryGetEntry(new ConfigDefinition(section, key), out entry);
		public bool TryGetEntry<T>(ConfigDefinition key, out ConfigEntry<T> entry)
		{
			entry = entries.TryGetValue(key, out var e) ? e as ConfigEntry<T> : null;
			return entry != null;
		}

		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) => Bind(new ConfigDefinition(section, key), defaultValue, new ConfigDescription(description));
		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null) => Bind(new ConfigDefinition(section, key), defaultValue, configDescription);
		/// <summary>
		/// This stub binds an entry of any T, and values of types it does not handle are read
		/// through Convert.ChangeType. BepInEx throws an ArgumentException from Bind when T has no
		/// registered type converter.
		/// </summary>
		public ConfigEntry<T> Bind<T>(ConfigDefinition definition, T defaultValue, ConfigDescription configDescription = null)
		{
			if (entries.TryGetValue(definition, out var old)) return (ConfigEntry<T>)old;
			var entry = new ConfigEntry<T>(this, definition, defaultValue, configDescription);
			entries[definition] = entry;
			if (orphans.Remove(definition, out var text)) entry.SetSerializedValue(text);
			if (SaveOnConfigSet) Save();
			return entry;
		}

		public void Reload()
		{
			lock (entries)
			{
				var lines = File.ReadAllLines(ConfigFilePath);
				bool save = SaveOnConfigSet;
				SaveOnConfigSet = false;
				orphans.Clear();
				string section = "";
				foreach (var raw in lines)
				{
					var line = raw.Trim();
					if (line.Length == 0 || line.StartsWith("#")) continue;
					if (line.StartsWith("[") && line.EndsWith("]")) { section = line.Substring(1, line.Length - 2).Trim(); continue; }
					int eq = line.IndexOf('=');
					if (eq < 0) continue;
					var def = new ConfigDefinition(section, line.Substring(0, eq).Trim());
					var value = line.Substring(eq + 1).Trim();
					if (entries.TryGetValue(def, out var entry)) entry.SetSerializedValue(value);
					else orphans[def] = value;
				}
				SaveOnConfigSet = save;
			}
			ConfigReloaded?.Invoke(this, EventArgs.Empty);
		}

		public void Save()
		{
			lock (entries)
			{
				var sb = new StringBuilder();
				if (owner != null) sb.AppendLine($"## Settings file was created by plugin {owner.Name} v{owner.Version}").AppendLine($"## Plugin GUID: {owner.GUID}").AppendLine();
				var all = entries.Select(e => (e.Key, e.Value, Text: (string)null)).Concat(orphans.Select(o => (o.Key, (ConfigEntryBase)null, Text: o.Value)));
				foreach (var group in all.GroupBy(e => e.Key.Section).OrderBy(g => g.Key, StringComparer.Ordinal))
				{
					sb.AppendLine($"[{group.Key}]").AppendLine();
					foreach (var (def, entry, text) in group)
					{
						if (entry != null)
						{
							foreach (var d in entry.Description.Description.Split('\n')) if (d.Trim().Length > 0) sb.AppendLine("## " + d.Trim());
							sb.AppendLine("# Setting type: " + entry.SettingType.Name).AppendLine("# Default value: " + TypeConverter.Write(entry.DefaultValue, entry.SettingType));
							if (entry.Description.AcceptableValues != null) sb.AppendLine(entry.Description.AcceptableValues.ToDescriptionString());
							else if (entry.SettingType.IsEnum) sb.AppendLine("# Acceptable values: " + string.Join(", ", Enum.GetNames(entry.SettingType)));
						}
						sb.AppendLine($"{def.Key} = {text ?? entry.GetSerializedValue()}").AppendLine();
					}
				}
				var dir = Path.GetDirectoryName(ConfigFilePath);
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				File.WriteAllText(ConfigFilePath, sb.ToString());
			}
		}

		internal void OnSettingChanged(object sender, ConfigEntryBase entry)
		{
			SettingChanged?.Invoke(sender, new SettingChangedEventArgs(entry));
			if (SaveOnConfigSet) Save();
		}
	}

	/// Text form of the value types the config file holds (bool, numbers, string, enum, KeyboardShortcut, Vector2).
	public static class TypeConverter
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static string Write(object value, Type type)
		{
			switch (value)
			{
				case null: return "";
				case string s: return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
				case bool b: return b ? "true" : "false";
				case KeyboardShortcut k: return k.Serialize();
				case Vector2 v: return "{\"x\":" + v.x.ToString("R", Inv) + ",\"y\":" + v.y.ToString("R", Inv) + "}";
				case IFormattable f: return f.ToString(null, Inv);
				default: return value.ToString();
			}
		}

		public static object Read(string text, Type type)
		{
			if (type == typeof(string))
			{
				var sb = new StringBuilder();
				for (int i = 0; i < text.Length; i++)
				{
					if (text[i] != '\\' || i + 1 == text.Length) { sb.Append(text[i]); continue; }
					char c = text[++i];
					sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c);
				}
				return sb.ToString();
			}
			if (type == typeof(bool)) return bool.Parse(text);
			if (type.IsEnum) return Enum.Parse(type, text, true);
			if (type == typeof(KeyboardShortcut)) return KeyboardShortcut.Deserialize(text);
			if (type == typeof(Vector2))
			{
				var parts = text.Trim('{', '}', ' ').Split(',').Select(p => p.Split(':')).ToDictionary(p => p[0].Trim(' ', '"').ToLowerInvariant(), p => float.Parse(p[1], NumberStyles.Float, Inv));
				return new Vector2(parts["x"], parts["y"]);
			}
			return Convert.ChangeType(text, type, Inv);
		}
	}

	/// A main key with modifier keys. Pressed states come from the engine stand-in's Input.
	public readonly struct KeyboardShortcut : IEquatable<KeyboardShortcut>
	{
		readonly KeyCode[] mods;
		public static readonly KeyboardShortcut Empty = new KeyboardShortcut(KeyCode.None);
		public KeyboardShortcut(KeyCode mainKey, params KeyCode[] modifiers) { MainKey = mainKey; mods = (modifiers ?? new KeyCode[0]).Where(m => m != KeyCode.None && m != mainKey).Distinct().ToArray(); }
		public KeyCode MainKey { get; }
		public IEnumerable<KeyCode> Modifiers => mods ?? new KeyCode[0];
		/// <summary>
		/// Only the shortcut's own modifiers are checked, so other keys held at the same time do
		/// not stop the shortcut here. BepInEx's KeyboardShortcut fails while any other key is
		/// held.
		/// </summary>
		bool ModifiersHeld => Modifiers.All(Input.GetKey);
		public bool IsDown() => MainKey != KeyCode.None && Input.GetKeyDown(MainKey) && ModifiersHeld;
		public bool IsPressed() => MainKey != KeyCode.None && Input.GetKey(MainKey) && ModifiersHeld;
		public bool IsUp() => MainKey != KeyCode.None && Input.GetKeyUp(MainKey) && ModifiersHeld;
		public string Serialize() => string.Join(" + ", new[] { MainKey }.Concat(Modifiers));
		public static KeyboardShortcut Deserialize(string text)
		{
			var keys = (text ?? "").Split(new[] { '+', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(k => Enum.TryParse(k, true, out KeyCode c) ? c : KeyCode.None).ToArray();
			return keys.Length == 0 || keys.Contains(KeyCode.None) ? Empty : new KeyboardShortcut(keys[0], keys.Skip(1).ToArray());
		}
		public override string ToString() => MainKey == KeyCode.None ? "Not set" : string.Join(" + ", Modifiers.Concat(new[] { MainKey }));
		public bool Equals(KeyboardShortcut o) => MainKey == o.MainKey && Modifiers.SequenceEqual(o.Modifiers);
		public override bool Equals(object o) => o is KeyboardShortcut k && Equals(k);
		public override int GetHashCode() => MainKey.GetHashCode();
	}
}
