/*
 * Holds one readonly dictionary keyed by string whose entries can still change.
 */
using System.Collections.Generic;

namespace PassiveTree
{
    public static class CraftTaskCatalog
    {
        public static readonly Dictionary<string, CraftTaskSpec> All;
    }
}
