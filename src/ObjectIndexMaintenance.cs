/*
 * Removes dead entries from caller-owned lists using a caller-supplied predicate. Add prunes
 * before appending and Prune only prunes. Both then call Trim, which decides from a caller-held
 * threshold, due, whether a further sweep runs, and resets that threshold when it does.
 */
using System;
using System.Collections.Generic;

namespace PassiveTree
{
    /// <summary>
    /// Keeps permanent object tables from growing with every object that ever existed.
    /// Death does not have to be observed: the periodic sweep removes dangling UnityEngine
    /// references, and callers opportunistically remove known dead entries on append.
    /// </summary>
    public static class ObjectIndexMaintenance
    {
        public const int MinimumSweep = 512;

        public static void Add<T>(
            List<T> list, ref int due, T item, Predicate<T> dead)
        {
            // A null list, item or predicate makes the call do nothing, so a null item is never
            // stored.
            if (list == null || item == null || dead == null) return;
            int before = list.Count;
            list.RemoveAll(dead);
            list.Add(item);
            Trim(list, ref due, before, dead);
        }

        public static void Prune<T>(List<T> list, ref int due, Predicate<T> dead)
        {
            if (list == null || dead == null) return;
            int before = list.Count;
            list.RemoveAll(dead);
            Trim(list, ref due, before, dead);
        }

        /// <summary>
        /// Sweeps again once the list has reached twice its size from before this call (at least
        /// 512) or due, then sets due to twice the surviving count, at least 512. A due of 0
        /// therefore sweeps on the first call. Example: with due 512, a list of 600 entries is
        /// swept, and 600 survivors set due to 1200.
        /// </summary>
        static void Trim<T>(List<T> list, ref int due, int before, Predicate<T> dead)
        {
            int limit = Math.Max(MinimumSweep, before * 2);
            if (list.Count < limit && list.Count < due) return;
            list.RemoveAll(dead);
            due = Math.Max(MinimumSweep, list.Count * 2);
        }
    }
}
