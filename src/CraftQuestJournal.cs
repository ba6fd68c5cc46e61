/*
 * Keeps a player's crafting task board: a dictionary maps slot keys of the form
 * "<profession>|G<slot>" to active tasks, alongside per-day completion and reroll counters and
 * per-profession completion totals. Issue draws an accessible objective at random, sizes its count
 * and reward from a hardness level and fills the first free slot. Record advances a task from
 * matching events, and CompleteWaiting retires waiting tasks, at most DailyLimit per day. Day
 * counters reset lazily whenever a call passes a different day. Save writes everything as flat
 * string pairs, and Load must find the same dense task indices that Save wrote.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PassiveTree
{
    /// <summary>Active/completed crafting work state with typed persistence.</summary>
    public sealed partial class CraftQuestJournal
    {
        /// <summary>
        /// Mutable progress for one issued task. Task holds the slot key the task is stored under,
        /// and Done counts toward Count. A task with Finished set and a FinishedDay of zero or less
        /// is what Waiting reports as still awaiting completion.
        /// </summary>
        public sealed class Active
        {
            public string Task;
            public string Event;
            public int Count;
            public int Done;
            public int Reward;
            public int Stage;
            /// <summary>
            /// Record compares this with any nonzero expectedSerial it is given; Issue leaves it at
            /// 0.
            /// </summary>
            public long Serial;
            public bool OncePerStage;
            public bool Finished;
            public int FinishedDay;
            public readonly HashSet<string> Objects = new HashSet<string>();
            public readonly HashSet<string> Kinds = new HashSet<string>();
        }

        /// <summary>
        /// Immutable template that Issue turns into an Active. Its Count is multiplied by the
        /// rolled count, so Count 3 with a roll of 2 needs 6 events.
        /// </summary>
        public sealed class Objective
        {
            public readonly string Task;
            public readonly string Event;
            public readonly int Count;
            public readonly bool OncePerStage;

            public Objective(string task, string eventName, int count, bool oncePerStage)
            {
                Task = task; Event = eventName; Count = count; OncePerStage = oncePerStage;
            }
        }

        /// <summary>
        /// Values may be null. A null entry still reserves its key; the presence of "*|G0" alone
        /// keeps the global board on. Issue treats a null value as a free slot, just like a missing
        /// key.
        /// </summary>
        public readonly Dictionary<string, Active> Tasks = new Dictionary<string, Active>();
        /// <summary>
        /// The global profession "*" gets GlobalSlots and every other profession gets MaxSlots
        /// minus GlobalSlots, which is 2. DailyLimit caps both completions and rerolls per day.
        /// </summary>
        public const int MaxSlots = 4, GlobalSlots = 2, DailyLimit = 2;
        /// <summary>
        /// DoneDay and DoneToday form a lazily reset counter. DoneOn reports DoneToday only for
        /// DoneDay, so a new day reads 0 until CompleteWaiting moves DoneDay forward.
        /// </summary>
        public int DoneDay;
        public int DoneToday;
        public readonly Dictionary<string, int> Completed = new Dictionary<string, int>();
        public readonly HashSet<string> Followed = new HashSet<string>();
        public bool Track;
        public static readonly HashSet<string> Removed = new HashSet<string>();
        /// <summary>
        /// Same lazy daily pattern as DoneDay, read through RerollsOn and advanced by Reroll.
        /// </summary>
        public int RerollDay;
        public int RerollsToday;
        public int DoneOn(int day) { return DoneDay == day ? DoneToday : 0; }
        /// <summary>
        /// With the default negative day only the presence of the "*|G0" key counts. With a real
        /// day there must also be fewer than DailyLimit completions, so day 5 with DoneDay 5 and
        /// DoneToday 2 gives false.
        /// </summary>
        public bool KeepGlobal(int day = -1) { return day < 0 ? Tasks.ContainsKey("*|G0") : DoneOn(day) < DailyLimit && Tasks.ContainsKey("*|G0"); }
        public static bool Waiting(Active a) { return a != null && a.Finished && a.FinishedDay <= 0; }
        public int SlotsOf(string profession)
        {
            return profession == "*" ? GlobalSlots : MaxSlots - GlobalSlots;
        }

        public static string SlotKey(string profession, int slot)
        {
            return profession + "|G" + slot;
        }

        /// <summary>
        /// Any key starting with "*" maps to the global profession. Other keys, null included, are
        /// handed to WorkCodec.PartBefore with '|'.
        /// </summary>
        public static string ProfessionOf(string key)
        {
            return key != null && key.StartsWith("*", StringComparison.Ordinal) ? "*" : WorkCodec.PartBefore(key, '|');
        }

        /// <summary>
        /// Lazily filters Tasks. Callers must not add or remove tasks while enumerating, and the
        /// values it yields can be null.
        /// </summary>
        public IEnumerable<KeyValuePair<string, Active>> Of(string profession)
        {
            foreach (KeyValuePair<string, Active> pair in Tasks)
                if (ProfessionOf(pair.Key) == profession)
                    yield return pair;
        }

        public int CompletedOf(string profession)
        {
            int value;
            return Completed.TryGetValue(profession, out value) ? value : 0;
        }

        /// <summary>
        /// Set only by SetCompleted and cleared again by Load.
        /// </summary>
        public bool CompletedKnown { get; private set; }

        /// <summary>
        /// Persisted as "global_limits": true saves "next2" and false saves "legacy".
        /// </summary>
        public bool CostSchemeKnown { get; private set; }

        public void MarkCostScheme() { CostSchemeKnown = true; }

        public bool OpeningBaselineKnown { get; private set; }

        /// <summary>
        /// A null map clears the flag and leaves Completed untouched. Otherwise Completed is
        /// replaced by the map, skipping empty, "*" and "*tool" keys and raising negative levels to
        /// 0.
        /// </summary>
        public void RestoreOpeningBaseline(IDictionary<string, int> levels)
        {
            OpeningBaselineKnown = levels != null;
            if (levels == null) return;
            Completed.Clear();
            foreach (KeyValuePair<string, int> pair in levels)
                if (!string.IsNullOrEmpty(pair.Key) && pair.Key != "*" && pair.Key != "*tool")
                    Completed[pair.Key] = Math.Max(0, pair.Value);
        }

        /// <summary>
        /// The level is clamped to 0 through CraftLevel.Max - 1 before scaling by
        /// CraftLevel.PerLevel, so negative levels give 0 and levels past the cap stop growing.
        /// </summary>
        public static double Hardness(int level, string profession = null)
        {
            double value = Math.Max(0, Math.Min(CraftLevel.Max - 1, level));
            return value * CraftLevel.PerLevel;
        }

        /// <summary>
        /// Equals 2 raised to Hardness(level): level 0 gives 1, and each whole unit of hardness
        /// doubles the result.
        /// </summary>
        public static double CountScale(int level)
        {
            return Math.Pow(Math.E, Math.Log(2) * Hardness(level));
        }

        public bool IsFollowed(Active a) { return a != null && Followed.Contains(a.Task); }
        /// <summary>
        /// Follow marks are keyed by Active.Task, which is the slot key, so a new task issued into
        /// the same slot keeps the mark.
        /// </summary>
        public void ToggleFollow(Active a)
        {
            if (a == null) return;
            if (!Followed.Remove(a.Task)) Followed.Add(a.Task);
        }

        /// <summary>Stops every active and available task while preserving counts and completions.</summary>
        public void StopAll()
        {
            // This also drops the "*|G0" marker, so KeepGlobal returns false until IssueGlobal or
            // a Load with "global" set to "y" puts it back.
            Tasks.Clear();
            Track = false;
        }

        public int RerollsOn(int day) { return RerollDay == day ? RerollsToday : 0; }

        /// <summary>
        /// Replaces an unfinished, non-global task with a freshly issued one. It returns null when
        /// the key is missing, empty or finished, when the key is global, when no profession is offered,
        /// or when the day's rerolls are spent.
        /// </summary>
        public Active Reroll(string key, int day, Func<string, int> stageOf, int boss,
            Func<string, IEnumerable<Objective>> supportedOf, IList<string> professions,
            Func<Objective, bool> accessible, Func<double> random)
        {
            Active old;
            if (!Tasks.TryGetValue(key, out old) || old == null || old.Finished || ProfessionOf(key) == "*" || professions == null || professions.Count == 0) return null;
            if (RerollDay != day) { RerollDay = day; RerollsToday = 0; }
            if (RerollsToday >= DailyLimit) return null;
            // The allowance is spent and the old task removed before Issue runs. A reroll whose
            // Issue finds no objective or no free slot therefore still costs one reroll and leaves
            // the slot empty.
            ++RerollsToday;
            Tasks.Remove(key);
            // A list containing "*" always picks the global board. Otherwise floor(r * n) is
            // clamped into range: with three professions, r = 0.5 picks index 1 and r = 1.0 still
            // picks index 2.
            string picked = professions.Contains("*") ? "*" : professions[(int)Math.Max(0, Math.Min(professions.Count - 1,
                Math.Floor(random() * professions.Count)))];
            // The new task goes to the first free slot of the picked profession, which need not be
            // the slot just vacated.
            List<Active> fresh = Issue(picked, Math.Max(0, stageOf(picked)), boss, supportedOf(picked), accessible, random);
            return fresh != null && fresh.Count > 0 ? fresh[0] : null;
        }

        /// <summary>
        /// Switches the global board on. After its slot loop, "*|G0" and "*|G1" are both present
        /// with null values. KeepGlobal and Issue's free-slot search read that as an enabled board
        /// with free slots. The method always returns null.
        /// </summary>
        public List<Active> IssueGlobal(Func<string, int> stageOf, int boss,
            Func<string, IEnumerable<Objective>> supportedOf, IList<string> professions,
            Func<Objective, bool> accessible, Func<double> random)
        {
            Active value = new Active(); value.Task = "*|G0"; value.Stage = int.MinValue; Tasks[value.Task] = value; Issue("*", int.MaxValue, boss, supportedOf == null ? null : supportedOf("*"), accessible, random);
            for (int i = 0; i < GlobalSlots; ++i) { string key = SlotKey("*", i); Tasks.Remove(key); Tasks[key] = null; }
            return null;
        }

        /// <summary>
        /// Draws one objective and stores a new Active in the first free slot of the profession,
        /// returning it in a one-item list. It returns null when an argument is null, when nothing
        /// is accessible or when every slot is taken.
        /// </summary>
        public List<Active> Issue(string profession, int stage, int boss,
            IEnumerable<Objective> supported, Func<Objective, bool> accessible, Func<double> random)
        {
            if (profession == null || supported == null) return null;
            if (profession != "*" && Completed == null) return null;
            List<Objective> skills = new List<Objective>();
            List<Objective> post = null;
            // Without an accessible filter no candidate is collected, so the method returns null.
            // Consume and Harvest objectives, matched ignoring case, go to a separate pool that is
            // drawn from only when no other objective is accessible.
            if (accessible != null)
                foreach (Objective candidate in supported)
                    if (accessible(candidate))
                    {
                        if (PostCraftRules.Postable(candidate)) (post ?? (post = new List<Objective>())).Add(candidate);
                        else skills.Add(candidate);
                    }
            if (skills.Count == 0 && (post == null || post.Count == 0)) return null;
            if (skills.Count <= 0) { skills = post; post = null; }
            Random rng = null;
            // The caller's random source is used when given. Otherwise System.Random is seeded
            // once per call from DoneToday plus 31 times the stage, so DoneToday 1 at stage 3
            // always uses seed 94 and repeats the same draws.
            Func<double> nextRandom = delegate
            {
                if (random != null) return random();
                return (rng ?? (rng = new Random(DoneOn(DoneDay) + stage * 31))).NextDouble();
            };
            int slot = -1;
            // A missing key and a null value both count as free, and the lowest such index wins.
            for (int i = 0; i < SlotsOf(profession); ++i) if (!Tasks.ContainsKey(SlotKey(profession, i)) || Tasks[SlotKey(profession, i)] == null) { slot = i; break; }
            if (slot < 0) return null;
            int chosen = (int)Math.Max(0, Math.Min(skills.Count - 1, Math.Floor(nextRandom() * skills.Count)));
            Objective o = skills[chosen];
            bool postTask = PostCraftRules.Postable(o);
            // Global tasks and Consume or Harvest tasks are sized from the boss level; all others
            // are sized from the profession stage.
            bool fromBoss = postTask || profession == "*";
            int basis = fromBoss ? boss : stage;
            // Traced at hardness 0: low and upper are both 0.8, lowLimit is 1 + floor(0.4) = 1,
            // upperLimit is floor(0.96) = 0 and the base is floor((0.8 + 1) * 0.75) = 1. Min
            // against 0 then gives 0, and Max against 1 restores 1. Because Max is applied last,
            // lowLimit wins whenever it exceeds upperLimit.
            double low = 0.8 + 0.2 * Hardness(basis);
            double upper = 0.8 + 0.5 * Hardness(basis);
            double lowLimit = 1 + Math.Floor((0.8 + 0.2 * Hardness(basis)) * 0.5);
            double upperLimit = Math.Floor((0.8 + 0.5 * Hardness(basis)) * 1.2);
            // The draw is clamped below 1, so roll stays between low and upper.
            double roll = low + (upper - low) * Math.Min(0.999999, Math.Max(0, nextRandom()));
            int count = (int)Math.Max(lowLimit, Math.Min(upperLimit, Math.Floor((roll + Math.Pow(CountScale(basis), 0.25)) * 0.75)));
            // At hardness 0 the factor is 0.6 + 0.4 * 1 = 1, so a count of 1 passes 1.0 to
            // WorkCodec.Reward.
            int reward = WorkCodec.Reward(Math.Max(0, count * (0.6 + 0.4 * Math.Pow(CountScale(basis), 0.25))));
            // Global tasks are stamped with int.MaxValue as their stage.
            int taskStage = profession == "*" ? int.MaxValue : stage;
            Active active = new Active();
            // Count is at least 1 even when the objective's Count is 0 or negative. Serial stays
            // 0.
            active.Task = SlotKey(profession, slot); active.Event = o.Event ?? ""; active.Count = Math.Max(1, o.Count * count);
            active.OncePerStage = o.OncePerStage; active.Stage = taskStage;
            active.Reward = reward;
            Tasks[active.Task] = active;
            return new List<Active> { active };
        }
        /// <summary>
        /// Applies an event amount to the task at key. It returns 0 when nothing completes or the
        /// key, event or count does not qualify, 1 when a nonzero expectedSerial differs from the
        /// task's Serial, and 2 when the task is or becomes finished. For a waiting task it can
        /// instead return CompleteWaiting's count.
        /// </summary>
        public int Record(string key, string eventName, int amount, long expectedSerial, bool canComplete, int day)
        {
            key = NormalizeTaskKey(key);
            Active a;
            if (!Tasks.TryGetValue(key, out a) || a == null || a.Event != eventName || a.Count <= 0) return 0;
            if (expectedSerial != 0 && a.Serial != expectedSerial) return 1;
            // A waiting task is retried. If completion is allowed and the day is under its limit,
            // CompleteWaiting runs over the whole board. Otherwise the result is 0 when completion
            // was allowed but the day is 0 or less or the limit is reached, and 2 when completion
            // was not allowed.
            if (Waiting(a)) return canComplete && day > 0 && DoneOn(day) < DailyLimit ? CompleteWaiting(day) : (canComplete ? 0 : 2);
            if (amount <= 0) return 0;
            // Every positive event counts at least 1, and progress never passes Count: Count 5,
            // Done 3 and amount 4 give Done 5.
            a.Done = Math.Min(a.Count, a.Done + Math.Max(1, amount));
            if (a.Done < a.Count) return 0;
            // When the task cannot complete now, it is still marked finished but Done is set back
            // to Count - 1. A day of 0 or less makes FinishedDay 0, which Waiting reports as true;
            // a positive day makes Waiting false.
            if (!canComplete || day <= 0 || DoneOn(day) >= DailyLimit) { a.Done = Math.Max(0, a.Count - 1); a.Finished = true; a.FinishedDay = Math.Max(0, day); return 2; }
            a.Finished = true; a.FinishedDay = day; return 2;
        }

        /// <summary>
        /// Recreates missing or null global slots, then removes waiting tasks until DoneToday
        /// reaches DailyLimit, crediting each one to its profession in Completed. It returns
        /// removed tasks plus reissued slots. On an empty board that is 1 + 2 = 3, because the
        /// first IssueGlobal leaves both global slots null and the loop reissues each of them.
        /// </summary>
        public int CompleteWaiting(int day)
        {
            if (day <= 0) return 0;
            int restored = 0;
            if (!Tasks.ContainsKey("*|G0")) { IssueGlobal(null, 0, null, new string[] { "*" }, delegate { return true; }, null); ++restored; }
            for (int i = 0; i < GlobalSlots; ++i) { string key = SlotKey("*", i); Active existing; Tasks.TryGetValue(key, out existing); if (existing == null) { Tasks.Remove(key); IssueGlobal(null, 0, null, new string[] { "*" }, delegate { return true; }, null); ++restored; } }
            if (DoneDay != day) { DoneDay = day; DoneToday = 0; }
            int done = 0;
            // Keys are copied first because removing from a Dictionary while enumerating it
            // throws.
            string[] keys = new string[Tasks.Count];
            Tasks.Keys.CopyTo(keys, 0);
            foreach (string key in keys)
            {
                // Stops once the day's limit is reached, even if more waiting tasks remain.
                if (DoneDay != day || DoneToday >= DailyLimit) break;
                Active a;
                if (!Tasks.TryGetValue(key, out a) || !Waiting(a)) continue;
                Tasks.Remove(key); ++DoneToday; ++done; Completed[ProfessionOf(key)] = CompletedOf(ProfessionOf(key)) + 1;
            }
            return done + restored;
        }
        /// <summary>
        /// Completed is written only when the key equals CraftStages.GlobalKey and that key itself
        /// parses as an integer. Otherwise the task at the key has Done reset to 0, with Finished
        /// left as it was; null entries are ignored.
        /// </summary>
        public void ResetProgress(string key) { Active a; int completedOnly; if (key == CraftStages.GlobalKey && int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out completedOnly)) Completed[key] = Math.Max(0, completedOnly); else if (Tasks.TryGetValue(key, out a) && a != null) a.Done = 0; }
        /// <summary>
        /// Only non-null tasks are written, each under "task.&lt;n&gt;.", where n is its position
        /// in the "tasks" list, so indices run from 0 in key order. Null slot entries are dropped,
        /// and the global marker survives only through the "global" flag.
        /// </summary>
        public void Save(IDictionary<string, string> data)
        {
            data["global"] = KeepGlobal() ? "y" : "n";
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Active> pair in Tasks)
                if (pair.Value != null) { WorkCodec.Write(data, "task." + keys.Count.ToString(CultureInfo.InvariantCulture) + ".", pair.Value); keys.Add(pair.Key); }
            data["tasks"] = string.Join("\n", keys.ConvertAll(WorkCodec.Text).ToArray());
            data["done_day"] = DoneDay.ToString(CultureInfo.InvariantCulture);
            data["done_today"] = DoneToday.ToString(CultureInfo.InvariantCulture);
            data["completed"] = string.Join("\n", new List<string>(Completed.Keys).ConvertAll(delegate(string k) { return WorkCodec.Text(k) + "=" + Completed[k].ToString(CultureInfo.InvariantCulture); }).ToArray());
            data["followed"] = string.Join("\n", new List<string>(Followed).ConvertAll(WorkCodec.Text).ToArray()); data["track"] = Track ? "y" : "n";
            data["reroll_day"] = RerollDay.ToString(CultureInfo.InvariantCulture);
            data["rerolls_today"] = RerollsToday.ToString(CultureInfo.InvariantCulture);
            data["global_limits"] = CostSchemeKnown ? "next2" : "legacy";
        }
        /// <summary>
        /// An empty profession is ignored, and negative counts are stored as 0.
        /// </summary>
        public void SetCompleted(string profession, int n) { if (!string.IsNullOrEmpty(profession)) { Completed[profession] = Math.Max(0, n); CompletedKnown = true; } }
        /// <summary>
        /// Rebuilds all state from the keys Save writes. The Blacksmith and Mage totals are seeded
        /// first from "level" and "mage_level", and any matching "completed" row overwrites them.
        /// </summary>
        public void Load(IDictionary<string, string> data)
        {
            Tasks.Clear(); Completed.Clear(); Followed.Clear(); Completed["Blacksmith"] = WorkCodec.Int(data, "level"); Completed["Mage"] = WorkCodec.Int(data, "mage_level"); CompletedKnown = false;
            string[] keys = WorkCodec.Split(data, "tasks");
            // Task i is paired with keys[i]. An entry that reads as null is skipped without
            // shifting later pairs.
            for (int i = 0; i < keys.Length; ++i) { Active a = WorkCodec.Read(data, "task." + i.ToString(CultureInfo.InvariantCulture) + "."); if (a != null) Tasks[WorkCodec.Text(keys[i])] = a; }
            // Restores the global marker as a null entry, which is all KeepGlobal and Issue need
            // to see an enabled board with free global slots.
            if (data.ContainsKey("global") && data["global"] == "y" && !Tasks.ContainsKey("*|G0")) Tasks["*|G0"] = null;
            DoneDay = WorkCodec.Int(data, "done_day"); DoneToday = WorkCodec.Int(data, "done_today");
            // A row needs an '=' after at least one character, with an integer after it; other
            // rows are ignored.
            foreach (string row in WorkCodec.Split(data, "completed")) { int eq = row.IndexOf('='), v; if (eq > 0 && int.TryParse(row.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) Completed[WorkCodec.Text(row.Substring(0, eq))] = v; }
            foreach (string v in WorkCodec.Split(data, "followed")) Followed.Add(WorkCodec.Text(v));
            Track = data.ContainsKey("track") && data["track"] == "y";
            RerollDay = WorkCodec.Int(data, "reroll_day"); RerollsToday = WorkCodec.Int(data, "rerolls_today");
            CostSchemeKnown = data.ContainsKey("global_limits") && data["global_limits"] == "next2";
        }
    }
}
