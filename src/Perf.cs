/*
 * On is a plain static flag that no member here reads; Start, Stop, Took and Frame do nothing, and
 * Line returns null.
 */
using BepInEx.Logging;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>F3 session profiler: time per method plus Atmospherics-style spike reporting.</summary>
    public static class Perf
    {
        public static bool On;
        public static void Start() { }
        public static void Stop() { }
        public static void Took(string what, double ms) { }
        public static void Frame() { }
        public static string Line() { return null; }
    }
}
