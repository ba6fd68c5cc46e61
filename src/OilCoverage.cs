/*
 * Works out which stretch along a blade oil covers and cuts a source mesh down to it. Select turns
 * a blade length and the widths on either side of a centre into a Region. Surface maps every
 * source triangle into model space around that centre through ClipTriangle, which drops triangles
 * below the region and clips the rest with Keep, then builds a new mesh from the pieces.
 * ParticleScale gives the ratio for resizing particle effects, and OilAppearance.Apply uses the
 * Resources component to hold bottle meshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>
    /// Calculates the visible oil mesh for the blade that is actually carried. Swords and
    /// daggers use their own, intentionally different blade lengths.
    /// </summary>
    public static class OilCoverage
    {
        public struct Region
        {
            /// <summary>Along-blade centre.</summary>
            public Vector3 Centre, Axis, Direction;
            public float Min, Max, Length;
            public bool Partial;

            /// <summary>
            /// Tests only the y coordinate against Min and Max, widened by 0.1%: with Min 0.2 and
            /// Max 0.8 it accepts y from 0.1998 to 0.8008.
            /// </summary>
            public bool Contains(Vector3 p) =>
                Min * 0.999f <= p.y && p.y <= Max * 1.001f;
        }

        /// <summary>
        /// Returns 1 for every kind, so Select starts from the full blade length.
        /// </summary>
        public static float Fraction(WeaponKind kind) => 1f;

        /// <summary>
        /// Returns 1.5 for every kind.
        /// </summary>
        public static float MaximumLength(WeaponKind kind)
        {
            // A longer mesh cannot be clipped by assumption; it must be sampled from the
            // actual weapon in the same way the original blade is sampled.
            return 1.5f;
        }

        /// <summary>
        /// The region starts after the handle and extends by the selected length. A sword length is
        /// clamped to at least 0.55 or 10% of the length, and at most 0.6 or the available width,
        /// taking the larger figure in each case, so a sword region can run past the available
        /// width. Other kinds are cut to the available width. Example: length 1 with widths 0.1 and
        /// 0.4 gives a sword region from 0.1 to 0.7 that is not partial, while a 0.3 dagger with
        /// 0.5 available gives 0.3, partial.
        /// </summary>
        public static Region Select(
            WeaponKind kind, Vector3 centre, Vector3 axis, float length,
            float negativeWidth, float positiveWidth)
        {
            // A zero axis falls back to up, so normalising never yields a zero vector.
            if (axis == Vector3.zero) axis = Vector3.up;
            axis = axis.normalized;

            // Negative widths count as zero.
            float handle = Mathf.Max(0f, negativeWidth), available = Mathf.Max(0f, positiveWidth);
            float selected = length * Fraction(kind);
            if (kind == WeaponKind.Swords)
                selected = Mathf.Clamp(selected, Mathf.Max(.55f, length * .10f),
                    Mathf.Max(.6f, available));
            else
                selected = Mathf.Min(selected, Mathf.Max(0f, available));

            return new Region
            {
                Centre = centre, Axis = axis, Direction = axis,
                Min = handle, Max = handle + selected, Length = selected,
                Partial = selected < available
            };
        }

        /// <summary>
        /// Particles only inherit the object scale. Resize the actual particle extents so a
        /// Sword Fire effect covers its larger blade instead of reusing Assassin-Knife
        /// dimensions.
        /// </summary>
        public static float ParticleScale(float sourceLength, float targetLength)
        {
            // A near-zero source gives 1 and a near-zero target gives 0.001 rather than 0;
            // otherwise the result is target over source, so going from 0.25 to 0.5 doubles the
            // particles.
            if (sourceLength <= .001f) return 1f;
            if (targetLength <= .001f) return .001f;
            return targetLength / sourceLength;
        }

        public struct Vertex
        {
            public Vector3 Position, Normal;
            public Vector2 UV;

            public Vertex(Vector3 p, Vector3 n, Vector2 uv)
            {
                Position = p; Normal = n; UV = uv;
            }
        }

        /// <summary>
        /// Returns the kept part of one triangle as a flat list of vertex triples in model space. A
        /// triangle whose three corners all lie below region.Min along the axis is dropped. A
        /// zero-area triangle is returned whole, transformed. Otherwise Keep clips the
        /// transformed triangle to region.Min through region.Max along the axis from the centre,
        /// and the resulting polygon is fanned into triangles.
        /// </summary>
        public static List<Vertex> ClipTriangle(
            Vertex a, Vertex b, Vertex c, Matrix4x4 toModel, Region region)
        {
            Vector3 p0 = toModel.MultiplyPoint3x4(a.Position);
            Vector3 p1 = toModel.MultiplyPoint3x4(b.Position);
            Vector3 p2 = toModel.MultiplyPoint3x4(c.Position);
            Vector3 n0 = toModel.MultiplyVector(a.Normal).normalized;
            Vector3 n1 = toModel.MultiplyVector(b.Normal).normalized;
            Vector3 n2 = toModel.MultiplyVector(c.Normal).normalized;

            float d0 = Vector3.Dot(p0 - region.Centre, region.Axis);
            float d1 = Vector3.Dot(p1 - region.Centre, region.Axis);
            float d2 = Vector3.Dot(p2 - region.Centre, region.Axis);
            // Zero area means a squared cross-product length below 1e-10.
            bool zeroArea = Vector3.Cross(p1 - p0, p2 - p0).sqrMagnitude < 1e-10f;
            if (d0 < region.Min && d1 < region.Min && d2 < region.Min)
                return new List<Vertex>();
            if (zeroArea)
                return new List<Vertex>
                    { new Vertex(p0, n0, a.UV), new Vertex(p1, n1, b.UV), new Vertex(p2, n2, c.UV) };

            Vertex[] input =
            {
                new Vertex(p0, n0, a.UV),
                new Vertex(p1, n1, b.UV),
                new Vertex(p2, n2, c.UV)
            };
            float at = Vector3.Dot(region.Centre, region.Axis);
            var kept = Keep(Keep(input, region.Axis, at + region.Min).ToArray(), -region.Axis,
                -(at + region.Max));
            if (kept.Count < 3) return new List<Vertex>();

            var triangles = new List<Vertex>();
            // Clipping a triangle at the two planes leaves three to five corners, giving one to
            // three triangles; the polygon is fanned from its first corner.
            for (int i = 1; i + 1 < kept.Count; i++)
            {
                triangles.Add(kept[0]);
                triangles.Add(kept[i]);
                triangles.Add(kept[i + 1]);
            }
            return triangles;
        }

        /// <summary>
        /// Returns null for a null or empty source, a region of zero length, or no kept triangles.
        /// Every triangle in the source's index list goes through ClipTriangle with toModel. The
        /// new mesh keeps one vertex per output corner, and zero normals are replaced by up.
        /// </summary>
        public static Mesh Surface(Mesh source, Matrix4x4 toModel, Region region)
        {
            if (source == null) return null;
            Vector3[] vertices = source.vertices;
            if (vertices == null || vertices.Length == 0 || region.Length <= 0f) return null;

            var result = new List<Vertex>();

            for (int t = 0; t < source.triangles.Length; t += 3)
            {
                int i0 = source.triangles[t], i1 = source.triangles[t + 1],
                    i2 = source.triangles[t + 2];
                result.AddRange(ClipTriangle(
                    new Vertex(vertices[i0], NormalAt(source, i0), UvAt(source, i0)),
                    new Vertex(vertices[i1], NormalAt(source, i1), UvAt(source, i1)),
                    new Vertex(vertices[i2], NormalAt(source, i2), UvAt(source, i2)),
                    toModel, region));
            }
            if (result.Count < 3) return null;

            var mesh = new Mesh();
            mesh.name = source.name + "_PtWeaponCoverage";
            // Past 65535 vertices the default 16-bit index format cannot address them all.
            if (result.Count > 65535) mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
            var positions = new Vector3[result.Count];
            var normals = new Vector3[result.Count];
            var uv = new Vector2[result.Count];
            var indices = new int[result.Count];
            for (int i = 0; i < result.Count; i++)
            {
                positions[i] = result[i].Position;
                normals[i] = result[i].Normal == Vector3.zero
                    ? Vector3.up : result[i].Normal.normalized;
                uv[i] = result[i].UV;
                indices[i] = i;
            }
            mesh.vertices = positions;
            mesh.normals = normals;
            mesh.uv = uv;
            mesh.SetTriangles(indices, 0);
            mesh.RecalculateBounds();
            return mesh;
        }

        /// <summary>
        /// Sutherland–Hodgman clip against a plane: corners whose position along normal is at or
        /// above at stay, and where an edge crosses the plane a new corner is interpolated.
        /// </summary>
        static List<Vertex> Keep(Vertex[] input, Vector3 normal, float at)
        {
            var output = new List<Vertex>();
            for (int i = 0; i < input.Length; i++)
            {
                Vertex current = input[i], previous = input[(i + input.Length - 1) % input.Length];
                float cd = Vector3.Dot(current.Position, normal) - at,
                      pd = Vector3.Dot(previous.Position, normal) - at;
                bool cKeep = cd >= 0f, pKeep = pd >= 0f;
                if (cKeep != pKeep)
                {
                    // pd 0.2 and cd -0.2 give t 0.5, the edge midpoint. The denominator cannot be
                    // zero because the two signs differ.
                    float t = pd / (pd - cd);
                    output.Add(new Vertex(
                        Vector3.Lerp(previous.Position, current.Position, t),
                        Vector3.Lerp(previous.Normal, current.Normal, t).normalized,
                        Vector2.Lerp(previous.UV, current.UV, t)));
                }
                if (cKeep) output.Add(current);
            }
            return output;
        }

        /// <summary>
        /// A missing normals array or an index past its end gives up, and UvAt likewise gives zero.
        /// </summary>
        static Vector3 NormalAt(Mesh mesh, int i)
        {
            var normals = mesh.normals;
            return normals != null && i < normals.Length
                ? normals[i] : Vector3.up;
        }

        static Vector2 UvAt(Mesh mesh, int i)
        {
            var uv = mesh.uv;
            return uv != null && i < uv.Length ? uv[i] : Vector2.zero;
        }

        /// <summary>
        /// Permanent, clean replacement meshes for the bottle animation and each liquid.
        /// The runtime source meshes remain the only geometry enabled.
        /// </summary>
        public sealed class Resources : MonoBehaviour
        {
            /// <summary>
            /// OilAppearance.Apply adds every bottle mesh it loads to this list; nothing here
            /// removes entries.
            /// </summary>
            public readonly List<Mesh> Meshes = new List<Mesh>();
        }
    }
}
