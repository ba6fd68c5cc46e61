// Plain stand-in for the game's creatures and players (Character, Humanoid, Player, PlayerProfile,
// Skills, StatusEffect, SE_Stats, SEMan): health really takes damage, humanoids really hold and
// equip items, status effects really tick, the profile really keeps the player's data in its file.
// Rendering, physics, audio: none.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Character : MonoBehaviour
{
	public string m_name = "";
	public bool m_boss;
	public float m_health = 100f;
	public ZNetView m_nview;
	protected SEMan m_seman;

	// Health and max health live in the ZDO, as the game keeps them.
	protected virtual void Awake()
	{
		m_nview = GetComponent<ZNetView>() ?? gameObject.AddComponent<ZNetView>();
		m_seman = new SEMan(this);
	}

	public bool IsBoss() => m_boss;
	public int m_level = 1;
	public int GetLevel() => m_level;
	// Tamed state lives in the ZDO, as the game keeps it.
	public virtual bool IsTamed() => m_nview.GetZDO().GetBool("tamed");
	public ZDOID GetZDOID() => m_nview.GetZDO().m_uid;
	public SEMan GetSEMan() => m_seman;
	public float GetMaxHealth() => m_nview.GetZDO().GetFloat("max_health", m_health);
	public void SetMaxHealth(float health) => m_nview.GetZDO().Set("max_health", health);
	public float GetHealth() => m_nview.GetZDO().GetFloat("health", GetMaxHealth());
	public void SetHealth(float health) => m_nview.GetZDO().Set("health", Mathf.Clamp(health, 0f, GetMaxHealth()));
	public StatusEffect AddStatusEffect(StatusEffect se) => m_seman.AddStatusEffect(se);

	/// <summary>Sends the hit to the object's owner (here always this process), which takes it in RPC_Damage.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Damage(HitData hit) => RPC_Damage(ZNet.GetUID(), hit);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RPC_Damage(long sender, HitData hit)
	{
		if (GetHealth() > 0f) SetHealth(GetHealth() - hit.GetTotalDamage());
	}
}

public class Humanoid : Character
{
	public Inventory m_inventory = new Inventory("Inventory", null, 8, 4);
	public ItemDrop.ItemData m_rightItem, m_leftItem, m_chestItem, m_legItem, m_helmetItem, m_shoulderItem, m_utilityItem;
	// Customization items sit in numbered slots from 2 up.
	readonly Dictionary<int, ItemDrop.ItemData> slots = new Dictionary<int, ItemDrop.ItemData>();

	public Inventory GetInventory() => m_inventory;
	public ItemDrop.ItemData GetRightItem() => m_rightItem;
	public ItemDrop.ItemData GetLeftItem() => m_leftItem;
	public ItemDrop.ItemData GetEquipmentInSlot(int slot) => slots.TryGetValue(slot, out var item) ? item : null;

	/// <summary>Puts the item in the slot its type goes to; two-handed items free both hands.</summary>
	public bool EquipItem(ItemDrop.ItemData item)
	{
		switch (item.m_shared.m_itemType)
		{
			case ItemDrop.ItemData.ItemType.Shield: UnequipItem(m_leftItem); m_leftItem = item; break;
			case ItemDrop.ItemData.ItemType.Bow: UnequipItem(m_leftItem); UnequipItem(m_rightItem); m_leftItem = item; break;
			case ItemDrop.ItemData.ItemType.TwoHandedWeapon: UnequipItem(m_leftItem); UnequipItem(m_rightItem); m_rightItem = item; break;
			case ItemDrop.ItemData.ItemType.OneHandedWeapon: case ItemDrop.ItemData.ItemType.Torch: case ItemDrop.ItemData.ItemType.Tool: UnequipItem(m_rightItem); m_rightItem = item; break;
			case ItemDrop.ItemData.ItemType.Chest: UnequipItem(m_chestItem); m_chestItem = item; break;
			case ItemDrop.ItemData.ItemType.Legs: UnequipItem(m_legItem); m_legItem = item; break;
			case ItemDrop.ItemData.ItemType.Helmet: UnequipItem(m_helmetItem); m_helmetItem = item; break;
			case ItemDrop.ItemData.ItemType.Shoulder: UnequipItem(m_shoulderItem); m_shoulderItem = item; break;
			case ItemDrop.ItemData.ItemType.Utility: UnequipItem(m_utilityItem); m_utilityItem = item; break;
			case ItemDrop.ItemData.ItemType.Customization: int slot = 2; while (slots.ContainsKey(slot)) slot++; slots[slot] = item; break;
			default: return false;
		}
		item.m_equipped = true;
		return true;
	}

	public void UnequipItem(ItemDrop.ItemData item)
	{
		if (item == null) return;
		if (m_rightItem == item) m_rightItem = null;
		if (m_leftItem == item) m_leftItem = null;
		if (m_chestItem == item) m_chestItem = null;
		if (m_legItem == item) m_legItem = null;
		if (m_helmetItem == item) m_helmetItem = null;
		if (m_shoulderItem == item) m_shoulderItem = null;
		if (m_utilityItem == item) m_utilityItem = null;
		foreach (var slot in slots.Where(s => s.Value == item).Select(s => s.Key).ToList()) slots.Remove(slot);
		item.m_equipped = false;
	}
}

public class Player : Humanoid
{
	public static Player m_localPlayer;
	static readonly List<Player> s_players = new List<Player>();
	public Skills m_skills = new Skills();
	public long m_playerID = 1;
	public CraftingStation m_currentStation;
	public CraftingStation GetCurrentCraftingStation() => m_currentStation;
	public string m_playerName = "Player";
	public float m_maxCarryWeight = 300f;
	public int m_comfortLevel;
	public bool m_soaked;
	public readonly Dictionary<string, string> m_knownTexts = new Dictionary<string, string>();
	/// <summary>Eaten foods by name, with the seconds each has left.</summary>
	public readonly Dictionary<string, float> m_foods = new Dictionary<string, float>();
	/// <summary>Other data kept with the character, by name.</summary>
	public readonly Dictionary<string, string> m_customData = new Dictionary<string, string>();

	protected override void Awake()
	{
		base.Awake();
		s_players.Add(this);
	}

	public static Player GetPlayer(long playerID) => s_players.Find(p => p && p.m_playerID == playerID);
	public long GetPlayerID() => m_playerID;
	public string GetPlayerName() => m_playerName;
	public float GetSkillLevel(Skills.SkillType skill) => m_skills.GetSkillLevel(skill);
	public float GetMaxCarryWeight() => m_maxCarryWeight;
	public int GetComfortLevel() => m_comfortLevel;
	public bool IsSoaked() => m_soaked;
	public void AddKnownText(string label, string text) => m_knownTexts[label] = text;

	/// <summary>One frame: foods wear off and status effects tick.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		UpdateFood(Time.deltaTime, false);
		m_seman.Update(Time.deltaTime);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateFood(float dt, bool forceUpdate)
	{
		foreach (var food in m_foods.Keys.ToList())
			if ((m_foods[food] -= dt) <= 0f) m_foods.Remove(food);
	}

	/// <summary>Restores the item's durability in full.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Repair(ItemDrop.ItemData toolItem, Piece repairPiece)
	{
		if (toolItem != null) toolItem.m_durability = toolItem.m_shared.m_maxDurability;
	}

	/// <summary>Writes the character's data: here its custom data.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Save(ZPackage pkg)
	{
		pkg.Write(m_customData.Count);
		foreach (var pair in m_customData) { pkg.Write(pair.Key); pkg.Write(pair.Value); }
	}

	/// <summary>Reads what Save wrote; an empty package is a new character.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Load(ZPackage pkg)
	{
		m_customData.Clear();
		for (int n = pkg.Size() > 0 ? pkg.ReadInt() : 0; n > 0; n--) m_customData[pkg.ReadString()] = pkg.ReadString();
	}

	/// <summary>Takes each requirement's amount from the inventory.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ConsumeResources(Piece.Requirement[] requirements, int qualityLevel, int itemQuality = -1, int multiplier = 1)
	{
		foreach (var r in requirements)
			if (r.m_resItem != null)
				m_inventory.RemoveItem(r.m_resItem.m_itemData.m_shared.m_name, r.GetAmount(qualityLevel) * multiplier, itemQuality);
	}
}

public class PlayerProfile
{
	public Vector3 m_customSpawnPoint;
	public Vector3 GetCustomSpawnPoint() => m_customSpawnPoint;
	/// <summary>The character file, under the loader's root folder.</summary>
	public string m_filename = Path.Combine(BepInEx.Paths.BepInExRootPath, "characters", "player.fch");

	/// <summary>Writes the player's data (Player.Save) to the character file.</summary>
	public void SavePlayerData(Player player)
	{
		var pkg = new ZPackage();
		player.Save(pkg);
		Directory.CreateDirectory(Path.GetDirectoryName(m_filename));
		File.WriteAllBytes(m_filename, pkg.GetArray());
	}

	/// <summary>Hands the player its data from the character file (Player.Load); a new character has none.</summary>
	public void LoadPlayerData(Player player) => player.Load(File.Exists(m_filename) ? new ZPackage(File.ReadAllBytes(m_filename)) : new ZPackage());
}

public class Skills
{
	public enum SkillType { None, Swords, Knives, Clubs, Polearms, Spears, Blocking, Axes, Bows, ElementalMagic, BloodMagic, Unarmed, Pickaxes, WoodCutting, Crossbows, Jump = 100, Sneak, Run, Swim, Fishing, Cooking, Farming, Crafting, All = 999 }
	readonly Dictionary<SkillType, float> levels = new Dictionary<SkillType, float>();
	public float GetSkillLevel(SkillType skill) => levels.TryGetValue(skill, out var l) ? l : 0f;
	public void SetSkillLevel(SkillType skill, float level) => levels[skill] = level;
}

public class StatusEffect : ScriptableObject
{
	public const int comfortLevel_Warm = 2;
	public string m_name = "";
	public string m_tooltip = "";
	public string m_category = "";
	public float m_ttl;
	public float m_time;
	public Character m_character;

	public int NameHash() => name.GetStableHashCode();
	public StatusEffect Clone() => (StatusEffect)MemberwiseClone();
	public virtual void Setup(Character character) => m_character = character;
	public virtual void UpdateStatusEffect(float dt) => m_time += dt;
	public virtual bool IsDone() => m_ttl > 0f && m_time > m_ttl;
	public virtual string GetIconText() => m_ttl > 0f ? Mathf.CeilToInt(m_ttl - m_time).ToString() : "";
	public virtual void ModifyAttack(Skills.SkillType skill, ref HitData hitData) { }
}

public class SE_Stats : StatusEffect { }

/// <summary>A character's running status effects.</summary>
public class SEMan
{
	readonly Character owner;
	public readonly List<StatusEffect> m_statusEffects = new List<StatusEffect>();
	public SEMan(Character character) => owner = character;

	/// <summary>Runs a copy of the effect; one already running restarts its timer instead.</summary>
	public StatusEffect AddStatusEffect(StatusEffect se)
	{
		var have = m_statusEffects.Find(s => s.NameHash() == se.NameHash());
		if (have != null) { have.m_time = 0f; return have; }
		var copy = se.Clone();
		copy.m_time = 0f;
		copy.Setup(owner);
		m_statusEffects.Add(copy);
		return copy;
	}

	public void StopStatusEffect(int nameHash) => m_statusEffects.RemoveAll(s => s.NameHash() == nameHash);

	public void Update(float dt)
	{
		foreach (var s in m_statusEffects.ToArray()) s.UpdateStatusEffect(dt);
		m_statusEffects.RemoveAll(s => s.IsDone());
	}
}
