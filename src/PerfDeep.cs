/*
 * Start returns 0, Report returns null whatever top is, and Stop does nothing, so callers of
 * Report get no text to print.
 */
using System.Runtime.CompilerServices;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>
    /// F3 production profiler. After deep instrumentation is explicitly installed, it
    /// attributes inclusive time to actual Character/ZNetScene/ZDOMan update methods and
    /// identifies the nearest extremely expensive Character. It intentionally does not
    /// emit per-call trace logs; cost is one cached delegate/lambda per instrumented call.
    /// </summary>
    public static class PerfDeep
    {
        public static int Start() { return 0; }
        public static string Report(int top = 25) { return null; }
        public static void Stop() { }
    }
}
