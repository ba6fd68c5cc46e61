/*
 * Ties the crafting map's fog together. It holds its sketch, rune, seam and dash graphics, and the
 * rune and seam graphics point back to it through their Fog fields. Static fields carry shared
 * switches, style choice, scales and layout progress. The nested types hold rune placements, seam
 * polylines and shape segments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree.UI;

public class CraftFog : MonoBehaviour
{
    public static bool Dev;
    public static bool Debug;
    public static bool WaveOn;
    public static int CurrentStyle;
    public static float GladeScale;
    public static float LinkScale;
    public static readonly string[] StyleIds;
    /// <summary>
    /// Volatile makes every write visible to readers on other threads, so the progress can be
    /// polled while layout runs elsewhere.
    /// </summary>
    public static volatile float LayoutProgress;

    public CraftSketch Sketch;
    public CraftSketch SketchStrokes;
    public CraftRunes EdgeRunes;
    public CraftRunes SeamRunes;
    public CraftSeams SeamGraphic;
    public CraftDashes DashGraphic;
    public List<Vector4> Dashes;
    public float PxPerUnit;
    /// <summary>
    /// This callback is invoked by whatever code changes the fog; it is null until assigned.
    /// </summary>
    public Action Changed;

    public struct RunePlace
    {
        public Vector2 P;
        public Vector2 D;
        public Vector2 Next;
        public Vector2 NextD;
        public float S;
        public float Step;
        public float Seed;
        public int K;
        public int Count;
        public byte G;
        public byte Kind;
        public short A;
        public short B;
    }

    public class SeamLine
    {
        public short A;
        public short B;
        public Vector2[] Pts;
    }

    /// <summary>
    /// A segment between points A and B with a width R, plus flags that switch off the glade at
    /// either end.
    /// </summary>
    public struct Shape
    {
        public Vector2 A;
        public Vector2 B;
        public float R;
        public int Id;
        public bool NoGladeA;
        public bool NoGladeB;
    }
}
