/*
 * Declares a private watch record that keeps a list of rows, each row a value pair of Mod entries
 * with a float window.
 */
using System;
using System.Collections.Generic;
using BepInEx;

namespace PassiveTree
{
    public static class GateStatus
    {
        /// <summary>
        /// A struct, so reading a Row out of Rows gives a copy; changing it leaves the list as it
        /// was until the copy is stored back.
        /// </summary>
        private struct Row
        {
            public Mod Full;
            public Mod Shown;
            public float Window;
        }

        private sealed class Watch
        {
            public string Key;
            public string Name;
            public string Icon;
            public Func<Mod, bool> Source;
            public bool Event;
            public Trigger After;
            public Subject Over;
            public readonly List<Row> Rows = new List<Row>();
            /// <summary>
            /// A 64-bit mask, so at most 64 bits can be set.
            /// </summary>
            public ulong LastMask;
            public bool Shown;
            public string Tip;
        }
    }
}
