/*
 * The split action settings of critical hits, bound before the cap. There are none yet.
 */
using BepInEx.Configuration;

namespace PassiveTree
{
    public static partial class CriticalHits
    {
        public static void BindSplitActions(ConfigFile config) { }
    }
}
