/*
 * A set of Subject values, such as the action, weapon, damage types and target a hit counts as.
 * It is a value like the enum it holds: Add changes only the variable it is called on, and a copy
 * taken before keeps its own members.
 */
using System;

namespace PassiveTree
{
    public struct Subjects
    {
        // One bit per Subject number. The array is replaced, never written, once a set holds it,
        // so copies of a set never share a change.
        private ulong[] bits;

        public bool Has(Subject s)
        {
            int i = (int)s;
            return bits != null && i >> 6 < bits.Length && (bits[i >> 6] & 1UL << (i & 63)) != 0;
        }

        public void Add(Subject s)
        {
            int i = (int)s;
            var next = new ulong[Math.Max(bits?.Length ?? 0, (i >> 6) + 1)];
            bits?.CopyTo(next, 0);
            next[i >> 6] |= 1UL << (i & 63);
            bits = next;
        }
    }
}
