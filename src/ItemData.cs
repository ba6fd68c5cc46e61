/*
 * Item-data helpers built around string constants. Identify marks items unidentified or
 * born-locked and applies a rune inside an inventory, reporting a reason or a result through out
 * strings. Implicits registers per-prefab Def ranges and rolls them with a System.Random.
 * ItemAffixCodec turns affix rows into a single string and back, and ItemAffixes reads mods,
 * bonuses and durability off an item and stamps it. ItemCorruption flags corruption,
 * ItemDrawersCompat normalises data keys, and Items finds and gives prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree
{
    public static class Identify
    {
        /// <summary>
        /// These three are consts, so referencing assemblies bake their text in at compile time.
        /// </summary>
        public const string Key = "pt.unid";
        public const string BornKey = "pt.born";
        public const string InsightRune = "PT_RuneOfInsight";

        /// <summary>
        /// Private nested MonoBehaviour whose static Show and Hide can be called only from inside
        /// Identify.
        /// </summary>
        private sealed class Cursor : MonoBehaviour
        {
            public static void Show(Sprite icon)
            {
                throw null;
            }

            public static void Hide()
            {
                throw null;
            }
        }

        public static bool Unidentified(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static bool Relevant(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static bool Unstamp(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static void Birth(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static bool BornLocked(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static void TellNeedsIdentify()
        {
            throw null;
        }

        public static bool Armed
        {
            get
            {
                throw null;
            }
        }

        public static string ArmedSigil
        {
            get
            {
                throw null;
            }
        }

        public static bool CanTarget(ItemDrop.ItemData rune, ItemDrop.ItemData item)
        {
            throw null;
        }

        public static void DimSlot(InventoryElement e, ItemDrop.ItemData item)
        {
            throw null;
        }

        /// <summary>
        /// why is an out parameter, so it has to be assigned on every path that returns, whether
        /// the result is true or false.
        /// </summary>
        public static bool Writable(Inventory holder, out string why)
        {
            throw null;
        }

        public static void Saved(Inventory holder)
        {
            throw null;
        }

        /// <summary>
        /// Both why and done are out parameters and are assigned on every path that returns.
        /// </summary>
        public static bool ApplyIn(Inventory holder, string rune, ItemDrop.ItemData item, out string why, out string done)
        {
            throw null;
        }
    }

    public static class Implicits
    {
        public const string Key = "pt.implicit";

        /// <summary>
        /// Holds an id, an int range from Min to Max, display text, and Shown, a function from an
        /// item to an int.
        /// </summary>
        public sealed class Def
        {
            public string Id;
            public int Min;
            public int Max;
            public string Text;
            public Func<ItemDrop.ItemData, int> Shown;
        }

        /// <summary>
        /// static readonly: each can be assigned only during static initialisation.
        /// </summary>
        public static readonly Def Food;
        public static readonly Def Potion;
        public static readonly Def CarryWeight;

        public static int EquipCarryWeight(ItemDrop.ItemData item)
        {
            throw null;
        }

        public static void RegisterShown(string prefab, Def def)
        {
            throw null;
        }

        public static void Register(string prefab, Def def, int min, int max)
        {
            throw null;
        }

        public static bool Has(ItemDrop.ItemData item)
        {
            throw null;
        }

        /// <summary>
        /// The tuple elements have no names, so callers read them as Item1 for the Def and Item2
        /// for the int.
        /// </summary>
        public static List<(Def, int)> Of(ItemDrop.ItemData item)
        {
            throw null;
        }

        public static int Value(ItemDrop.ItemData item, Def def)
        {
            throw null;
        }

        /// <summary>
        /// System.Random is written out in full because both System and UnityEngine are imported,
        /// so a bare Random would be ambiguous.
        /// </summary>
        public static void Roll(ItemDrop.ItemData item, System.Random rng)
        {
            throw null;
        }

        public static Dictionary<string, (int, int)> Ranges(ItemDrop.ItemData item)
        {
            throw null;
        }

        /// <summary>
        /// Two Line overloads: this one takes an int value, the next a string, and the argument's
        /// type decides which one runs.
        /// </summary>
        public static string Line(Def def, int value)
        {
            throw null;
        }

        public static string Line(Def def, string shown)
        {
            throw null;
        }

        /// <summary>
        /// An unnamed five-element tuple, read as Item1 for the Def, Item2 to Item4 for the ints
        /// and Item5 for the bool.
        /// </summary>
        public static List<(Def, int, int, int, bool)> Rows(ItemDrop.ItemData item)
        {
            throw null;
        }

        public static string Range(int min, int max)
        {
            throw null;
        }

        public static void MarkPreview(ItemDrop.ItemData item)
        {
            throw null;
        }
    }

    public static class ItemAffixCodec
    {
        /// <summary>
        /// One affix row: a Source string with its Mod.
        /// </summary>
        public sealed class Row
        {
            public string Source;
            public Mod Mod;
            /// <summary>Stat and Value read and write the row's Mod, creating it on first write.</summary>
            public Stat Stat { get => Mod?.Stat ?? Stat.None; set => (Mod ??= new Mod()).Stat = value; }
            public float Value { get => Mod?.Value ?? 0f; set => (Mod ??= new Mod()).Value = value; }
            /// <summary>The resource the row acts on; Subject.None for none.</summary>
            public Subject Resource;
        }

        /// <summary>Writes the rows in the format Decode reads, enums by name.</summary>
        public static string Encode(IList<Row> rows)
        {
            var records = new List<string>();
            foreach (var row in rows)
                records.Add(string.Join("|", row.Source, row.Stat, row.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture),
                    row.Mod?.Form ?? default, row.Mod?.Key ?? "", row.Resource));
            return string.Join(";", records);
        }

        /// <summary>
        /// Reads rows stored as ';'-separated records of '|'-separated fields,
        /// Source|Stat|Value[|Form[|Key[|Resource]]]: enums by name or number, Value in invariant
        /// digits, an empty Key for a stat mod. Null or empty text gives no rows, a record whose
        /// stat or value does not parse is skipped, and a missing or unreadable Form or Resource
        /// reads as the enum's default.
        /// </summary>
        public static List<Row> Decode(string raw)
        {
            var rows = new List<Row>();
            if (string.IsNullOrEmpty(raw)) return rows;
            foreach (string record in raw.Split(';'))
            {
                string[] f = record.Split('|');
                if (f.Length < 3 || !Enum.TryParse(f[1], out Stat stat)
                    || !float.TryParse(f[2], System.Globalization.NumberStyles.Float,
                        System.Globalization.CultureInfo.InvariantCulture, out float value))
                    continue;
                rows.Add(new Row
                {
                    Source = f[0],
                    Mod = new Mod
                    {
                        Stat = stat,
                        Value = value,
                        Form = f.Length > 3 && Enum.TryParse(f[3], out Form form) ? form : default,
                        Key = f.Length > 4 && f[4] != "" ? f[4] : null,
                    },
                    Resource = f.Length > 5 && Enum.TryParse(f[5], out Subject resource) ? resource : Subject.None,
                });
            }
            return rows;
        }

        public static bool RollImprove(List<Row> rows, string source, Mod mod, float chance, float roll)
        {
            throw null;
        }

        public static void Improve(List<Row> rows, string source, Mod mod)
        {
            throw null;
        }
    }

    public static class ItemAffixes
    {
        /// <summary>
        /// A const, so its text is baked into referencing assemblies at compile time.
        /// </summary>
        public const string Key = "PathOfSelnotix.ItemAffixes.v1";

        /// <summary>
        /// Private cache record: raw text, gear and signature strings, legacy and current
        /// durability, decoded rows and the resulting StatSet.
        /// </summary>
        private sealed class Entry
        {
            public string Raw;
            public string Gear;
            public string Sig;
            public float LegacyDur;
            public float Dur;
            public List<ItemAffixCodec.Row> Rows;
            public StatSet Stats;
        }

        public static bool IsLocal(Mod m)
        {
            throw null;
        }

        public static void Invalidate(ItemDrop.ItemData item)
        {
            throw null;
        }

        public static float Durability(ItemDrop.ItemData item)
        {
            throw null;
        }

        /// <summary>
        /// The mods of the affix rows stored on the item under Key, in stored order; an item with
        /// nothing stored has none.
        /// </summary>
        public static IEnumerable<Mod> Mods(ItemDrop.ItemData item)
        {
            item.m_customData.TryGetValue(Key, out string raw);
            return ItemAffixCodec.Decode(raw).ConvertAll(row => row.Mod);
        }

        /// <summary>True when one of the item's stored mods is of the stat.</summary>
        public static bool Has(ItemDrop.ItemData item, Stat stat)
        {
            foreach (var mod in Mods(item)) if (mod.Stat == stat) return true;
            return false;
        }

        /// <summary>
        /// Bonus, Apply and Factor all let action be left out, which passes Subject.None.
        /// </summary>
        public static float Bonus(ItemDrop.ItemData item, Stat stat, Subject action = Subject.None)
        {
            throw null;
        }

        public static float Apply(ItemDrop.ItemData item, Stat stat, float value, Subject action = Subject.None)
        {
            throw null;
        }

        public static float Factor(ItemDrop.ItemData item, Stat stat, Subject action = Subject.None)
        {
            throw null;
        }

        public static void Stamp(ItemDrop.ItemData item)
        {
            throw null;
        }

        public static void StampForged(ItemDrop.ItemData item, float damage, float armour, float dur)
        {
            throw null;
        }

        public static string DescribeHead(Mod m, Func<string, string> paint = null)
        {
            throw null;
        }

        /// <summary>
        /// d is passed by ref, so any change lands in the caller's damage variable rather than in a
        /// copy.
        /// </summary>
        public static void ConvertedLocal(ItemDrop.ItemData item, ref HitData.DamageTypes d, Conversion.Converted conv)
        {
            throw null;
        }
    }

    public static class ItemCorruption
    {
        /// <summary>
        /// Two consts, baked into referencing assemblies at compile time.
        /// </summary>
        public const string Key = "pt.corrupt";
        public const string TearId = "PT_Jewel_TearOfTheMistMother";

        public static bool Is(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static void Set(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static bool BornCorrupted(ItemDrop.ItemData it)
        {
            throw null;
        }

        public static void TellCannotModify()
        {
            throw null;
        }
    }

    public static class ItemDrawersCompat
    {
        public static bool Bookkeeping(string key)
        {
            throw null;
        }

        /// <summary>
        /// Builds a key from a whole string dictionary, while Normalize works on one key string.
        /// </summary>
        public static string Key(Dictionary<string, string> data)
        {
            throw null;
        }

        public static string Normalize(string key)
        {
            throw null;
        }
    }

    public static class Items
    {
        public static GameObject Find(string query)
        {
            throw null;
        }

        public static string Give(Player player, GameObject prefab, int count, ItemRarity rarity)
        {
            throw null;
        }
    }
}
