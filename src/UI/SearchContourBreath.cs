/*
 * Unity component holding a public Image field, Line, which can be set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PassiveTree.UI {
    public sealed class SearchContourBreath : MonoBehaviour {
        public Image Line;
    }
}
