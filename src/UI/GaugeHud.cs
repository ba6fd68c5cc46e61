/*
 * The nested Row holds one gauge line's root transform and two Image arrays, Back and Fill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PassiveTree.UI {
    public static class GaugeHud {
        private sealed class Row {
            public RectTransform Root;
            public Image[] Back;
            public Image[] Fill;
        }
    }
}
