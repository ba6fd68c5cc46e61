/*
 * Level arithmetic for creatures and the holder component lookup used by CraftWorkOutbox.
 */
using System;
using UnityEngine;

namespace PassiveTree
{
    public static class CraftWorkCompensation
    {
        /// <summary>The level plus the world shift, kept within 0 and CraftLevel.Max - 1.</summary>
        public static int ClampedCombined(int level, int shift)
        {
            return (int)Math.Max(0, Math.Min(CraftLevel.Max - 1, (long)level + shift));
        }

        /// <summary>The creature's stored level scaled by the given factor, never below 0.</summary>
        public static int Level(Character c, float scale)
        {
            return c == null ? 0 : Mathf.Max(0, Mathf.RoundToInt(CraftronNames.LevelOf(c) * scale));
        }

        /// <summary>
        /// The holder component on the source's view, made by the factory when missing. Null when
        /// the source has no view, or the view fails the view or store check.
        /// </summary>
        public static THolder Holder<THolder, TView>(Func<TView, ZNetView> net, Func<ZNetView, bool> viewCheck, Func<ZNetView, bool> storeCheck, Component source, Func<TView, THolder> make)
            where THolder : Component where TView : Component
        {
            TView view = source == null ? null : source.GetComponent<TView>();
            if (view == null || !viewCheck(net(view)) || !storeCheck(net(view))) return null;
            THolder holder = view.GetComponent<THolder>();
            return holder != null ? holder : make(view);
        }
    }
}
