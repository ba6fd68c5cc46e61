/*
 * Flat string form of the crafting journal: escaped text, integers and lists read from the data
 * map, rewards rounded from sizes, and Active tasks written under a key prefix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PassiveTree
{
    public static class WorkCodec
    {
        /// <summary>The part of the text before the first separator, the whole text without one; null gives empty.</summary>
        public static string PartBefore(string text, char separator)
        {
            if (text == null) return "";
            int i = text.IndexOf(separator);
            return i < 0 ? text : text.Substring(0, i);
        }

        /// <summary>The reward for a size: rounded, at least 1.</summary>
        public static int Reward(double size)
        {
            return Math.Max(1, (int)Math.Round(size, MidpointRounding.AwayFromZero));
        }

        /// <summary>Strips line breaks so a value fits one row of a list; null gives empty.</summary>
        public static string Text(string value)
        {
            return (value ?? "").Replace("\r", "").Replace("\n", "");
        }

        public static int Int(IDictionary<string, string> data, string key)
        {
            string s; int v;
            return data.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        static long Long(IDictionary<string, string> data, string key)
        {
            string s; long v;
            return data.TryGetValue(key, out s) && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        /// <summary>The rows of a list value; a missing or empty value gives none.</summary>
        public static string[] Split(IDictionary<string, string> data, string key)
        {
            string s;
            return data.TryGetValue(key, out s) && !string.IsNullOrEmpty(s) ? s.Split('\n') : new string[0];
        }

        public static void Write(IDictionary<string, string> data, string prefix, CraftQuestJournal.Active a)
        {
            data[prefix + "task"] = Text(a.Task);
            data[prefix + "event"] = Text(a.Event);
            data[prefix + "count"] = a.Count.ToString(CultureInfo.InvariantCulture);
            data[prefix + "done"] = a.Done.ToString(CultureInfo.InvariantCulture);
            data[prefix + "reward"] = a.Reward.ToString(CultureInfo.InvariantCulture);
            data[prefix + "stage"] = a.Stage.ToString(CultureInfo.InvariantCulture);
            data[prefix + "serial"] = a.Serial.ToString(CultureInfo.InvariantCulture);
            data[prefix + "once"] = a.OncePerStage ? "y" : "n";
            data[prefix + "finished"] = a.Finished ? "y" : "n";
            data[prefix + "finished_day"] = a.FinishedDay.ToString(CultureInfo.InvariantCulture);
            data[prefix + "objects"] = string.Join("\n", new List<string>(a.Objects).ConvertAll(Text).ToArray());
            data[prefix + "kinds"] = string.Join("\n", new List<string>(a.Kinds).ConvertAll(Text).ToArray());
        }

        /// <summary>The task written under prefix, or null when there is none.</summary>
        public static CraftQuestJournal.Active Read(IDictionary<string, string> data, string prefix)
        {
            if (!data.ContainsKey(prefix + "task")) return null;
            CraftQuestJournal.Active a = new CraftQuestJournal.Active();
            a.Task = data[prefix + "task"];
            string ev; a.Event = data.TryGetValue(prefix + "event", out ev) ? ev : "";
            a.Count = Int(data, prefix + "count"); a.Done = Int(data, prefix + "done"); a.Reward = Int(data, prefix + "reward"); a.Stage = Int(data, prefix + "stage");
            a.Serial = Long(data, prefix + "serial");
            string f;
            a.OncePerStage = data.TryGetValue(prefix + "once", out f) && f == "y";
            a.Finished = data.TryGetValue(prefix + "finished", out f) && f == "y";
            a.FinishedDay = Int(data, prefix + "finished_day");
            foreach (string o in Split(data, prefix + "objects")) a.Objects.Add(o);
            foreach (string k in Split(data, prefix + "kinds")) a.Kinds.Add(k);
            return a;
        }
    }
}
