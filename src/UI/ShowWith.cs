/*
 * Unity component holding a public GameObject field, Target, which can be set in the Inspector.
 */
using UnityEngine;

namespace PassiveTree.UI {
    public class ShowWith : MonoBehaviour {
        public GameObject Target;
    }
}
