/*
 * Stores a player's named numeric values, gated by Known so unregistered keys are neither read nor
 * written. Text shows a value as a long, Once flags a key the first time it is seen, and Limited
 * meters amounts against a cap per time window. Save and Load go through CraftWorkCodec: Save
 * writes SchemaVersion and Load reads the saved schema, using MigrateKeys for schemas below 6.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;

namespace PassiveTree
{
    /// <summary>Player-owned typed values serialized separately from character creation data.</summary>
    public sealed partial class CraftWorkState
    {
        public readonly Dictionary<string, double> Values = new Dictionary<string, double>();

        public string Text(string key)
        {
            if (!Known(key)) return "";
            double v;
            // The double is truncated to long before encoding, so 2.7 is encoded as 2.
            return Values.TryGetValue(key, out v) ? CraftWorkCodec.Long((long)v) : "";
        }

        public void Text(string key, string value)
        {
            long n;
            // Unparsable values and unknown keys are ignored.
            if (Known(key) && CraftWorkCodec.Long(value, out n)) Set(key, n);
        }

        public double Get(string key)
        {
            double v;
            return Known(key) && Values.TryGetValue(key, out v) ? v : 0;
        }

        public void Set(string key, double value)
        {
            // A value is stored only when CraftWorkCodec.Number yields a double for it.
            if (Known(key) && CraftWorkCodec.Number(value, double.MinValue, double.MaxValue) is double) Values[key] = value;
        }

        /// <summary>
        /// Iterates over a copy of the keys so entries can be removed inside the loop, and returns
        /// how many were dropped.
        /// </summary>
        public int Prune(Func<string, double, bool> drop)
        {
            int removed = 0;
            foreach (string key in new List<string>(Values.Keys))
                if (drop(key, Values[key])) { Values.Remove(key); removed++; }
            return removed;
        }

        public bool Once(string key)
        {
            // Returns true only on the first call for a key whose stored value is 0 or less, and
            // stores 1 at that point.
            if (!Known(key) || Get(key) > 0) return false;
            Set(key, 1);
            return true;
        }

        /// <summary>
        /// Keeps the used amount under key and the last call time under key + ":at", and both keys
        /// must pass Known to persist. Once window has passed since that time, usage restarts at 0.
        /// Example: cap 10, used 8, amount 5 and excessRate 0.5 credit 2, accept 2 + 3 * 0.5 = 3.5
        /// and store used 10. Each call moves the timestamp to now.
        /// </summary>
        public double Limited(string key, double now, double window, double amount, double cap, double excessRate = 0)
        {
            if (!Known(key)) return 0d;
            double used = Get(key), at = Get(key + ":at");
            if (now - at >= window) used = 0;
            double need = Math.Max(0, amount), credited = Math.Min(need, cap - used), accepted = credited + Math.Max(0, need - credited) * Math.Max(0, excessRate);
            Set(key, used + credited); Set(key + ":at", now);
            return accepted;
        }

        public void Save(IDictionary<string, string> data)
        {
            CraftWorkCodec.PutState(data, Values, null, TemporaryKeys(), SchemaVersion);
        }

        public void Load(IDictionary<string, string> data)
        {
            Values.Clear();
            SchemaVersion = WorkCodec.Int(data, "schema");
            // Schemas before 6 read through MigrateKeys and later ones through LiveKeys; blank
            // wire values are not taken as zero.
            CraftWorkCodec.ReadState(data, "", Values, SchemaVersion < 6 ? MigrateKeys : LiveKeys, int.MinValue, int.MaxValue, allowBlankWireZero: false);
            Complete(Prefix, data, Values, SchemaVersion);        }
    }
}
