// Plain stand-in for the game's items and crafting (ItemDrop, Inventory, InventoryGui, ObjectDB,
// Recipe, Piece, CraftingStation, CookingStation, Container, DropTable, CharacterDrop): an
// inventory really holds items and the object database really finds prefabs by name.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
	public ItemData m_itemData = new ItemData();

	public class ItemData
	{
		public enum ItemType { None, Material, Consumable, OneHandedWeapon, Bow, Shield, Helmet, Chest, Ammo = 9, Customization, Legs, Hands, Trophy, TwoHandedWeapon, Torch, Misc, Shoulder, Utility, Tool, AmmoNonEquipable, Attach_Atgeir, Fish, TwoHandedWeaponLeft, Trinket }

		public class SharedData
		{
			public string m_name = "";
			public ItemType m_itemType = ItemType.Material;
			public int m_maxStackSize = 1;
			public float m_weight = 1f;
			public float m_maxDurability = 100f;
			public float m_food, m_foodStamina;
			public HitData.DamageTypes m_damages;
			public Skills.SkillType m_skillType = Skills.SkillType.None;
			public string m_setName = "";
			public int m_setSize;
		}

		public SharedData m_shared = new SharedData();
		public int m_stack = 1;
		public int m_quality = 1;
		public float m_durability = 100f;
		public bool m_equipped;
		public Vector2i m_gridPos;
		public GameObject m_dropPrefab;
		public Dictionary<string, string> m_customData = new Dictionary<string, string>();

		public ItemData Clone() => (ItemData)MemberwiseClone();
		public float Weight() => m_shared.m_weight * m_stack;
	}
}

/// <summary>A grid of items; stacks of the same name and quality fill up to the stack size.</summary>
public class Inventory
{
	readonly string m_name;
	readonly int m_width, m_height;
	readonly List<ItemDrop.ItemData> m_inventory = new List<ItemDrop.ItemData>();

	public Inventory(string name, Sprite bkg, int w, int h) { m_name = name; m_width = w; m_height = h; }

	public List<ItemDrop.ItemData> GetAllItems() => m_inventory;
	public int CountItems(string name, int quality = -1) => m_inventory.Where(i => i.m_shared.m_name == name && (quality < 0 || i.m_quality == quality)).Sum(i => i.m_stack);
	public float GetTotalWeight() => m_inventory.Sum(i => i.Weight());

	/// <summary>Adds the item, filling existing stacks first, then free cells a full stack each; false when there's no room for the rest.</summary>
	public bool AddItem(ItemDrop.ItemData item)
	{
		foreach (var s in m_inventory.Where(s => s != item && s.m_shared.m_name == item.m_shared.m_name && s.m_quality == item.m_quality))
		{
			int move = Mathf.Min(item.m_stack, s.m_shared.m_maxStackSize - s.m_stack);
			if (move > 0) { s.m_stack += move; item.m_stack -= move; }
		}
		if (item.m_stack <= 0) return true;
		for (int y = 0; y < m_height; y++)
			for (int x = 0; x < m_width; x++)
				if (!m_inventory.Any(i => i.m_gridPos.x == x && i.m_gridPos.y == y))
				{
					var put = item;
					if (item.m_stack > item.m_shared.m_maxStackSize) { put = item.Clone(); put.m_stack = item.m_shared.m_maxStackSize; item.m_stack -= put.m_stack; }
					put.m_gridPos = new Vector2i(x, y);
					m_inventory.Add(put);
					if (put == item) return true;
				}
		return false;
	}

	/// <summary>Adds a fresh item made from the named prefab; null when there's no such prefab or no room.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ItemDrop.ItemData AddItem(string name, int stack, int quality, int variant, long crafterID, string crafterName)
	{
		var drop = ObjectDB.instance ? ObjectDB.instance.GetItemPrefab(name)?.GetComponent<ItemDrop>() : null;
		if (drop == null) return null;
		var item = drop.m_itemData.Clone();
		item.m_dropPrefab = drop.gameObject;
		item.m_stack = stack;
		item.m_quality = quality;
		item.m_durability = item.m_shared.m_maxDurability;
		return AddItem(item) ? item : null;
	}

	public bool RemoveItem(ItemDrop.ItemData item) => m_inventory.Remove(item);

	/// <summary>Takes the amount from the stacks with that name (and quality, unless -1).</summary>
	public void RemoveItem(string name, int amount, int itemQuality = -1)
	{
		foreach (var item in m_inventory.Where(i => i.m_shared.m_name == name && (itemQuality < 0 || i.m_quality == itemQuality)).ToList())
		{
			int take = Mathf.Min(amount, item.m_stack);
			item.m_stack -= take;
			amount -= take;
			if (item.m_stack <= 0) m_inventory.Remove(item);
		}
	}
}

public class InventoryGui : MonoBehaviour
{
	public static InventoryGui instance;
	public Recipe m_craftRecipe;
	/// <summary>The item being upgraded, or null to craft a new one.</summary>
	public ItemDrop.ItemData m_craftUpgradeItem;
	void Awake() => instance = this;

	/// <summary>Crafts the selected recipe: takes its resources and gives the item. An upgrade takes
	/// the old item off and out, and gives one a quality higher in its cell.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DoCrafting(Player player)
	{
		if (m_craftRecipe == null || m_craftRecipe.m_item == null) return;
		var old = m_craftUpgradeItem;
		int quality = (old?.m_quality ?? 0) + 1;
		player.ConsumeResources(m_craftRecipe.m_resources, quality);
		if (old != null) { player.UnequipItem(old); player.GetInventory().RemoveItem(old); }
		var made = player.GetInventory().AddItem(m_craftRecipe.m_item.name, m_craftRecipe.m_amount, quality, 0, player.GetPlayerID(), player.GetPlayerName());
		if (made != null && old != null) made.m_gridPos = old.m_gridPos;
	}
}

/// <summary>The item, recipe and status-effect database.</summary>
public class ObjectDB : MonoBehaviour
{
	public static ObjectDB instance;
	public List<GameObject> m_items = new List<GameObject>();
	public List<Recipe> m_recipes = new List<Recipe>();
	public List<StatusEffect> m_StatusEffects = new List<StatusEffect>();
	readonly Dictionary<int, GameObject> itemByHash = new Dictionary<int, GameObject>();

	void Awake()
	{
		instance = this;
		UpdateRegisters();
	}

	/// <summary>Indexes m_items by prefab name; run again after adding items.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateRegisters()
	{
		itemByHash.Clear();
		foreach (var go in m_items) if (go) itemByHash[go.name.GetStableHashCode()] = go;
	}

	public GameObject GetItemPrefab(string name) => itemByHash.TryGetValue(name.GetStableHashCode(), out var go) ? go : null;
	public Recipe GetRecipe(ItemDrop.ItemData item) => m_recipes.Find(r => r.m_item != null && r.m_item.m_itemData.m_shared.m_name == item.m_shared.m_name);
	public StatusEffect GetStatusEffect(string name) => m_StatusEffects.Find(s => s && s.name == name);
}

public class Recipe : ScriptableObject
{
	public ItemDrop m_item;
	public int m_amount = 1;
	public CraftingStation m_craftingStation;
	public Piece.Requirement[] m_resources = new Piece.Requirement[0];
}

public class Piece : MonoBehaviour
{
	long creator;
	public void SetCreator(long uid) => creator = uid;
	public bool IsCreator() => Player.m_localPlayer != null && creator == Player.m_localPlayer.GetPlayerID();

	public class Requirement
	{
		public ItemDrop m_resItem;
		public int m_amount = 1;
		public int m_amountPerLevel = 1;
		public int GetAmount(int qualityLevel) => qualityLevel <= 1 ? m_amount : (qualityLevel - 1) * m_amountPerLevel;
	}
}

public class CraftingStation : MonoBehaviour { public string m_name = ""; }

public class CookingStation : MonoBehaviour { }

public class Container : MonoBehaviour
{
	public Inventory m_inventory = new Inventory("Chest", null, 5, 4);
	public Inventory GetInventory() => m_inventory;
}

public class DropTable { }

public class CharacterDrop : MonoBehaviour
{
	public class Drop { }
}
