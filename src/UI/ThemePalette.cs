/*
 * Shared table, empty at start, mapping a string key to a pair of strings named tail and circle.
 */
using System.Collections.Generic;

namespace PassiveTree.UI {
    public static class ThemePalette {
        public static readonly Dictionary<string, (string tail, string circle)> Of =
            new Dictionary<string, (string, string)>();
    }
}
