/*
 * The pieces CreatedTarget's anchoring reads: BirthStamp, which Born reads (null until set),
 * and the named stats that hold ailment buffs. Stats are shared by name, so every target reading
 * "@crystal" sees the same buffs; a buff is created at 0 when first asked for, and Raise adds to
 * it. Ailment.Total sums what a stat holds for one ailment.
 */
using System.Collections.Generic;

namespace PassiveTree
{
    public sealed partial class CreatedTarget
    {
        /// <summary>Birth stamp of the target; null counts as 0.</summary>
        public double? BirthStamp;

        /// <summary>A stat named by a string, reading the buffs shared under that name.</summary>
        private sealed class Stat
        {
            private static readonly Dictionary<string, Buffs> byName = new Dictionary<string, Buffs>();
            public string Name;
            /// <summary>Variant mark of the stat a writer asks for; reading ignores it.</summary>
            public string New;

            public Buffs Read()
            {
                Buffs b;
                if (!byName.TryGetValue(Name ?? "", out b)) byName[Name ?? ""] = b = new Buffs();
                return b;
            }
        }

        private sealed class Buffs
        {
            public readonly BuffTable Buff = new BuffTable();
        }

        private sealed class BuffTable
        {
            private readonly Dictionary<Subject, Buff> bySubject = new Dictionary<Subject, Buff>();
            public Buff this[Subject ail]
            {
                get { Buff b; if (!bySubject.TryGetValue(ail, out b)) bySubject[ail] = b = new Buff(); return b; }
            }
            public bool TryGet(Subject ail, out Buff b) { return bySubject.TryGetValue(ail, out b); }
        }

        private sealed class Buff
        {
            public float Value;
            public string Source;
            public Subject Over;

            /// <summary>Adds amount, noting the source and the subject it is raised over.</summary>
            public void Raise(string source, float amount, Subject over, object by) { Value += amount; Source = source; Over = over; }
        }

        private static class Ailment
        {
            /// <summary>What the stat holds for the ailment, 0 when it holds none.</summary>
            public static float Total(Stat stat, Subject ail) { Buff b; return stat.Read().Buff.TryGet(ail, out b) ? b.Value : 0f; }
        }
    }
}
