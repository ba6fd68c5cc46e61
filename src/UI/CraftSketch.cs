/*
 * Holds the sketch layer of the crafting map as four lists of point-based shapes (marks, links,
 * strokes and entries), plus a style and a debug rectangle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree.UI;

public class CraftSketch : BigMeshGraphic
{
    /// <summary>
    /// These lists are readonly and created up front, so they are never null; callers must fill or
    /// clear them in place rather than replace them.
    /// </summary>
    public readonly List<Mark> Marks = new();
    public readonly List<Link> Links = new();
    public readonly List<Stroke> Strokes = new();
    public readonly List<Entry> Entries = new();
    public int Style;
    public Rect DebugRect;

    public struct Entry
    {
        public Vector2[] Pts;
        public bool Taken;
    }

    /// <summary>
    /// Like Stroke, each link keeps K, V and a point polyline, and adds a walked flag and an
    /// integer state.
    /// </summary>
    public struct Link
    {
        public Vector2 K;
        public Vector2 V;
        public Vector2[] Pts;
        public bool Walked;
        public int State;
    }

    public struct Mark
    {
        public Vector2 P;
        public float R;
        public float MaxPx;
        public int State;
        public int Seed;
    }

    public struct Stroke
    {
        public Vector2 K;
        public Vector2 V;
        public Vector2 From;
        public Vector2[] Pts;
        public float Solid;
    }
}
