/*
 * Gives each allocated passive-tree node a text identity and uses it to carry allocations onto a
 * changed tree. The identity is an escaped, semicolon-separated record beginning "r1" that lists
 * the node's kind, category, main stat, amount, text and companion stat lines. Restore reads the
 * saved id-to-record map and pairs each saved entry with a current allocated id of the same saved
 * category. It checks the pair with Compatible, then moves the allocation and choice and records
 * the new identity. PruneDisconnected separately drops allocated nodes that can no longer be
 * reached over TreeData.Edges. Both edit the caller's allocated set and choices map in place and
 * read TreeData.ById.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>
    /// Semantic identity for allocated nodes. Automatic updates may resolve changed generated
    /// node IDs, but only to a node that preserves both the written and effective option.
    /// </summary>
    public static class NodeUpdatePolicy
    {
        public const string SaveKey = "pt.nodeIdentity.r";
        /// <summary>
        /// Restore stores this as the choice for a portal record whose target node has no option
        /// mentioning a dungeon entrance; it sits far below any option index and below the -1 used
        /// for no choice.
        /// </summary>
        public const int RemovedChoice = -1000;

        /// <summary>
        /// Groups a flat stat with its percent variant, so Health and HealthPercent both give
        /// "vitality"; every other stat is its own family under its enum name. Compatible uses this
        /// to leave same-family lines out of a node's companion list.
        /// </summary>
        public static string FamilyOf(Stat stat) => stat switch
        {
            Stat.Health or Stat.HealthPercent => "vitality",
            Stat.Stamina or Stat.StaminaPercent => "stamina",
            Stat.Eitr or Stat.EitrPercent => "eitr",
            Stat.FoodEffectiveness => "foodEffectiveness",
            Stat.BlockAbsorb => "blockAbsorb",
            _ => stat.ToString()
        };

        /// <summary>
        /// Builds the version-one record for an option. Example: kind 1, category "Weapons", stat
        /// 3, amount 0.05, text "x" and one stat line of stat 7 at 0.1 give
        /// "r1;1;Weapons;3;50;x;1;7:100". Category and text are escaped, so a ';' inside them
        /// cannot split the record.
        /// </summary>
        public static string OptionKey(NodeOption option)
        {
            // The fixed key "none" decodes to a single field, so it never passes the r1 checks in
            // Compatible or CompatibleRemote.
            if (option == null) return "none";

            // The count in field six includes only non-null lines whose stat is not None, the same
            // lines appended below.
            StringBuilder sb = new StringBuilder("r1")
                .Append(';').Append((int)option.Kind)
                .Append(';').Append(Esc(option.Category))
                .Append(';').Append(((int)option.Stat).ToString(CultureInfo.InvariantCulture))
                .Append(';').Append(Value(option.Amount))
                .Append(';').Append(Esc(option.Text))
                .Append(';').Append(option.Stats == null
                    ? 0
                    : option.Stats.Count(x => x != null && x.Stat != Stat.None));

            if (option.Stats != null)
            {
                // Sorting by stat number and then by rounded value text makes the key independent
                // of list order, so two options with the same lines in a different order get the
                // same key; null lines sort first and are then skipped.
                foreach (Mod line in option.Stats
                    .OrderBy(x => x == null ? -1 : (int)x.Stat)
                    .ThenBy(x => x == null ? string.Empty : Value(x.Value), StringComparer.Ordinal))
                {
                    if (line == null || line.Stat == Stat.None) continue;
                    sb.Append(';').Append((int)line.Stat)
                      .Append(':').Append(Value(line.Value));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// A choice node with an in-range choice is identified by its chosen option's full key. Any
        /// other node, including a choice node with a negative or out-of-range choice, gets a short
        /// three-field record of kind and category, which Compatible rejects because it needs at
        /// least seven fields.
        /// </summary>
        public static string Capture(Node node, int choice)
        {
            if (node == null) return "none";
            NodeOption option = choice >= 0 && node.Kind == NodeKind.Choice &&
                                node.Options != null && choice < node.Options.Count
                ? node.Options[choice]
                : null;
            return option != null
                ? OptionKey(option)
                : "r1;" + (int)node.Kind + ';' + Esc(node.Category);
        }

        /// <summary>
        /// Returns the third field of any r1 record with at least three fields, so full option keys
        /// and short Capture records both yield their category; anything else gives an empty
        /// string.
        /// </summary>
        public static string SavedCategory(string saved)
        {
            string[] fields = Decode(saved);
            if (fields.Length >= 3 && fields[0] == "r1") return fields[2];
            return string.Empty;
        }

        /// <summary>
        /// Maps three older category names to their current ones so records saved under either name
        /// compare equal; null becomes empty and other names pass through unchanged.
        /// </summary>
        public static string CanonCategory(string category)
        {
            if (category == "UnderGround Lake") return "Undermountains";
            if (category == "Sea Monsters") return "Seas Passages";
            if (category == "Extras") return "Utility";
            return category ?? string.Empty;
        }

        /// <summary>
        /// Category-only check. A record that is not r1 or has fewer than three fields fails at
        /// once. A choice node with an options list always succeeds. With a non-negative old
        /// choice, the choice becomes the first option whose canonical category matches the saved
        /// one, or -1 when none does; a saved Weapons category falls back to Defences when the node
        /// offers no Weapons option. A non-choice node must have the saved kind and the same
        /// canonical category, or Defences for a saved Weapons record.
        /// </summary>
        public static bool CompatibleRemote(Node node, string saved, int oldChoice, out int choice)
        {
            choice = -1;
            string[] fields = Decode(saved);
            string category;
            if (fields.Length >= 3 && fields[0] == "r1") category = fields[2];
            else return false;
            string canon = CanonCategory(category);
            if (node != null && node.Kind == NodeKind.Choice && node.Options != null)
            {
                if (canon == "Weapons" &&
                    !node.Options.Any(o => o != null && CanonCategory(o.Category) == "Weapons"))
                    canon = "Defences";
                choice = oldChoice < 0
                    ? -1
                    : node.Options.FindIndex(o => o != null &&
                        CanonCategory(o.Category) == canon);
                return true;
            }
            if (node == null) return false;
            string nodeCategory = CanonCategory(node.Category);
            // fields[1] holds the kind as Capture and OptionKey write it, an integer, which
            // Enum.Parse accepts as well as a name.
            return node.Kind == (NodeKind)Enum.Parse(typeof(NodeKind), fields[1]) &&
                   (nodeCategory == canon ||
                    (canon == "Weapons" && nodeCategory == "Defences"));
        }

        /// <summary>
        /// Parses the stored text as escaped ';'-separated key=value items. Items with no '=' or
        /// starting with it are skipped, and a repeated key keeps its last value. Decode strips one
        /// level of escaping here, so a record value containing ';' must be escaped once more
        /// inside the stored text to survive as a single item.
        /// </summary>
        public static Dictionary<string, string> Read(string text)
        {
            Dictionary<string, string> result =
                new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (string item in Decode(text))
            {
                int equals = item.IndexOf('=');
                if (equals <= 0) continue;
                result[item.Substring(0, equals)] = item.Substring(equals + 1);
            }
            return result;
        }

        /// <summary>
        /// Strict check that a saved record still describes this node, and a short Capture record
        /// fails before the node is looked at. For a choice node it always succeeds and only picks
        /// the choice: a Neutral record keeps the old index, and any other takes the option whose
        /// key is identical to the saved one, or -1 when none matches. A solid node must keep the
        /// kind, canonical category, main stat, rounded amount and exactly the same companion
        /// lines.
        /// </summary>
        public static bool Compatible(
            Node node, string saved, int oldChoice, out int choice)
        {
            choice = -1;
            string[] fields = Decode(saved);
            // Version one option key:
            // r1;kind;category;stat;amount;text;statCount;{stat:value}
            if (fields.Length < 7 || fields[0] != "r1") return false;

            NodeKind kind;
            // Enum.TryParse accepts the integer text that OptionKey writes for the kind.
            if (!Enum.TryParse(fields[1], out kind)) return false;

            bool neutral = CanonCategory(fields[2]) == "Neutral";
            if (node != null && node.Kind == NodeKind.Choice && node.Options != null)
            {
                choice = neutral
                    ? oldChoice
                    : node.Options.FindIndex(o => OptionKey(o) == saved);
                return true;
            }

            if (node == null || node.Kind != kind) return false;
            if (CanonCategory(node.Category) != CanonCategory(fields[2]))
                return false;
            if (oldChoice >= 0) return false; // solid nodes have no remembered choice

            Stat stat;
            float amount;
            if (!Enum.TryParse(fields[3], out stat) ||
                !float.TryParse(fields[4], NumberStyles.Float,
                    CultureInfo.InvariantCulture, out amount))
                return false;

            string oldFamily = FamilyOf(stat);
            // Amounts are compared as Value text, so differences under half a thousandth do not
            // count: 0.0501 and 0.05 both give "50".
            bool changed = node.Stat != stat ||
                           Value(node.Amount) != fields[4];
            // Companions are the node's lines outside the main stat's family, so for a Health node
            // a HealthPercent line is not a companion.
            Mod[] oldCompanions = node.Stats == null
                ? Array.Empty<Mod>()
                : node.Stats.Where(line => line != null && line.Stat != Stat.None &&
                    FamilyOf(line.Stat) != oldFamily).ToArray();
            HashSet<string> savedCompanions = new HashSet<string>(StringComparer.Ordinal);
            // Each saved field from index seven is a stat:value pair. A malformed pair rejects the
            // record outright. A pair with no node companion of the same stat and rounded value
            // marks it changed. The set collects the pairs so the reverse check below can find
            // node lines the record does not list.
            for (int i = fields.Length - 1; i >= 7; i--)
            {
                int separator = fields[i].IndexOf(':');
                Stat companionStat;
                float companionAmount;
                if (separator <= 0 ||
                    !Enum.TryParse(fields[i].Substring(0, separator), out companionStat) ||
                    !float.TryParse(fields[i].Substring(separator + 1), NumberStyles.Float,
                        CultureInfo.InvariantCulture, out companionAmount))
                    return false;
                savedCompanions.Add(companionStat.ToString() + '\u0001' +
                    fields[i].Substring(separator + 1));
                Mod matching = oldCompanions.FirstOrDefault(line => line.Stat == companionStat);
                if (matching == null ||
                    Value(matching.Value) != fields[i].Substring(separator + 1))
                    changed = true;
            }
            // A companion on the node that the record lacks also counts as a change, so adding a
            // line to a node breaks the match.
            if (oldCompanions.Any(line => !savedCompanions.Contains(
                    line.Stat.ToString() + '\u0001' + Value(line.Value))))
                changed = true;
            return !changed;
        }

        /// <summary>
        /// Moves saved allocations onto current node ids and returns how many landed on a different
        /// id. choices must be non-null, and with allocated null no entry qualifies. An entry is
        /// considered only when its id is both allocated and present in choices. It is removed from
        /// both when its category has no target left or the target fails Compatible, and a reason
        /// is added to rejected when one is given.
        /// </summary>
        public static int Restore(
            string text, IDictionary<string, string> identities, bool unsignedPortalRemoved,
            ISet<string> allocated, IDictionary<string, int> choices,
            List<string> rejected = null)
        {
            Dictionary<string, string> saved = Read(text);
            // With nothing saved, both collections are left untouched, including the fixed
            // removals at the end.
            if (saved.Count == 0) return 0;

            Dictionary<string, List<string>> loaded =
                new Dictionary<string, List<string>>(StringComparer.Ordinal);
            // Groups current allocated ids by the category of their record. The record is found
            // under the id in the saved map, or else through an identities entry whose value
            // equals the id, taking that entry's key. Ids with neither are left out of every
            // group.
            foreach (string id in allocated ?? new HashSet<string>())
            {
                string old;
                if (!saved.TryGetValue(id, out old))
                {
                    old = identities == null ? null :
                        identities.FirstOrDefault(p => p.Value == id).Key;
                    if (old == null) continue;
                }
                string family = SavedCategory(old);
                // Undergrounds is folded into Undermountains here and again in the pass below, so
                // both passes index the same group lists.
                if (family == "Undergrounds") family = "Undermountains";
                List<string> ids;
                if (!loaded.TryGetValue(family, out ids)) loaded[family] = ids = new List<string>();
                ids.Add(id);
            }
            // Sorting gives each group a fixed order. Example: the first and second saved Weapons
            // entries met take sorted ids X and Y, and a third finds none and is removed as "node
            // removed".
            foreach (List<string> ids in loaded.Values) ids.Sort(StringComparer.Ordinal);
            // Counts, per category group, how many candidates have been handed out so far.
            Dictionary<string, int> used =
                new Dictionary<string, int>(StringComparer.Ordinal);

            int remapped = 0;
            foreach (KeyValuePair<string, string> item in saved)
            {
                string id = item.Key;
                int oldChoice;
                if (!choices.TryGetValue(id, out oldChoice)
                    || !(allocated ?? new HashSet<string>()).Contains(id))
                    continue;
                string family = SavedCategory(item.Value);
                if (family == "Undergrounds") family = "Undermountains";
                int index;
                used.TryGetValue(family, out index);
                string target = null;
                List<string> ids;
                if (loaded.TryGetValue(family, out ids) &&
                    index < ids.Count) target = ids[index];
                // Candidates that already have an identity are skipped, including those given one
                // by the identities write later in this loop, so no candidate is taken twice.
                while (target != null && identities != null && identities.ContainsKey(target))
                {
                    index++;
                    target = index < ids.Count ? ids[index] : null;
                }
                if (target == null)
                    index = int.MaxValue; // never map two olds to one candidate
                else
                    used[family] = index + 1;
                if (target == null || !PassiveTree.TreeData.ById.ContainsKey(target))
                {
                    choices.Remove(id);
                    if (allocated != null) allocated.Remove(id);
                    if (rejected != null)
                        rejected.Add(Display(item.Value) + ": node removed");
                    continue;
                }

                // When unsignedPortalRemoved is set, records containing the ";118;" field are
                // accepted without calling Compatible.
                bool allowRemovedPortal = unsignedPortalRemoved &&
                                          item.Value.Contains(";118;");
                int newChoice = -1;
                if (!allowRemovedPortal && !Compatible(
                        PassiveTree.TreeData.ById[target],
                        item.Value,
                        oldChoice, out newChoice))
                {
                    choices.Remove(id);
                    allocated.Remove(id);
                    if (rejected != null) rejected.Add(Display(item.Value));
                    continue;
                }

                // id leaves allocated before target joins, so when target equals id the allocation
                // simply stays.
                allocated.Remove(id);
                if (allowRemovedPortal)
                {
                    // On this path Compatible was not called, so newChoice is still -1. The choice
                    // becomes the first option whose text mentions a dungeon entrance, or
                    // RemovedChoice when no option does.
                    int marked = newChoice >= 0 ? newChoice :
                        PassiveTree.TreeData.ById[target].Options?.FindIndex(o => o != null &&
                            (o.Text ?? string.Empty).Contains("Discover a dungeon entrance", StringComparison.OrdinalIgnoreCase)) ?? -1;
                    choices[target] = marked >= 0 ? marked : RemovedChoice;
                }
                else
                    choices[target] = newChoice;
                allocated.Add(target);
                if (identities != null) identities[target] = item.Value;
                if (target != id) remapped++;
            }

            // These three ids are dropped from choices and allocated on every restore that had
            // saved data, whatever their records say.
            string[] removedNamedNodes =
                { "r538930180", "r738936056", "r538928224" };
            foreach (string removedNamedNode in removedNamedNodes)
            {
                choices.Remove(removedNamedNode);
                allocated?.Remove(removedNamedNode);
            }

            return remapped;
        }

        /// <summary>
        /// Removes allocated nodes that cannot be reached from the anchors over tree edges and
        /// returns how many it removed. Anchors default to RootId and CraftRootId, and anchors
        /// missing from the tree are ignored. Nothing happens when either collection is null or the
        /// tree has no nodes.
        /// </summary>
        public static int PruneDisconnected(
            ISet<string> allocated, IDictionary<string, int> choices,
            Func<string, bool> gateOpen = null, IEnumerable<string> anchors = null,
            Func<string, bool> inZone = null)
        {
            if (allocated == null || choices == null || PassiveTree.TreeData.ById.Count == 0)
                return 0;

            // Every edge is entered in both directions without duplicates, so the walk can cross
            // an edge from either end.
            Dictionary<string, List<string>> edges =
                new Dictionary<string, List<string>>(StringComparer.Ordinal);
            foreach (TreeEdge edge in PassiveTree.TreeData.Edges)
            {
                List<string> fromList;
                if (!edges.TryGetValue(edge.From, out fromList))
                    edges[edge.From] = fromList = new List<string>();
                if (!fromList.Contains(edge.To)) fromList.Add(edge.To);
                List<string> toList;
                if (!edges.TryGetValue(edge.To, out toList))
                    edges[edge.To] = toList = new List<string>();
                if (!toList.Contains(edge.From)) toList.Add(edge.From);
            }

            Queue<string> queue = new Queue<string>();
            HashSet<string> reachable = new HashSet<string>(StringComparer.Ordinal);
            foreach (string id in anchors ??
                     new[] { TreeData.RootId, TreeData.CraftRootId })
            {
                if (PassiveTree.TreeData.ById.ContainsKey(id) && reachable.Add(id))
                    queue.Enqueue(id);
            }

            // Breadth-first walk. A neighbour is marked reachable before the gate test, so a
            // closed gate node counts as reachable and keeps its allocation, but the walk does not
            // go past it. With gateOpen null, every gate is treated as open.
            while (queue.Count > 0)
            {
                string id = queue.Dequeue();
                List<string> neighbours;
                if (!edges.TryGetValue(id, out neighbours)) continue;
                foreach (string next in neighbours)
                {
                    if (!PassiveTree.TreeData.ById.ContainsKey(next) ||
                        !reachable.Add(next)) continue;
                    bool closed = gateOpen != null &&
                                  TreeData.ById[next] is Gate gate &&
                                  !gateOpen(gate.boss);
                    if (closed) continue;
                    queue.Enqueue(next);
                }
            }

            // Only ids that are unreachable, inside the zone filter when one is given, and known
            // to the tree are pruned; allocated ids the tree does not contain are kept.
            List<string> stale = allocated
                .Where(id => !reachable.Contains(id))
                .Where(id => inZone == null || inZone(id))
                .Where(id => PassiveTree.TreeData.ById.ContainsKey(id))
                .ToList();
            foreach (string id in stale)
            {
                allocated.Remove(id);
                choices.Remove(id);
            }
            return stale.Count;
        }

        /// <summary>
        /// Gives the float as whole thousandths, rounded by Mathf.RoundToInt and written with
        /// invariant digits: 0.05 gives "50", 1.5 gives "1500" and -0.2 gives "-200". Keys and
        /// comparisons use this text, so float noise below half a thousandth never changes a key.
        /// </summary>
        static string Value(float value) =>
            Mathf.RoundToInt(value * 1000f).ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Builds the label added to rejected. For each field that is exactly Weapons, Defences or
        /// Neutral, the field before it contributes its tail from its first '+' or '-', provided
        /// that sign is not its first character, so "Axe +5%" gives "+5%". Labels are joined with
        /// commas, and with none the label is "a changed node".
        /// </summary>
        static string Display(string value)
        {
            string[] fields = Decode(value);
            var names = new List<string>();
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] != "Weapons" && fields[i] != "Defences" &&
                    fields[i] != "Neutral") continue;
                int begin = fields[i - 1].IndexOfAny("+-".ToCharArray());
                if (begin > 0) names.Add(fields[i - 1].Substring(begin));
            }
            return names.Count != 0 ? string.Join(", ", names) : "a changed node";
        }

        /// <summary>
        /// Backslashes are doubled before ';' is escaped. In the other order, the backslash added
        /// before each ';' would itself be doubled, and Decode would split there.
        /// </summary>
        internal static string Esc(string value) =>
            (value ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;");

        /// <summary>
        /// Reverses Esc: a backslash makes the next character literal and an unescaped ';' ends a
        /// field. Null or empty input gives no fields, "a;" gives "a" and an empty field, and a
        /// trailing lone backslash is dropped.
        /// </summary>
        static string[] Decode(string value)
        {
            if (string.IsNullOrEmpty(value)) return Array.Empty<string>();
            List<string> fields = new List<string>();
            StringBuilder current = new StringBuilder();
            bool escaped = false;
            foreach (char ch in value)
            {
                if (escaped)
                {
                    current.Append(ch);
                    escaped = false;
                }
                else if (ch == '\\') escaped = true;
                else if (ch == ';')
                {
                    fields.Add(current.ToString());
                    current.Length = 0;
                }
                else current.Append(ch);
            }
            fields.Add(current.ToString());
            return fields.ToArray();
        }
    }
}
