/*
 * Describes a guide placement as a position, an angle and an edge flag.
 */
using UnityEngine;

namespace PassiveTree.UI;

public static class CraftRevealGuide
{
    public struct Placement
    {
        public Vector2 Position;
        public float Angle;
        public bool Edge;
    }
}
