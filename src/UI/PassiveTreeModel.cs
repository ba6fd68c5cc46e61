/*
 * The passive tree's rules as the tree window asks for them: held nodes are the allocated ones of
 * Progress.Current, a node is an anchor when Trunk.CanSee sees it, points are the ones the plug-in
 * counts less those allocated and queued, and refunds may not cut a held node off from the root.
 * Scratch is the window's own progress, which holds the queue and the choices made on queued
 * nodes. The text members word a node as its card does.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PassiveTree.UI
{
    sealed class PassiveTreeModel : TreeWindow.ITreeModel
    {
        internal readonly Progress Scratch;
        public PassiveTreeModel(Progress scratch) { Scratch = scratch; }

        static Progress held => Progress.Current;
        static bool Known(string id, out Node n) => Tree.Nodes.TryGetValue(id ?? "", out n);

        public bool IsHeld(string id) => held.Nodes.Contains(id);

        /// The picked option of a node with options, queued or held, else its default or the first;
        /// -1 for a node without options.
        public int ChoiceOf(string id)
        {
            if (!Known(id, out var n) || n.Options == null) return -1;
            string key = Scratch.Options.TryGetValue(id, out var k) || held.Options.TryGetValue(id, out k) ? k : null;
            return Math.Max(0, key != null ? n.Options.FindIndex(o => o.OptKey == key) : n.DefaultChoice);
        }

        public bool IsAnchor(string id) => Trunk.CanSee(Trunk.VisibleRuns.Portal, id, held);

        /// The level points and the debug points, less the allocated and the queued nodes.
        public int Available => Plugin.TreePointsForLevels(Player.m_localPlayer ? Player.m_localPlayer.GetLevel() - 1 : 0)
            + Plugin.DebugPointsNow - held.Nodes.Count - Scratch.Pending.Count;

        public int ExtraPendingCost => 0;

        /// A node not held nor withheld, seen from the held ones or linked to a queued one, while a
        /// point remains.
        public bool CanQueue(Node n) => !IsHeld(n.Id) && !n.Broken
            && (IsAnchor(n.Id) || n.Links != null && n.Links.Any(Scratch.Pending.Contains))
            && Available - ExtraPendingCost > 0;

        /// Takes off the queue every node no longer reached from an anchor through queued nodes.
        public void DropOrphanPending()
        {
            var reached = new HashSet<string>();
            for (bool grew = true; grew;)
                grew = Scratch.Pending.Where(id => !reached.Contains(id) && Known(id, out var n)
                    && (IsAnchor(id) || n.Links != null && n.Links.Any(reached.Contains))).ToList().Count(reached.Add) > 0;
            Scratch.Pending.IntersectWith(reached);
        }

        public bool OptionTaken(Node n, int index, string except) => n.Options[index].Id != except && n.Options[index].Reserved;

        /// The held nodes, less those removed, that no chain of held nodes links to the root.
        public List<string> Hanging(ICollection<string> removing)
        {
            var left = held.Nodes.Where(id => !removing.Contains(id)).ToList();
            var rooted = new HashSet<string>();
            for (bool grew = true; grew;)
                grew = left.Where(id => !rooted.Contains(id) && Known(id, out var n) && n.Links != null
                    && n.Links.Any(l => l == Tree.RootId || rooted.Contains(l))).ToList().Count(rooted.Add) > 0;
            return left.Where(id => !rooted.Contains(id)).ToList();
        }

        /// Allocates each bought node with its chosen option; refused while the points fall short.
        public bool Commit(List<string> bought)
        {
            if (Available < 0) return false;
            foreach (var id in bought)
                held.Allocate(id, Known(id, out var n) && n.Options != null ? n.Options[ChoiceOf(id)].OptKey : null);
            return true;
        }

        public IEnumerable<string> Refundable => held.Nodes.Where(id => Hanging(new[] { id }).Count == 0);

        public int RefundCost(ICollection<string> ids) => Plugin.RespecFree.Value ? 0 : Plugin.RespecCostPerPoint.Value * ids.Count;

        public void Celebrate(List<string> bought) => Plugin.Log?.LogInfo($"Allocated {string.Join(", ", bought)}");

        /// A node taken off the queue takes off those queued beyond it.
        public void Queued(string id, bool on) { if (!on) DropOrphanPending(); }

        public void Changed() => TreeAreas.Invalidate();

        /// Picks an option: at once on a held node, for the commit on any other.
        public bool Choose(string id, int index)
        {
            if (!Known(id, out var n) || n.Options == null || index < 0 || index >= n.Options.Count) return false;
            if (IsHeld(id)) held.Allocate(id, n.Options[index].OptKey);
            else Scratch.Options[id] = n.Options[index].OptKey;
            return true;
        }

        public bool CycleChoice(string id) => Known(id, out var n) && n.Options != null && Choose(id, (ChoiceOf(id) + 1) % n.Options.Count);

        /// Switching a held node's choice is a respec of that one node.
        public int SwitchCost(Node n) => RefundCost(new[] { n.Id });

        public bool TakeNow(string id) => Known(id, out var n) && CanQueue(n) && Commit(new List<string> { id });

        public bool CanDropNow(string id) => IsHeld(id) && Hanging(new[] { id }).Count == 0;

        /// Drops a held node and the option it claimed.
        public bool DropNow(string id)
        {
            if (!held.Nodes.Remove(id)) return false;
            if (held.Options.Remove(id, out var key) && Known(id, out var n))
                held.Claimed.Remove(n.Options?.FirstOrDefault(o => o.OptKey == key)?.Id ?? "");
            return true;
        }

        public string TitleOf(Node n) => n.Title;
        public string KindLine(Node n, string kind) => n.DisplayCategory ?? kind;
        public string DescriptionOf(Node n) => n.Description;
        public string FootNote(Node n) => n.Topics == null ? null : string.Join(", ", n.Topics);
        public int ChosenFor(Node n) => ChoiceOf(n.Id);

        /// An option's headline, its mods worded as on the card, and whose it is.
        public (string, string, TreeWindow.RowPick) OptionRow(Node n, int index, int chosen)
        {
            var o = n.Options[index];
            var pick = o.Broken ? TreeWindow.RowPick.Broken : index == chosen ? TreeWindow.RowPick.Here
                : OptionTaken(n, index, n.Id) ? TreeWindow.RowPick.Elsewhere : TreeWindow.RowPick.Free;
            return (o.Told, string.Join(". ", (o.Mods ?? new List<Mod>()).Select(m => Trunk.Describe(m, held.For))), pick);
        }

        public string AllTakenNote(Node n, int chosen)
            => n.Options != null && Enumerable.Range(0, n.Options.Count).All(i => i == chosen || OptionTaken(n, i, n.Id)) ? TreeWords.Say("AllTaken") : null;
    }
}
