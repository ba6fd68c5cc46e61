/*
 * Draws a halo along planned craft outlines, joining each outline to the next and closing the loop
 * from the last back to the first.
 */
using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using PassiveTree;
using PathOfSelnotix.Gui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PassiveTree.UI
{
    public partial class CraftPlannedGlow : MaskableGraphic
    {
        public readonly List<Vector2[]> Outlines = new List<Vector2[]>();
        public override Texture mainTexture => Textures.Halo.Atlas;

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            if (Outlines.Count == 0) return;

            var tri = Draw.Glow(Textures.Halo, Scale, out var fade);
            vh.AddUIVertexRange(tri);
            for (int k = 0; k < Outlines.Count - 1; k++)
                Draw.Hub(Outlines[k], Outlines[k + 1], tri, fade, vh);
            // Two outlines are already joined by the loop above, and a single one has nothing to
            // join, so only three or more close the loop.
            if (Outlines.Count > 2)
                Draw.Hub(Outlines[0], Outlines[Outlines.Count - 1], tri, fade, vh);
        }
    }
}
