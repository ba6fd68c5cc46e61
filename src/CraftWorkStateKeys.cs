/*
 * Which keys a CraftWorkState keeps: keys under Prefix, plus their ":at" timestamps. Keys under
 * TemporaryPrefix are kept only for the session. Schema 6 added the prefix; older saves carry
 * bare keys, which MigrateKeys accepts and Complete moves under Prefix.
 */
using System;
using System.Collections.Generic;

namespace PassiveTree
{
    public sealed partial class CraftWorkState
    {
        public const string Prefix = "cw.", TemporaryPrefix = "cw.tmp.";
        public int SchemaVersion = 6;

        public static bool Known(string key)
        {
            return key != null && key.Length > Prefix.Length && key.StartsWith(Prefix, StringComparison.Ordinal);
        }

        public List<string> TemporaryKeys()
        {
            List<string> keys = new List<string>();
            foreach (string key in Values.Keys) if (key.StartsWith(TemporaryPrefix, StringComparison.Ordinal)) keys.Add(key);
            return keys;
        }

        static bool LiveKeys(string key) { return Known(key) && !key.StartsWith(TemporaryPrefix, StringComparison.Ordinal); }

        static bool MigrateKeys(string key) { return !string.IsNullOrEmpty(key); }

        /// <summary>Moves bare keys of schemas before 6 under the prefix and stamps the current schema.</summary>
        void Complete(string prefix, IDictionary<string, string> data, Dictionary<string, double> values, int schema)
        {
            if (schema < 6)
                foreach (string key in new List<string>(values.Keys))
                    if (!key.StartsWith(prefix, StringComparison.Ordinal)) { double v = values[key]; values.Remove(key); values[prefix + key] = v; }
            SchemaVersion = 6;
        }
    }
}
