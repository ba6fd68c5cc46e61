/*
 * Two matching three-step colour sets, crimson and blue, each rising in brightness from Deep to
 * Lit to Hot. Unity's three-argument Color constructor gives each colour full alpha. They are
 * static readonly rather than const because Color is a struct.
 */
using UnityEngine;

namespace PassiveTree.UI {
    internal static class CrimsonInk {
        public static readonly Color Deep = new Color(0.329f, 0.110f, 0.098f);
        public static readonly Color Lit = new Color(0.769f, 0.157f, 0.157f);
        public static readonly Color Hot = new Color(1f, 0.400f, 0.400f);
    }

    internal static class ShieldInk {
        public static readonly Color Deep = new Color(0.118f, 0.220f, 0.322f);
        public static readonly Color Lit = new Color(0.392f, 0.627f, 0.824f);
        public static readonly Color Hot = new Color(0.671f, 0.843f, 0.941f);
    }
}
