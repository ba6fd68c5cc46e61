/*
 * A record of one piece of work: several strings, two integer counts, a set of facts and two
 * source ids.
 */
using System.Collections.Generic;

namespace PassiveTree
{
    public sealed partial class CraftWork
    {
        public string Profession;
        public string Action;
        public string Subject;
        public string Object;
        public string Token;
        public int Amount;
        public int Station;
        /// <summary>
        /// Adding a fact already present leaves the set unchanged and Add returns false.
        /// </summary>
        public readonly HashSet<string> Facts = new HashSet<string>();
        public long SourceUser;
        public uint SourceId;
    }
}
