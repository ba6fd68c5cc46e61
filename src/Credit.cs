/*
 * Records who created a networked object and which named bonuses apply to it, and formats
 * descriptions using the hex colors declared here.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class Credit
    {
        /// <summary>
        /// Rich-text hex colors: Name for names, Good and Bad for favorable and unfavorable values,
        /// and Label for labels.
        /// </summary>
        public const string Name = "#efd18b", Good = "#a5c783", Bad = "#C4614F", Label = "#a6a18a";

        public static void Listen(ZNetView view) { }

        public static void Stamp(ZNetView view, Player by, params (string what, float v)[] bonuses) { }

        public static bool Mine(ZNetView view) { return false; }

        public static void Refresh(ZNetView view, params (string what, float v)[] bonuses) { }

        public static void Forget(ZNetView view, params string[] what) { }

        public static float Bonus(ZNetView view, string what) { return 0; }

        public static string By(ZNetView view) { return null; }

        public static long Id(ZDO zdo) { return 0L; }

        public static long Id(ZNetView view) { return 0L; }

        public static bool Known(ZNetView view) { return false; }

        public static string Describe(ZNetView view, string roleKey, string role, params (string what, string label, string value, bool good)[] lines)
        {
            return null;
        }
    }
}
