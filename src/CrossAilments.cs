/*
 * Entry points that read cross-ailment values from a hit by stat and kind, capture them from stats
 * against a target, and write them to and read them from a network package trailer.
 */
using HarmonyLib;

namespace PassiveTree
{
    public static class CrossAilments
    {
        public static readonly Subject[] Kinds = new Subject[0];
        public static readonly Stat[] Stats = new Stat[0];
        private sealed class Payload { public readonly float[] V = new float[0]; }

        public static float Read(HitData hit, Stat stat, Subject kind) { return 0; }
        public static void Capture(Character target, HitData hit, StatSet s, Subjects against) { }
        public static void Write(HitData hit, ZPackage pkg) { }
        public static void ReadTrailer(HitData hit, ZPackage pkg) { }
    }
}
