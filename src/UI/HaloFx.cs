/*
 * Holds a glowing halo's image, theme and base alpha, together with the enums and Recipe struct
 * that describe its animation. A recipe combines a light pattern, an overlay and motes, each with
 * its own rate or count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PassiveTree.UI;

public class HaloFx : MonoBehaviour
{
    public Image Img;
    public string Theme;
    public float BaseAlpha;
    public bool Lit;

    public enum Light
    {
        Breathe,
        Flicker,
        Heartbeat,
        Strobe,
        Fade,
        Wave,
        Steady,
        Charge,
    }

    public enum Motes
    {
        None,
        Rise,
        Fall,
        Orbit,
        Burst,
        Inward,
        Twinkle,
    }

    public enum Over
    {
        None,
        Heat,
        Spin,
        RippleOut,
        RippleIn,
        Glint,
        Echo,
        Wobble,
    }

    /// <summary>
    /// For a default recipe every field is zero, which gives Breathe light, no overlay and no
    /// motes, with all rates zero.
    /// </summary>
    public struct Recipe
    {
        public Light Light;
        public float Rate;
        public Over Over;
        public float OverRate;
        public Motes Motes;
        public int Count;
        public float Speed;
        public float Size;
    }
}
