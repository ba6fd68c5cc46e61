/*
 * Three shared lookup tables keyed by string. One gives a pivot point per key, one maps an icon to
 * a halo key, and one gives each key an offset plus background and border names. All start empty,
 * and readonly fixes only the reference, so entries can be added at any time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree.UI {
    public static class HaloCenters {
        public static readonly Dictionary<string, Vector2> Pivot = new Dictionary<string, Vector2>();
    }

    public static class HaloAliases {
        // icon -> canonical halo key
        public static readonly Dictionary<string, string> ByIcon = new Dictionary<string, string>();
    }

    public static class CraftHalos {
        public static readonly Dictionary<string, (Vector2 o, string bg, string border)> Of =
            new Dictionary<string, (Vector2, string, string)>();
    }
}
