/*
 * Static holder for a strip of status icons. Its nested Slot keeps one icon's key, its UI pieces
 * (root, canvas group, dim, fill and frame images, stack text, tooltip), two floats named Born and
 * Gone, and a harmful flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PassiveTree.UI {
    public static class BuffStrip {
        private sealed class Slot {
            public string Key;
            public RectTransform Root;
            public CanvasGroup Group;
            public Image Dim;
            public Image Fill;
            public Image Frame;
            public TextMeshProUGUI Stacks;
            public UITooltip Tip;
            public float Born;
            public float Gone;
            public bool Harmful;
        }
    }
}
