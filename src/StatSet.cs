/*
 * The stat values that combat, food, gear and the tree read for one body. What the body's own
 * sources add is kept apart from what it receives from others, such as auras: Own reads the first
 * part and Total both. A stat nothing added reads 0.
 */
using System.Collections.Generic;

namespace PassiveTree
{
    public sealed class StatSet
    {
        private readonly Dictionary<Stat, float> own = new Dictionary<Stat, float>();
        private readonly Dictionary<Stat, float> received = new Dictionary<Stat, float>();

        /// <summary>
        /// Adds value to the stat, into the received part when it comes from another body.
        /// </summary>
        public void Add(Stat stat, float value, bool fromOthers = false)
        {
            var into = fromOthers ? received : own;
            into.TryGetValue(stat, out float was);
            into[stat] = was + value;
        }

        public float Own(Stat stat) => own.TryGetValue(stat, out float v) ? v : 0f;

        public float Total(Stat stat) => Own(stat) + (received.TryGetValue(stat, out float v) ? v : 0f);
    }
}
