/*
 * Shared static helpers in PassiveTree. Guard takes a location string with an exception and
 * returns string–count pairs and a one-line string. HudBars fixes a pixel scale for bar lengths,
 * and GameShaders, GameItems and GameMethods look up shaders, item names and a MethodInfo. Fx
 * keeps private per-effect records beside its spawn and effect calls, and Floor answers height and
 * position queries around a point. No class here holds a static field that another class reads;
 * each is reached only through static members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace PassiveTree
{
    public static class Guard
    {
        public static void Report(string where, Exception e)
        {
            throw null;
        }

        public static List<KeyValuePair<string, int>> Worst(int take)
        {
            throw null;
        }

        public static string Line()
        {
            throw null;
        }
    }

    public static class HudBars
    {
        /// <summary>
        /// Pixel count for each 25 units of a bar's max; at this ratio a max of 100 corresponds to
        /// 4 × 32 = 128 pixels.
        /// </summary>
        public const float PixelsPer25 = 32f;

        public static float Length(float max)
        {
            return max / 25f * PixelsPer25;
        }
    }

    internal static class GameShaders
    {
        /// <summary>
        /// With params, callers may pass any number of names; passing none gives an empty array,
        /// while passing null explicitly gives a null array rather than an empty one.
        /// </summary>
        public static Shader Find(params string[] names)
        {
            throw null;
        }

        /// <summary>
        /// Same params rule as Find: no arguments arrive as an empty array, an explicit null as a
        /// null array.
        /// </summary>
        public static Shader FindLike(params string[] words)
        {
            throw null;
        }

        public static bool Ok(Shader s)
        {
            throw null;
        }
    }

    public static class Fx
    {
        /// <summary>
        /// Private to Fx, so only Fx's own members can create or read these records; Ready is a
        /// count and Checked a flag kept beside the two GameObject references.
        /// </summary>
        private sealed class Entry
        {
            public GameObject Source;
            public GameObject Template;
            public int Ready;
            public bool Checked;
        }


        /// <summary>
        /// Same params rule as the shader lookups: no names arrive as an empty array.
        /// </summary>
        public static void Prewarm(params string[] names)
        {
            throw null;
        }

        public static GameObject Local(GameObject prefab, Vector3 at, Quaternion rot, Transform parent = null)
        {
            throw null;
        }

        public static void RageGain(Player p, bool full)
        {
            throw null;
        }

        public static void Sidestep(Player p)
        {
            throw null;
        }
    }

    public static class GameItems
    {
        public static bool Is(string n)
        {
            throw null;
        }

        public static IEnumerable<string> All
        {
            get
            {
                throw null;
            }
        }
    }

    public static class GameMethods
    {
        public static MethodInfo Exact(Type type, string name, Type[] args, Type returns)
        {
            throw null;
        }
    }

    public static class Floor
    {
        /// <summary>
        /// Returns float?, so every caller has to handle a null result as well as a height.
        /// </summary>
        public static float? Roof(Vector3 at, float height)
        {
            throw null;
        }

        public static Vector3 Under(Vector3 at, float lift, float depth)
        {
            throw null;
        }

        public static Vector3 Sky(Vector3 at, float height)
        {
            throw null;
        }
    }
}
