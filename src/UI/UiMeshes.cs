/*
 * Textures the tree's meshes sample, links and the craft halo, and the quad writer that turns one
 * link into four vertices and six indices. LinkView's derived reads (lit, line ends, how far the
 * link is drawn) live here too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PassiveTree.UI
{
    /// A rectangle of an atlas, in 0..1 texture coordinates.
    public sealed class TexRegion
    {
        public Texture Atlas;
        public Rect Uv;
        public TexRegion(Texture atlas, Rect uv) { Atlas = atlas; Uv = uv; }
    }

    public static class Textures
    {
        static Texture2D strand, halo;
        static Texture2D White(ref Texture2D t)
        {
            if (t == null)
            {
                t = new Texture2D(4, 4);
                var px = new Color[16];
                for (int i = 0; i < px.Length; i++) px[i] = Color.white;
                t.SetPixels(px);
                t.Apply();
            }
            return t;
        }
        /// The link atlas: the good strand in the top half, the disabled one in the bottom.
        public static TexRegion Strand => new TexRegion(White(ref strand), new Rect(0f, 0f, 1f, 1f));
        public static TexRegion Good => new TexRegion(White(ref strand), new Rect(0f, 0.5f, 1f, 0.5f));
        public static TexRegion Disabled => new TexRegion(White(ref strand), new Rect(0f, 0f, 1f, 0.5f));
        public static TexRegion Halo => new TexRegion(White(ref halo), new Rect(0f, 0f, 1f, 1f));
    }

    /// Whether a link's gift is the good one.
    public readonly struct LinkGift
    {
        public readonly bool Good;
        public LinkGift(bool good) { Good = good; }
    }

    public static class LinkViewReads
    {
        extension(LinkView l)
        {
            public bool Lit => l.Taken;
            public LinkGift Gift => new LinkGift(!l.Drop && !l.Refund);
            public Vector2[] Line => l.Path;
            public Vector2 From => l.A != null ? l.A.Pos : default;
            public Vector2 To => l.B != null ? l.B.Pos : default;
            /// A half link is drawn from A to its middle only.
            public float DrawnTo => l.Half ? 0.5f : 1f;
            public float WidthScale => l.Phantom ? 0.5f : 1f;
            /// The alpha the link is seen with.
            public float Alpha => l.Dim ? 0.5f : 1f;
        }
    }

    public static class PolylineMesh
    {
        /// One quad per link.
        public static int Parts(int links) => links;

        /// Writes one link as a quad from its first to its last point (or from..to without a
        /// path), cut at drawnTo of its length, widened by widthScale, faded by alpha. Above detail
        /// 0 the strand is half as wide.
        public static void Write(TexRegion tex, Vector2[] line, Vector2 from, Vector2 to, float width, Color c,
            float drawnTo, float widthScale, float alpha, int detail, UIVertex[] verts, int[] tris, int v0, int i0)
        {
            Vector2 a = line != null && line.Length >= 2 ? line[0] : from;
            Vector2 b = line != null && line.Length >= 2 ? line[line.Length - 1] : to;
            b = a + (b - a) * drawnTo;
            float w = width * widthScale * (detail > 0 ? 0.5f : 1f);
            Vector2 d = b - a;
            Vector2 n = d.sqrMagnitude > 0f ? new Vector2(-d.y, d.x).normalized * (w * 0.5f) : Vector2.zero;
            c.a *= alpha;
            var uv = tex.Uv;
            Vector2[] pos = { a - n, a + n, b + n, b - n };
            Vector2[] uvs = { new Vector2(uv.xMin, uv.yMin), new Vector2(uv.xMin, uv.yMax), new Vector2(uv.xMax, uv.yMax), new Vector2(uv.xMax, uv.yMin) };
            for (int i = 0; i < 4; i++)
            {
                var v = UIVertex.simpleVert;
                v.position = pos[i];
                v.uv0 = uvs[i];
                v.color = c;
                verts[v0 + i] = v;
            }
            tris[i0] = v0; tris[i0 + 1] = v0 + 1; tris[i0 + 2] = v0 + 2;
            tris[i0 + 3] = v0 + 2; tris[i0 + 4] = v0 + 3; tris[i0 + 5] = v0;
        }
    }
}

namespace PathOfSelnotix.Gui
{
    using PassiveTree.UI;

    /// Halo strokes between craft outlines.
    public static class Draw
    {
        /// The template triangle of a glow: its vertices carry the halo region's corners and a
        /// white colour; fade is the alpha of the stroke's far end, smaller as the scale grows.
        public static UIVertex[] Glow(TexRegion tex, float scale, out float fade)
        {
            fade = 1f / (1f + Mathf.Max(0f, scale));
            var uv = tex.Uv;
            var tri = new UIVertex[3];
            Vector2[] uvs = { new Vector2(uv.xMin, uv.yMin), new Vector2(uv.center.x, uv.yMax), new Vector2(uv.xMax, uv.yMin) };
            Vector2[] pos = { new Vector2(-scale, 0f), new Vector2(0f, scale), new Vector2(scale, 0f) };
            for (int i = 0; i < 3; i++)
            {
                tri[i] = UIVertex.simpleVert;
                tri[i].position = pos[i];
                tri[i].uv0 = uvs[i];
            }
            return tri;
        }

        /// Joins the centre of outline a to the centre of outline b with a quad as wide as the
        /// template triangle; b's end takes the fade as its alpha.
        public static void Hub(Vector2[] a, Vector2[] b, UIVertex[] tri, float fade, VertexHelper vh)
        {
            Vector2 ca = Centre(a), cb = Centre(b);
            float half = Mathf.Abs(tri[2].position.x - tri[0].position.x) * 0.5f;
            Vector2 d = cb - ca;
            Vector2 n = d.sqrMagnitude > 0f ? new Vector2(-d.y, d.x).normalized * half : new Vector2(0f, half);
            int s = vh.currentVertCount;
            Vector2[] pos = { ca - n, ca + n, cb + n, cb - n };
            for (int i = 0; i < 4; i++)
            {
                var v = tri[i == 3 ? 2 : i];
                v.position = pos[i];
                if (i >= 2) { Color c = v.color; c.a *= fade; v.color = c; }
                vh.AddVert(v);
            }
            vh.AddTriangle(s, s + 1, s + 2);
            vh.AddTriangle(s + 2, s + 3, s);
        }

        static Vector2 Centre(Vector2[] pts)
        {
            Vector2 sum = Vector2.zero;
            foreach (var p in pts) sum += p;
            return pts.Length > 0 ? sum / pts.Length : sum;
        }
    }
}
