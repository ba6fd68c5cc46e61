/*
 * Holds two readonly string-keyed dictionaries; readonly fixes only the references, not the
 * entries.
 */
using System.Collections.Generic;

namespace PassiveTree
{
    public static class CraftProgressionCatalog
    {
        public static readonly Dictionary<string, CraftProgressionModel.Area> Areas;
        public static readonly Dictionary<string, CraftProgressionModel.Quest> Quests;
    }
}
