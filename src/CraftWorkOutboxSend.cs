/*
 * The outbox's pending packets and the view checks its holder lookup uses.
 */
using System;
using System.Collections.Generic;

namespace PassiveTree
{
    public sealed partial class CraftWorkOutbox
    {
        static readonly Func<ZNetView, bool> viewCheck = delegate(ZNetView v) { return v != null && v.IsValid(); };
        static readonly Func<ZNetView, bool> storeCheck = delegate(ZNetView v) { return v.GetZDO() != null; };

        public readonly List<CraftWorkQueue.Packet> Pending = new List<CraftWorkQueue.Packet>();

        /// <summary>Queues the owner's work; it is sent after handoff.</summary>
        public void Send(long owner, CraftWork e)
        {
            Pending.Add(new CraftWorkQueue.Packet { Owner = owner, Work = e });
        }
    }
}
