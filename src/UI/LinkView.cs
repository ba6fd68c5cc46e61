/*
 * Plain data for one link between two Node references, A and B: its path points and seven
 * independent boolean flags.
 */
using UnityEngine;

namespace PassiveTree.UI {
    public class LinkView {
        public Node A;
        public Node B;
        public Vector2[] Path;
        public bool Taken;
        public bool Half;
        public bool Dim;
        public bool Debug;
        public bool Phantom;
        public bool Drop;
        public bool Refund;
    }
}
