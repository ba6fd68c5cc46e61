/*
 * Holds a private record of a positioned spot whose radius changes over time.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public static class WeakSpots
    {
        private sealed class Spot
        {
            public UnityEngine.Object Rock;
            public Collider Piece;
            public Vector3 Pos;
            public Vector3 Normal;
            public float Born;
            public float Life;
            public float R0;
            public float R1;
            public GameObject View;
            public SurfaceMarks.Ring Ring;
            public SurfaceMarks.Ring Core;
            /// <summary>
            /// With Life above zero, Mathf.Lerp clamps the fraction: R1=2, Born=10, Life=4 gives 2
            /// at or before 10, 1 at 12 and 0 from 14 on. With Life zero or less it always returns
            /// R0.
            /// </summary>
            public float Radius(float now) { return Life > 0f ? Mathf.Lerp(R1, 0f, (now - Born) / Life) : R0; }
        }
    }
}
