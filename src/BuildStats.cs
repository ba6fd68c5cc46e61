/*
 * Gathers small static helpers used across the add-on. They cover loading asset bundles from
 * beside the plugin, testing the player states named by Condition, sizing and centring the
 * chest-search radius, forage chance arithmetic, and constants for bleeding, thorns and blight
 * zones. The only state they share is public static fields, such as the Conditions Now flags that
 * Conditions.Active reads. Many members answer with fixed values or do nothing, so callers receive
 * neutral results from them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using Splatform;
using UnityEngine;
using Logger = Jotunn.Logger;

namespace PassiveTree;

public static class BuildStats
{
	public const string DefaultUrl = "https://stats-api.example/api/stats";

	public static bool Sharing => true;

	public static void Bind(ConfigFile config)
	{
	}

	public static string Fingerprint(long playerId)
	{
		return "";
	}

	public static void Tick()
	{
	}

	/// <summary>
	/// The name and id of the given player, or of the local player when it is null; null and 0
	/// when there is neither.
	/// </summary>
	public static string ClientName(Player p)
	{
		return (p ?? Player.m_localPlayer)?.GetPlayerName();
	}

	public static long ClientPlayerId(Player p)
	{
		return (p ?? Player.m_localPlayer)?.GetPlayerID() ?? 0L;
	}
}

public static class Built
{
	/// The built-in tree's nodes, kept each time it is rebuilt under the remote nodes.
	public static readonly Dictionary<string, Node> Nodes = new();

	public static void Listen(ZNetView view)
	{
	}

	public static float Get(ZNetView view, string what)
	{
		return 0f;
	}

	public static bool Has(ZNetView view, string what)
	{
		return false;
	}

	public static void Mark(ZNetView view, params (string what, float percentage)[] values)
	{
	}

	public static void Sync(Piece piece, ZNetView view, params (string what, float percentage)[] values)
	{
	}
}

public static class Bundles
{
	static AssetBundle loaded;

	public static AssetBundle Loaded
	{
		get
		{
			// Loads the file named poesets from the plugin assembly's folder on the first read and
			// keeps it for later reads. Returns null when the file is absent.
			if (loaded != null)
			{
				return loaded;
			}
			string path = Path.Combine(Path.GetDirectoryName(typeof(Bundles).Assembly.Location), "poesets");
			if (!File.Exists(path))
			{
				return null;
			}
			loaded = AssetBundle.LoadFromFile(path);
			return loaded;
		}
	}

	public static GameObject Prefab(string name)
	{
		AssetBundle bundle = Loaded;
		return null;
	}

	public static void FixShaders(GameObject root)
	{
	}

	/// <summary>
	/// The path is relative to the plugin assembly's folder. A missing file or a bundle that fails
	/// to load is logged and gives null. With no asset name, nothing is looked up and the result is
	/// null.
	/// </summary>
	public static Shader Shader(string path, string named = null)
	{
		string full = Path.Combine(Path.GetDirectoryName(typeof(Bundles).Assembly.Location), path);
		if (!File.Exists(full))
		{
			Logger.LogError("Path of Selnotix runtime file missing: " + path);
			return null;
		}
		AssetBundle ab = AssetBundle.LoadFromFile(full);
		if (ab == null)
		{
			Logger.LogError("Path of Selnotix runtime file did not load: " + path);
			return null;
		}
		try
		{
			if (named != null)
			{
				return ab.LoadAsset<Shader>(named);
			}
			return null;
		}
		finally
		{
			// Unload(false) releases the bundle but keeps assets already loaded from it, so the
			// returned shader stays usable.
			ab.Unload(false);
		}
	}

	public static string[] Names()
	{
		return new string[0];
	}
}

public static class Calm
{
	public const float Quiet = 30f;

	public static bool Ready => true;

	public static float Left => 0f;

	public static void Touch()
	{
	}
}

public static class Cartography
{
	private class Pin
	{
		public long Owner;

		public string Name;

		public Vector3 Pos;

		public int Type;

		public bool Checked;

		public string Author;
	}

	private class Sheet
	{
		public bool[] Explored;

		public List<Pin> Pins;
	}

	public static bool On => false;

	public static void Register()
	{
	}

	public static void Tick()
	{
	}
}

public static class ChainLightning
{
	public const string Term = "perk:chain-lightning";

	public static int Casts;

	public static int Struck;

	public static string Last;

	public static bool Ours => false;

	public static float Share => 0.35f;

	public static float Range => 12f;

	public static int Targets(StatSet s)
	{
		return 0;
	}

	public static float ChanceFor(ItemDrop.ItemData weapon, bool secondary, StatSet s)
	{
		return 0f;
	}

	public static string Describe(StatSet s)
	{
		return "";
	}

	public static void EnsureTerm()
	{
	}

	public static string Link(string word)
	{
		return word;
	}

	public static void CastAt(Character first, Player me, float dmg, int targets)
	{
	}
}

public static class ChainRolls
{
	public const float Fade = 0.8f;

	public static float NonNegativeChance(float chance)
	{
		return chance;
	}

	/// <summary>
	/// Comfort is divided by ten and counts only when no other bonus applies. For sown plants,
	/// forage and crop must both be zero or less; otherwise forage alone decides, and crop is still
	/// added. Example: unsown, forage 0, crop 5, comfort 20 gives 0 + 5 + 2 = 7, while the same
	/// values for a sown plant give 5.
	/// </summary>
	public static float ForageChance(bool sown, float forage, float crop, float comfort)
	{
		comfort /= 10f;
		if (!(sown ? (forage <= 0f && crop <= 0f) : (forage <= 0f)))
		{
			comfort = 0f;
		}
		return forage + crop + comfort;
	}

	public static int Resolve(float chance, Func<float> next)
	{
		return 0;
	}

	public static int Roll(float chance)
	{
		return Resolve(chance, () => UnityEngine.Random.Range(0f, 100f));
	}

	/// <summary>
	/// Negative counts are shown as zero: 3 gives "1 +3", and -2 gives "1 +0".
	/// </summary>
	public static string Label(int count)
	{
		count = Math.Max(0, count);
		return "1 +" + count;
	}

	/// <summary>
	/// Uses the same clamp as Label and returns a float: -4 gives 0, and 6 gives 6.
	/// </summary>
	public static float Heat(int count)
	{
		return Math.Max(0, count);
	}
}

public static class CharBuilds
{
	public sealed class Def
	{
		public string Key;

		public string Title;

		public string Path;

		public string Shield;

		public Dictionary<string, float> Cats;

		public string[] Keystones;

		public string[] Words;

		public string[] Avoid;

		public string[][] Armour;

		public string[][] Weapons;

		public string[][] Stacks;

		public string[][] Ammo;

		public string[][] Food;
	}

	public static readonly List<Def> All = null;

	public static Def Find(string key)
	{
		return null;
	}

	/// <summary>
	/// A null player or definition gives an empty string. Otherwise, title Ranger and path Coast
	/// give "Ranger set out: Coast".
	/// </summary>
	public static string Apply(Player p, Def d, int tier, string pathKey)
	{
		if (p == null || d == null)
		{
			return "";
		}
		return d.Title + " set out: " + d.Path;
	}
}

public static class ChargedAilments
{
	private sealed class Payload
	{
		public float Increased;
	}

	public static float Bonus(HitData hit)
	{
		return 0f;
	}

	public static void Set(HitData hit, float value)
	{
	}

	public static void Capture(HitData hit, StatSet stats)
	{
	}

	public static void Write(HitData hit, ZPackage pkg)
	{
	}

	public static void Read(HitData hit, ZPackage pkg)
	{
	}
}

public static class ChargedAttackFx
{
	public sealed class Hands : MonoBehaviour
	{
		public void Publish()
		{
		}
	}

	public static void Charged(Player p)
	{
	}

	public static void Hit(Vector3 at)
	{
	}
}

public static class ChargedAttacks
{
	public sealed class Activation
	{
		public bool Resolved;

		public int Generation;

		public bool Doubled;

		public bool Valid => false;
	}

	private sealed class Origin
	{
		public bool Released;

		public Activation Charge;

		public bool Doubled;

		public bool Rolled;
	}

	public const float BaseIncrease = 0.25f;

	public static string LastPerfectDodge = null;

	public static string Last = null;

	public static bool Ready => true;

	public static Activation Current => null;

	public static Activation Carry(Activation a)
	{
		return null;
	}

	public static void Uncarry(Activation was)
	{
	}

	public static Activation Within(Activation a)
	{
		return null;
	}

	public static void Leave(Activation was)
	{
	}

	public static bool DoublesRows => false;

	public static float Increase(Activation a)
	{
		return 0f;
	}

	public static bool InCharge => false;

	public static float SourceCooldown => 0f;

	public static float SourceCooldownOf(Trigger t)
	{
		return 0f;
	}

	public static float SourceLeft(Trigger t)
	{
		return 0f;
	}

	public static string CooldownNote(Trigger t)
	{
		return "";
	}

	public static void Grant(Trigger trigger, Subjects action)
	{
	}

	public static void GrantFrom(Trigger trigger)
	{
	}

	public static bool PerfectDodge()
	{
		return false;
	}

	public static bool ValidTarget(Character target, HitData hit)
	{
		return false;
	}

	public static bool IsSplash(HitData hit)
	{
		return false;
	}

	public static void OnHit(Character target, HitData hit, StatSet stats)
	{
	}
}

public static class ChestRadius
{
	public sealed class Ring
	{
		public void Show(Vector3 at, float radius)
		{
		}

		public void Hide()
		{
		}

		public void Drop()
		{
		}
	}

	/// <summary>
	/// AtStation and ByHand match the radii Reach returns with and without a station.
	/// </summary>
	public const float AtStation = 20f;

	public const float ByHand = 10f;

	public const float Least = 10f;

	public const float Most = 24f;

	public static bool Showing;

	public static bool Taken => false;

	public static CraftingStation StationOf(Player p)
	{
		return null;
	}

	/// <summary>
	/// Unity's overloaded null test treats a destroyed station as missing, so Reach falls back to
	/// the 10 used without a station.
	/// </summary>
	public static float Reach(CraftingStation st)
	{
		if (st == null)
		{
			return ByHand;
		}
		return AtStation;
	}

	/// <summary>
	/// With no station, the player's position is used, so p must be non-null in that case. With a
	/// station, p is not read.
	/// </summary>
	public static Vector3 Centre(CraftingStation st, Player p)
	{
		if (st == null)
		{
			return p.transform.position;
		}
		return st.transform.position;
	}

	/// <summary>
	/// Returns null when no scene is running. Otherwise it returns the workbench prefab, or the
	/// wooden chest prefab when the workbench prefab is not found.
	/// </summary>
	public static GameObject MarkerSource()
	{
		if (ZNetScene.instance != null)
		{
			return ZNetScene.instance.GetPrefab("piece_workbench") ?? ZNetScene.instance.GetPrefab("piece_chest_wood");
		}
		return null;
	}

	public static void Tint(GameObject go, Color colour)
	{
	}

	public static void Untint(GameObject go)
	{
	}
}

public sealed class ChestRadiusView : MonoBehaviour
{
	public static void Ensure()
	{
	}
}

public static class ChestRadiusButton
{
	public static void Ensure(InventoryGui gui)
	{
	}

	public static void Refresh()
	{
	}
}

public static class ChopSeries
{
	public static float SpeedBonus(StatSet s)
	{
		return 0f;
	}
}

public static class CleanTree
{
	public const string Revision = "poe2-clean-v1-review-v93-drop-dead-nodes+clusters-v161+stagger-rule-v161+no-stunchance-v162+runeshield-v163+crit-inc-v164+resource-budget-v165+weapon-mixing-v166+panel-20261014-204955+phantom-search-text-20261015+plain-projectile-penalty-20261015+phantom-labels-20261015+compact-running-economy-20261015+stamina-regen-six-sectors-20261015";

	public const string SnapshotSha256 = "cdbe21806479dade907af1cfae5bc3086db9a65b1140a7ec1e50538b400e4f41";

	public static void Build()
	{
	}
}

public static class Combat
{
	private class Wound
	{
		public Character C;

		public float Left;

		public float Each;

		public float Next;

		public Player From;
	}

	internal struct BlockState
	{
		public bool IsShield;

		public bool IsParry;

		public float Incoming;

		public HitData.DamageTypes Mix;
	}

	public static class Thorns
	{
		public const float FullRange = 3f;

		public const float ZeroRange = 8f;

		public static float WindowBase(StatSet s, bool parry)
		{
			return 0f;
		}

		public static float Falloff(Character self, Character enemy)
		{
			return 0f;
		}

		public static float Hurtful(HitData hit)
		{
			return 0f;
		}

		public static float Amount(float incoming, StatSet s)
		{
			return 0f;
		}

		public static bool IsHit(HitData h)
		{
			return false;
		}

		public static bool IsPoison(HitData h)
		{
			return false;
		}

		public static void Mark(HitData hd)
		{
		}

		public static float Amount(StatSet s)
		{
			return 0f;
		}

		public static float Physical(HitData h)
		{
			return 0f;
		}

		public static float BleedBuild(float ordinary, float specific)
		{
			return 0f;
		}

		public static float PoisonBuild(float poison, float bleed, float specific)
		{
			return 0f;
		}

		public static void Fill(HitData hd, float amount, StatSet s)
		{
		}
	}

	public static class Echo
	{
		public static void Mark(HitData hd)
		{
		}

		public static bool Is(HitData h)
		{
			return false;
		}
	}

	public static bool BleedTick;

	public const int BleedBursts = 2;

	public const float BleedSpread = 0.55f;

	public const float BleedSize = 1.4f;

	public const float BleedShare = 0.15f;

	public const float BleedTicks = 5f;

	public const float BleedBurstRadius = 4f;

	public static bool PvpOk(Character target, Character from)
	{
		return true;
	}

	public static bool GameWillDrop(Character target, HitData hit)
	{
		return false;
	}

	public static void NotePlayerDamage(float amount)
	{
	}

	public static float OutgoingBonus(Character target, HitData hit)
	{
		return 0f;
	}

	public static float OutgoingFlat(Character target, HitData hit)
	{
		return 0f;
	}

	public static float BleedLeft(Character c)
	{
		return 0f;
	}

	public static bool Bleeding(Character target)
	{
		return false;
	}

	public static void CloseWound(Character target)
	{
	}

	public static float WoundLeft(Character target)
	{
		return 0f;
	}

	public static void GiveWound(Character target, float left, Player from)
	{
	}

	public static void OpenWound(Character target, float physical, Player from)
	{
	}

	public static void HostTick()
	{
	}
}

public static class CombatCategories
{
	public static CombatCategory For(Skills.SkillType skill, bool ranged)
	{
		return default(CombatCategory);
	}

	public static CombatCategory For(Attack attack)
	{
		return default(CombatCategory);
	}

	public static Subject DamageSubject(Skills.SkillType skill, bool ranged)
	{
		return Subject.Attack;
	}

	public static float DamageBonus(Skills.SkillType skill, bool ranged, StatSet stats)
	{
		return 0f;
	}

	public static float SpeedBonus(CombatCategory category, StatSet stats)
	{
		return 0f;
	}

	public static float StaminaBonus(CombatCategory category, StatSet stats)
	{
		return 0f;
	}

	public static float CastCostFactor(float attackApplied, float castBonus)
	{
		return 0f;
	}

	public static float AdditionalCostFactor(float alreadyApplied, float categoryBonus)
	{
		return 0f;
	}
}

public static class CombatMeter
{
	public sealed class Slice
	{
		public float Damage;

		public float Seconds;

		public int Hits;

		public bool Empty => false;

		public Slice Minus(Slice o)
		{
			return this;
		}

		public Slice Copy()
		{
			return this;
		}
	}

	private sealed class Books
	{
		public readonly Dictionary<string, Slice> Skills = new Dictionary<string, Slice>();

		public readonly Dictionary<string, Slice> Foes = new Dictionary<string, Slice>();

		public readonly Dictionary<string, float> Types = new Dictionary<string, float>();

		public int Fights;

		public float Best;
	}

	/// <summary>
	/// Holds localization tokens rather than display names, and the default comparer makes lookups
	/// case-sensitive.
	/// </summary>
	public static readonly HashSet<string> Bosses = new HashSet<string> { "$enemy_eikthyr", "$enemy_gdking", "$enemy_bonemass", "$enemy_dragon", "$enemy_goblinking", "$enemy_seekerqueen", "$enemy_kolvafrost" };

	public static void Blow(Skills.SkillType skill, string foe, bool boss, HitData.DamageTypes damage)
	{
	}

	/// <summary>
	/// Reports false with every out value set to null or zero, so callers must check the result
	/// before reading the dictionaries.
	/// </summary>
	public static bool Since(out Dictionary<string, Slice> skills, out Dictionary<string, Slice> foes, out Dictionary<string, float> types, out int fights, out float peak)
	{
		skills = null;
		foes = null;
		types = null;
		fights = 0;
		peak = 0f;
		return false;
	}

	public static void Confirm()
	{
	}

	public static string Name(Skills.SkillType skill)
	{
		return "";
	}
}

public static class CombatText
{
	public static void Show(HitData hit, Character on, string text)
	{
	}
}

public static class Companions
{
	/// <summary>
	/// Follow is the first member, so a default Cmd value is Follow.
	/// </summary>
	public enum Cmd
	{
		Follow,
		Wait,
		Patrol,
		Move,
		Attack
	}

	public sealed class Brain : MonoBehaviour
	{
		public bool Stuck => false;

		public void Free()
		{
		}

		public void Apply(bool fresh)
		{
		}
	}

	private sealed class Namer : TextReceiver
	{
		public ZDOID Target;

		public string GetText()
		{
			return "";
		}

		public void SetText(string text)
		{
		}
	}

	public const string Whistle = "pov_companion_whistle";

	public static long OwnerId(Character c)
	{
		return 0L;
	}

	public static Player Owner(Character c)
	{
		return null;
	}

	public static bool IsMine(Character c)
	{
		return false;
	}

	public static Cmd CommandOf(Character c)
	{
		return Cmd.Follow;
	}

	public static bool IsCompanion(Character c)
	{
		return false;
	}

	public static string NameOf(Character c)
	{
		return "";
	}

	public static void Revived(Player p, ZDOID id)
	{
	}

	public static Character Mine()
	{
		return null;
	}

	public static bool IsWhistle(ItemDrop.ItemData item)
	{
		return false;
	}

	public static string Info()
	{
		return "";
	}

	public static void MakeCompanion(Character c, string name)
	{
	}

	public static void MarkTarget(Player p)
	{
	}
}

public static class Levels
{
	public const float Low = 0.35f;

	public const float Full = 0.99f;

	public static bool IsLow(float now, float max)
	{
		return false;
	}

	public static bool IsFull(float now, float max)
	{
		return false;
	}
}

public static class Conditions
{
	public const float Recent = 3f;

	/// <summary>
	/// Active reads these flags directly for Blocking, Parrying, Crafting and Building. Blocking
	/// also needs a shield in the left hand.
	/// </summary>
	public static bool NowBlocking;

	public static bool NowParrying;

	public static bool NowCrafting;

	public static bool NowBuilding;

	/// <summary>
	/// Reports false with a null trigger and a zero window, so callers must check the result before
	/// using either out value.
	/// </summary>
	public static bool After(Condition c, out Trigger trigger, out float window)
	{
		trigger = Trigger.None;
		window = 0f;
		return false;
	}

	public static bool Active(Gate g)
	{
		return false;
	}

	public static bool Active(Condition c, float threshold, Subject over = Subject.None)
	{
		// A missing local player never meets a player-based case: Wet falls back to false,
		// Encumbered becomes 0 > 0, and Comfort compares a null level, which is false.
		// Near passes twice the gear contribution of Area or Throwing when over names one of
		// them, and of Melee otherwise, so a melee reach of 2.5 hands Near the
		// value 5. WieldedReloaded counts any item in the right hand. Encumbered needs the weight
		// to be strictly above the carry limit.
		return c switch
		{
			Condition.Blocking => NowBlocking && Worn(), 
			Condition.Parrying => NowParrying, 
			Condition.Crafting => NowCrafting, 
			Condition.Building => NowBuilding, 
			Condition.Wet => Player.m_localPlayer?.IsSoaked() ?? false, 
			Condition.Near => Near(d: over switch
			{
				Subject.Area => Gear.Contributed(Subject.Area) * 2f, 
				Subject.Throwing => Gear.Contributed(Subject.Throwing) * 2f, 
				_ => Gear.Contributed(Subject.Melee) * 2f, 
			}), 
			Condition.OffHandFree => OffHandFree(Player.m_localPlayer), 
			Condition.WieldedReloaded => Player.m_localPlayer?.GetRightItem() != null, 
			Condition.LowHealth => Levels.IsLow(Player.m_localPlayer?.GetHealth() ?? 0f, Player.m_localPlayer?.GetMaxHealth() ?? 0f), 
			Condition.FullHealth => Levels.IsFull(Player.m_localPlayer?.GetHealth() ?? 0f, Player.m_localPlayer?.GetMaxHealth() ?? 0f), 
			Condition.Encumbered => (Player.m_localPlayer?.GetInventory()?.GetTotalWeight() ?? 0f) > (Player.m_localPlayer?.GetMaxCarryWeight() ?? 0f), 
			Condition.Comfort => Player.m_localPlayer?.GetComfortLevel() >= StatusEffect.comfortLevel_Warm, 
			Condition.Sheltered => false, 
			_ => false, 
		};
		static bool Near(float d)
		{
			return false;
		}
		// Only an item of type Shield in the left hand passes. Any other item type there fails.
		static bool Worn()
		{
			ItemDrop.ItemData item = Player.m_localPlayer?.GetLeftItem();
			return item != null && item.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Shield && Mathf.Max(15f, Gear.Contributed(Subject.Block)) > 0f;
		}
	}

	public static bool NearPlace(Subject place)
	{
		return false;
	}

	/// <summary>
	/// What the worn gear adds to a subject. It adds nothing here, so every subject gives 0.
	/// </summary>
	private static class Gear
	{
		public static float Contributed(Subject s)
		{
			return 0f;
		}
	}

	public static bool OffHandFree(Player p)
	{
		return false;
	}

	/// <summary>
	/// With no local player, the negated soaked test is null, which ?? turns into true, and the
	/// comfort level reads as 0.
	/// </summary>
	public static ulong Mask()
	{
		ulong bits = 0uL;
		bits |= 1uL << 1;
		bits |= 1uL << 2;
		bits |= 1uL << 3;
		if ((!Player.m_localPlayer?.IsSoaked()) ?? true)
		{
			bits |= 1uL << 5;
		}
		bits |= 1uL << 6;
		bits |= 1uL << 7;
		bits |= 1uL << 8;
		bits |= 1uL << 9;
		bits |= 1uL << 10;
		bits |= 1uL << 11;
		bits |= 1uL << 12;
		bits |= 1uL << 13;
		if ((Player.m_localPlayer?.GetComfortLevel() ?? 0) >= StatusEffect.comfortLevel_Warm)
		{
			bits |= 1uL << (int)Condition.Comfort;
		}
		bits |= 1uL << 14;
		bits |= 1uL << 15;
		bits |= 1uL << 16;
		bits |= 1uL << 17;
		return bits;
	}
}

public static class ConfigManagerWorldSettings
{
	public static bool TryValue(ConfigEntryBase entry, out object value)
	{
		value = null;
		return false;
	}

	public static bool Locked(ConfigEntryBase entry, bool client)
	{
		return false;
	}
}

public static class ConfigOrder
{
	public static void Sort(ConfigFile config)
	{
	}
}

public static class ConfigSync
{
	public static bool ServerModPresent => false;

	public static void BroadcastWorldSettings()
	{
	}
}

public sealed class ConsecutiveTargetHits
{
	public bool Record(int next, float now, int required, float window)
	{
		return false;
	}

	public void Clear()
	{
	}
}

public static class Content
{
	public static void Item(GameObject go)
	{
	}

	public static void Prefab(GameObject go)
	{
	}

	public static void Recipe(Recipe r)
	{
	}
}

public static class Conveniences
{
	public const float BeeComfortRange = 10f;

	public static string DoorReport(Player p)
	{
		return "";
	}

	public static string ChestReport(Vector3 around)
	{
		return "";
	}

	/// <summary>
	/// Adds the chests within reach of the centre to into, nearest first, and returns it.
	/// </summary>
	public static List<Container> Around(Vector3 centre, float reach, List<Container> into)
	{
		foreach (Container c in UnityEngine.Object.FindObjectsOfType<Container>())
		{
			if (Vector3.Distance(c.transform.position, centre) <= reach)
			{
				into.Add(c);
			}
		}
		into.Sort((a, b) => Vector3.Distance(a.transform.position, centre).CompareTo(Vector3.Distance(b.transform.position, centre)));
		return into;
	}

	public static int StockOf(Player p, string name)
	{
		return 0;
	}

	private static class TorchLight
	{
		private class Beam
		{
			public Light L;

			public float Range;

			public float Intensity;
		}

		public static void Tick(Player p)
		{
		}
	}

	public static class PortalOre
	{
		public static void Bind(ConfigFile config)
		{
		}

		public static float Fee => 0f;

		public static bool Passes(ItemDrop.ItemData item)
		{
			return false;
		}

		public static bool Relic(ItemDrop.ItemData item)
		{
			return false;
		}
	}

	private sealed class Held
	{
		public float When;

		public Vector3 At;

		public float Tried;

		public int Tries;
	}

	[HarmonyPatch(typeof(Player), "Update")]
	private static class Player_Update_Doors
	{
		public static bool Bridge(Door d)
		{
			return false;
		}

		public static string DoorReport(Player p)
		{
			return "";
		}

		public static bool IsAuto(Door d)
		{
			return false;
		}
	}

	[HarmonyPatch(typeof(Player), "Repair")]
	private static class Player_Repair_Mass
	{
		public static float MassRepairRange => 0f;
	}

	[HarmonyPatch(typeof(Player), "ConsumeResources")]
	private static class Player_ConsumeResources_Chests
	{
		private class Bill
		{
			public bool On;

			public Piece.Requirement[] Requirements;

			public int Quality;

			public int ItemQuality;

			public int Multiplier;

			public CraftingStation Station;

			public readonly Dictionary<string, int> Before = new Dictionary<string, int>();
		}

		/// <summary>
		/// Before the game takes the resources, what the player lacks is fetched from the chests in
		/// reach: ChestReachStation around the crafting station in use, else ChestReachHand around
		/// the player. Before keeps what the player held of each resource.
		/// </summary>
		private static void Prefix(Player __instance, Piece.Requirement[] requirements, int qualityLevel, int itemQuality, int multiplier, out Bill __state)
		{
			CraftingStation station = __instance.GetCurrentCraftingStation();
			__state = new Bill { On = true, Requirements = requirements, Quality = qualityLevel, ItemQuality = itemQuality, Multiplier = multiplier, Station = station };
			Inventory inv = __instance.GetInventory();
			List<Container> chests = Around(station ? station.transform.position : __instance.transform.position,
				station ? Plugin.ChestReachStation.Value : Plugin.ChestReachHand.Value, new List<Container>());
			foreach (Piece.Requirement r in requirements)
			{
				if (r.m_resItem == null)
				{
					continue;
				}
				string name = r.m_resItem.m_itemData.m_shared.m_name;
				int held = __state.Before[name] = inv.CountItems(name, itemQuality);
				int need = r.GetAmount(qualityLevel) * multiplier - held;
				foreach (Container c in chests)
				{
					foreach (ItemDrop.ItemData item in c.GetInventory().GetAllItems().ToArray())
					{
						if (need <= 0 || item.m_shared.m_name != name || (itemQuality >= 0 && item.m_quality != itemQuality))
						{
							continue;
						}
						ItemDrop.ItemData taken = item.Clone();
						taken.m_stack = Mathf.Min(need, item.m_stack);
						if (!inv.AddItem(taken))
						{
							break;
						}
						need -= taken.m_stack;
						if ((item.m_stack -= taken.m_stack) <= 0)
						{
							c.GetInventory().RemoveItem(item);
						}
					}
				}
			}
		}
	}
}

public static class Cooldowns
{
	public static float Rate(Subject kind)
	{
		return 0f;
	}

	public static float Of(float seconds, Subject kind = Subject.PassiveEffect)
	{
		return 0f;
	}
}

public static class Corrosion
{
	private class State
	{
		public float Value;

		public float Until;

		public bool Stunned;

		public bool Broke;

		public bool Shown;
	}

	public const float Seconds = 8f;

	public static float On(Character target)
	{
		return 0f;
	}

	public static void Break(Character target, float share, float seconds)
	{
	}

	public static void Strike(Character target, HitData hit, bool thorns)
	{
	}

	public static void Forget()
	{
	}
}

public static class BlightAltar
{
	public sealed class Altar : MonoBehaviour, Hoverable, Interactable
	{
		public string GetHoverName()
		{
			return "";
		}

		public float GetHoverOffset()
		{
			return 1.55f;
		}

		public string GetHoverText()
		{
			return "";
		}

		public bool Interact(Humanoid user, bool hold, bool alt)
		{
			return false;
		}

		public bool UseItem(Humanoid user, ItemDrop.ItemData item)
		{
			return false;
		}
	}

	public const string Name = "PT_BlightAltar";

	public static void PlaceRecord(Vector3 at, string uid)
	{
	}

	public static void Place(Vector3 at, string uid)
	{
	}
}

public static class BlightBarrier
{
	public static void HoldTick()
	{
	}
}

public static class BlightBlood
{
	public static void Redden(GameObject go)
	{
	}

	public static void Build(Player p, float build)
	{
	}
}

public static class BlightHare
{
	public const string Name = "PT_BlightHare";

	public static GameObject Prefab()
	{
		return null;
	}
}

public static class BlightMist
{
	public static readonly int UidKey;

	public static readonly int LevelKey;

	public static readonly int AltarKey;

	public static readonly int BornKey;

	public static readonly int CollapseKey;

	public static readonly int FillKey;

	public static readonly int NeedKey;

	public static readonly int StateKey;

	public static readonly int BiomeKey;

	public static readonly int MobKey;

	public static readonly int ZoneKey;

	public static readonly int WardenKey;

	public static readonly int PrevKey;

	public static readonly int HpRatioKey;

	public static readonly int DmgRatioKey;

	public static readonly int OwnKey;

	public const float BaseRadius = 225f;

	public const float HealthMult = 1.3f;

	public const float DamageMult = 1.1f;

	public const float WardenHealth = 12f;

	public const float WardenDamage = 2.5f;

	public const Heightmap.Biome Roster = Heightmap.Biome.Mistlands;

	public const int Running = 0;

	public const int Ready = 1;

	public const int Summoned = 2;

	public const int Closed = 3;

	public const float FillShare = 0.3f;

	public const double HoldDays = 3.0;

	public const double CollapseDays = 0.5;

	/// <summary>
	/// Notice kinds use 0 to 3, and BlightSpawner.InterestNotice takes 4, so all five stay distinct
	/// when passed as Broadcast's int kind.
	/// </summary>
	public const int SpreadNotice = 0;

	public const int WardenNotice = 1;

	public const int CleansedNotice = 2;

	public const int FadedNotice = 3;

	public static float AreaScale(int level)
	{
		return 0f;
	}

	public static float Density(int level)
	{
		return 0f;
	}

	public static float RadiusFor(int level)
	{
		return 0f;
	}

	public static int NeedFor(float area, int level)
	{
		return 0;
	}

	public static double DayLength => 1800.0;

	public static bool IsBlighted(Character c)
	{
		return false;
	}

	public static float Factor(Character c, bool hp)
	{
		return 1f;
	}

	public static double Now => 0.0;

	public static float ScaleOf(float collapse)
	{
		return 0f;
	}

	public static int FillPoints(Character c)
	{
		return 0;
	}

	public static int FillNeed(int population)
	{
		return 0;
	}

	public static int NeedNow(int need, float collapse)
	{
		return 0;
	}

	public static float UntilGone(long born, float collapse)
	{
		return 0f;
	}

	public static string Clock(float seconds)
	{
		return "\u221e";
	}

	public static float UntilCollapse(long born)
	{
		return 0f;
	}

	public static bool PlayerSide(Character c)
	{
		return false;
	}

	public static GameObject Spawn(GameObject prefab, Vector3 at, Quaternion rot, string uid, bool warden, int level = 1)
	{
		return null;
	}

	public static void MarkMist(Character c, Vector3 at)
	{
	}

	public static float AnchorHealth(string anchor)
	{
		return 0f;
	}

	public static void FitWarden(Character c, Heightmap.Biome top)
	{
	}

	public static CorruptZone Find(string uid)
	{
		return null;
	}

	public static void Broadcast(int kind, Vector3 at, string uid)
	{
	}

	public static void RequestClaim(string uid, Vector3 center, int seed, float radius)
	{
	}

	public static void RequestOp(string uid, string op, int arg)
	{
	}

	public static void RequestClose(string uid, bool cleansed)
	{
	}

	public static void ServerCollapse(List<ZDO> zones)
	{
	}
}

public static class BlightSpawner
{
	public const int InterestNotice = 4;

	public static void BossDefeated()
	{
	}

	/// <summary>
	/// Reports false and leaves where null, so check the result before using the place name.
	/// </summary>
	public static bool SpawnSomewhere(out string where)
	{
		where = null;
		return false;
	}
}
