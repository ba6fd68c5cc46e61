/*
 * Encodes deliveries that wait for their owners as text and selects those whose owners are online.
 * Each packet pairs an owner id with work. Serialize joins rows with '|', and Parse reads sections
 * back through CraftWorkCodec.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PassiveTree
{
    /// <summary>Parsing and trigger-time targeting for deliveries waiting for players.</summary>
    public static class CraftWorkQueue
    {
        public sealed class Packet
        {
            public long Owner;
            public CraftWork Work;
            public bool Sent;
        }

        public static List<Packet> Parse(string value)
        {
            List<Packet> list = new List<Packet>();
            foreach (var pair in CraftWorkCodec.Sections(value))
            {
                // Sections whose value is three characters or shorter are skipped.
                if (pair.Value.Length <= 3) continue;
                long owner;
                // The owner must parse through CraftWorkCodec.Long with 1 as its lower bound
                // argument. Sent is not read back, so every parsed packet starts unsent.
                if (CraftWorkCodec.Long(pair.Key, out owner, 1L, null))
                    list.Add(new Packet { Owner = owner, Work = CraftWorkCodec.Work(pair.Value, CraftWorkCodec.MaxAmount) });
            }
            return list;
        }

        public static string Serialize(IEnumerable<Packet> list)
        {
            List<string> rows = new List<string>();
            // Packets without work are left out, and a null list yields an empty string.
            foreach (Packet p in list ?? new Packet[0])
                if (p.Work != null) rows.Add(CraftWorkCodec.Long(p.Owner) + ":" + (p.Sent ? "1" : "0") + CraftWorkCodec.Payload(p.Work));
            return string.Join("|", rows.ToArray());
        }

        public static Packet[] Ready(IEnumerable<Packet> list, ISet<long> online)
        {
            List<Packet> ready = new List<Packet>();
            // A null online set yields no packets.
            foreach (Packet p in list ?? new Packet[0])
                if (online != null && online.Contains(p.Owner)) ready.Add(p);
            return ready.ToArray();
        }
    }
}
