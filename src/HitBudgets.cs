/*
 * Data riding along with one HitData, one record per record type, held only as long as the hit
 * lives. GetOrCreateData gives the hit's record of a type, making it with make the first time, and
 * also puts it in the ref slot; Critical is the same lookup for critical hit budgets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PassiveTree
{
    public static class HitBudgets
    {
        private static readonly ConditionalWeakTable<HitData, Dictionary<Type, object>> data = new ConditionalWeakTable<HitData, Dictionary<Type, object>>();

        public static T GetOrCreateData<T>(this HitData hit, ref T slot, Func<T> make) where T : class
        {
            var all = data.GetOrCreateValue(hit);
            object o;
            if (!all.TryGetValue(typeof(T), out o)) all[typeof(T)] = o = make();
            return slot = (T)o;
        }

        public static T Critical<T>(HitData hit, Func<T> make) where T : class
        {
            T slot = null;
            return hit.GetOrCreateData(ref slot, make);
        }
    }
}
