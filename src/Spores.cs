/*
 * Entry points for spore targets: anchoring on a hit, ticking, bursting along a set of chained
 * targets, and touching at a point with a collider.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Reversible aging from the already-finished anchor sphere.</summary>
    public static class Spores
    {
        public static void Anchor(CreatedTarget c, HitData hit) { }
        public static void Tick(CreatedTarget c) { }
        public static void Burst(CreatedTarget c, HitData by, HashSet<CreatedTarget> chain) { }
        public static void Touch(Vector3 at, Collider col) { }
    }
}
