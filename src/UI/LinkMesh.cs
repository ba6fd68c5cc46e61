/*
 * Draws every link of one tile as a single mesh. Each link writes its quads into shared vertex and
 * index arrays at offsets of four and six per link, and the whole set is then added at once. The
 * detail level comes from the window's Lod, or 0 when there is no window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PassiveTree.UI
{
    // One graphic per tile for all the links in it instead of one Image apiece.
    public class LinkMesh : MaskableGraphic
    {
        public override Texture mainTexture => Textures.Strand.Atlas;
        public List<LinkView> Links;
        public float Width;
        public bool Glow;

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            // The mesh is cleared first, so a null list leaves the tile drawing nothing.
            if (Links == null) return;

            int detail = TreeWindow.Instance ? TreeWindow.Instance.Lod : 0;

            int parts = PolylineMesh.Parts(Links.Count);
            var verts = new UIVertex[parts * 4];
            var tris = new int[parts * 6];
            for (int k = 0; k < Links.Count; k++)
            {
                var l = Links[k];
                // In the glow pass a lit link gets a fixed faint violet instead of the graphic's
                // colour.
                Color c = l.Lit && Glow ? new Color(0.5f, 0.05f, 1f, 0.1f) : color;
                PolylineMesh.Write(l.Gift.Good ? Textures.Good : Textures.Disabled, l.Line, l.From, l.To, Width, c, l.DrawnTo, l.WidthScale, l.Alpha, detail,
                    verts, tris, k * 4, k * 6);
            }
            vh.AddUIVertexStream(new List<UIVertex>(verts), new List<int>(tris));
        }
    }
}
