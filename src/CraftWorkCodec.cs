/*
 * Text form of crafting work and of named numeric values: invariant numbers, '|'-separated
 * sections of "key:value", and work payloads as ';'-separated escaped fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace PassiveTree
{
    public static class CraftWorkCodec
    {
        /// <summary>Largest count a parsed work item may carry.</summary>
        public const int MaxAmount = 100000;

        public static string Long(long n) { return n.ToString(CultureInfo.InvariantCulture); }

        public static bool Long(string s, out long n) { return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n); }

        /// <summary>Parses and checks the bounds; a null bound is open.</summary>
        public static bool Long(string s, out long n, long? min, long? max)
        {
            return Long(s, out n) && (min == null || n >= min.Value) && (max == null || n <= max.Value);
        }

        /// <summary>The value when it is finite and within bounds, null otherwise.</summary>
        public static double? Number(double value, double min, double max)
        {
            return double.IsNaN(value) || double.IsInfinity(value) || value < min || value > max ? (double?)null : value;
        }

        public static bool Vector(string x, string y, string z, out Vector3 at)
        {
            float a, b, c;
            bool ok = float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out a) & float.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out b) & float.TryParse(z, NumberStyles.Float, CultureInfo.InvariantCulture, out c);
            at = ok ? new Vector3(a, b, c) : Vector3.zero;
            return ok;
        }

        /// <summary>Splits "key:value|key:value"; rows without ':' are skipped.</summary>
        public static IEnumerable<KeyValuePair<string, string>> Sections(string value)
        {
            foreach (string row in (value ?? "").Split('|'))
            {
                int colon = row.IndexOf(':');
                if (colon > 0) yield return new KeyValuePair<string, string>(row.Substring(0, colon), row.Substring(colon + 1));
            }
        }

        /// <summary>";" followed by the escaped fields of the work, facts last.</summary>
        public static string Payload(CraftWork w)
        {
            List<string> parts = new List<string> { w.Profession, w.Action, w.Subject, w.Object, w.Token, Long(w.Amount), Long(w.Station), Long(w.BossStage), Long(w.SourceUser), Long(w.SourceId) };
            parts.AddRange(w.Facts);
            return ";" + string.Join(";", parts.ConvertAll(delegate(string p) { return Uri.EscapeDataString(p ?? ""); }).ToArray());
        }

        /// <summary>Reads what Payload wrote, skipping the first field; null when malformed or the amount is outside 0 to limit.</summary>
        public static CraftWork Work(string value, int limit)
        {
            string[] p = (value ?? "").Split(';');
            if (p.Length < 11) return null;
            for (int i = 0; i < p.Length; ++i) p[i] = Uri.UnescapeDataString(p[i]);
            long amount, station, stage, user, id;
            if (!Long(p[6], out amount, 0L, limit) || !Long(p[7], out station) || !Long(p[8], out stage) || !Long(p[9], out user) || !Long(p[10], out id, 0L, uint.MaxValue)) return null;
            CraftWork w = new CraftWork { Profession = p[1], Action = p[2], Subject = p[3], Object = p[4], Token = p[5], Amount = (int)amount, Station = (int)station, BossStage = (int)stage, SourceUser = user, SourceId = (uint)id };
            for (int i = 11; i < p.Length; ++i) w.Facts.Add(p[i]);
            return w;
        }

        /// <summary>
        /// Writes each value under prefix + key, leaving out the temporary keys, and the schema
        /// under prefix + "schema".
        /// </summary>
        public static void PutState(IDictionary<string, string> data, IDictionary<string, double> values, string prefix, ICollection<string> temporary, int schema)
        {
            prefix = prefix ?? "";
            foreach (KeyValuePair<string, double> pair in values)
                if (temporary == null || !temporary.Contains(pair.Key)) data[prefix + pair.Key] = pair.Value.ToString("R", CultureInfo.InvariantCulture);
            data[prefix + "schema"] = schema.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads values under prefix whose key passes the filter and whose number lies within
        /// min and max. A blank value reads as 0 only when allowBlankWireZero is set.
        /// </summary>
        public static void ReadState(IDictionary<string, string> data, string prefix, IDictionary<string, double> values, Func<string, bool> keys, double min, double max, bool allowBlankWireZero)
        {
            prefix = prefix ?? "";
            foreach (KeyValuePair<string, string> pair in data)
            {
                if (!pair.Key.StartsWith(prefix, StringComparison.Ordinal)) continue;
                string key = pair.Key.Substring(prefix.Length);
                if (key == "schema" || (keys != null && !keys(key))) continue;
                double v;
                if (string.IsNullOrEmpty(pair.Value)) { if (allowBlankWireZero) values[key] = 0; }
                else if (double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) && Number(v, min, max) is double) values[key] = v;
            }
        }
    }
}
