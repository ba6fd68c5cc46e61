/*
 * Dresses an oil bottle for one element. Apply finds the bottle's Fire child and creates one child
 * visual for each bundle mesh whose name starts with Prefix and ends in ".mesh". Each child gets a
 * tinted material copy and an OilSourceMesh, and the loaded meshes are kept in an
 * OilCoverage.Resources component on the bottle. Apply then replaces Fire's own mesh with the
 * Remap result and tints Fire's material. Hue supplies every colour, ReadMesh turns OBJ text into
 * a mesh, and Surface turns a hue into a one-pixel texture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>
    /// Shows weapon oils on every visual owned by the bottle, rather than quietly tinting only
    /// the fire effect. Each sharp element owns a source mesh positioned over the blade; the
    /// already calibrated Fire sphere receives the same mesh, its liquid material colour and the
    /// existing Unity 2017 particle system.
    /// </summary>
    public static class OilAppearance
    {
        const string Prefix = "assets/pathofselnotix/oilbottle.obj.";

        /// <summary>
        /// Returns the element's colour, fully opaque; any other name, including null, falls back
        /// to the Fire colour. The values match the Tint of the kinds in Oils.All.
        /// </summary>
        public static Color Hue(string element)
        {
            if (element == "Fire") return new Color(.95f, .21f, .12f, 1f);
            if (element == "Frost") return new Color(.12f, .52f, 1f, 1f);
            if (element == "Lightning") return new Color(.55f, .78f, 1f, 1f);
            if (element == "Poison") return new Color(.13f, .72f, .22f, 1f);
            return new Color(.95f, .21f, .12f, 1f);
        }

        /// <summary>
        /// Builds a new mesh from submesh 0 of source without its top part. The height floor sits
        /// at 70% of the bounding box, so y from 0 to 1 gives a floor of 0.7. Kept triangles get
        /// three fresh corners each, so no vertex is shared. With nothing kept, it falls back to
        /// one zero-area triangle per vertex at or below the floor; with still nothing, it returns
        /// source itself, not a copy.
        /// </summary>
        public static Mesh Remap(Mesh source)
        {
            if (source == null) return null;
            Vector3[] vertices = source.vertices, normals = source.normals;
            Vector2[] uv = source.uv;
            if (vertices == null || vertices.Length == 0) return null;

            Vector3 low = vertices[0], high = vertices[0];
            int[] triangles = source.GetTriangles(0);
            // The bounding box covers every vertex, including vertices that no triangle uses.
            for (int i = 0; i < vertices.Length; i++)
            {
                low = Vector3.Min(low, vertices[i]);
                high = Vector3.Max(high, vertices[i]);
            }
            float floor = low.y + (high.y - low.y) * .7f;

            var positions = new List<Vector3>();
            var normalList = normals == null ? null : new List<Vector3>();
            var uvList = uv == null ? null : new List<Vector2>();
            var indices = new List<int>();

            for (int t = 0; t + 2 < triangles.Length; t += 3)
            {
                // A triangle is skipped when this stopper test holds: it drops any triangle whose
                // three corners all lie above floor, so a triangle crossing the floor stays whole.
                bool stopper =
                    (vertices[triangles[t]].y > floor &&
                     vertices[triangles[t + 1]].y > floor &&
                     vertices[triangles[t + 2]].y > floor);
                if (stopper) continue;

                int first = positions.Count;
                AddCorner(triangles[t]);
                AddCorner(triangles[t + 1]);
                AddCorner(triangles[t + 2]);
                indices.Add(first); indices.Add(first + 1); indices.Add(first + 2);
                // Collection stops once 250000 indices are gathered; the fallback below uses the
                // same cap.
                if (indices.Count >= 250000) break;
            }

            if (indices.Count < 3)
            {
                // Fallback: each vertex at or below floor becomes a triangle of three copies of
                // itself, so the result holds points with no visible area.
                for (int i = 0; i < vertices.Length; i++)
                {
                    if (vertices[i].y > floor) continue;
                    int first = positions.Count;
                    AddCorner(i);
                    AddCorner(i);
                    AddCorner(i);
                    indices.Add(first); indices.Add(first + 1); indices.Add(first + 2);
                    if (indices.Count >= 250000) break;
                }
            }
            if (indices.Count < 3) return source;

            var mesh = new Mesh();
            mesh.name = "PtOilBottleSurface";
            // Past 65535 vertices the default 16-bit index format cannot address them all.
            if (positions.Count > 65535) mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
            mesh.vertices = positions.ToArray();
            if (normalList != null) mesh.normals = normalList.ToArray();
            if (uvList != null) mesh.uv = uvList.ToArray();
            mesh.SetTriangles(indices.ToArray(), 0, true);
            return mesh;

            // Copies one source corner. A normal or UV index past the end of its source array gets
            // up or zero, so the normal and UV lists stay the same length as positions.
            void AddCorner(int index)
            {
                positions.Add(vertices[index]);
                if (normalList != null) normalList.Add((index < normals.Length)
                    ? normals[index]
                    : Vector3.up);
                if (uvList != null) uvList.Add((index < uv.Length) ? uv[index] : Vector2.zero);
            }
        }

        /// <summary>
        /// Reads an OBJ mesh, fanning each face into triangles.
        /// </summary>
        public static Mesh ReadMesh(Stream stream)
        {
            // Returns null for a null stream, any unparsable coordinate or index, an index outside
            // the vertices read so far, or a file with no complete triangle.
            if (stream == null) return null;

            var vertices = new List<Vector3>();
            var normals = new List<Vector3>();
            var triangles = new List<int>();
            var reader = new StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(new[] { ' ', '\t' },
                    StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;
                // v and vn lines need three coordinates after the tag; shorter lines and other
                // tags such as vt are ignored.
                if ((parts[0] == "v" || parts[0] == "vn") && parts.Length >= 4)
                {
                    float x, y, z;
                    if (!Number(parts[1], out x) || !Number(parts[2], out y) ||
                        !Number(parts[3], out z)) return null;
                    (parts[0] == "v" ? vertices : normals).Add(new Vector3(x, y, z));
                }
                else if (parts[0] == "f")
                {
                    var corners = new List<int>();
                    for (int i = 1; i < parts.Length; i++)
                    {
                        int slash = parts[i].IndexOf('/');
                        int index;
                        // Only the position index before the first slash is used. Texture and
                        // normal indices in a face are ignored, so normals pair with positions by
                        // order.
                        if (!int.TryParse(slash < 0 ? parts[i] : parts[i].Substring(0, slash),
                                NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                            return null;
                        // OBJ indices are one-based, and negative ones count back from the last
                        // vertex read so far: with 10 vertices, 1 becomes 0 and -1 becomes 9. An
                        // index of 0 becomes -1 and is rejected.
                        index = index < 0 ? vertices.Count + index : index - 1;
                        if (index < 0 || index >= vertices.Count) return null;
                        corners.Add(index);
                    }
                    // Fan triangulation from the first corner: a quad a,b,c,d gives a,b,c and
                    // a,c,d, and a face with fewer than three corners adds nothing.
                    for (int i = 1; i + 1 < corners.Count; i++)
                        triangles.AddRange(new[] { corners[0], corners[i], corners[i + 1] });
                }
            }
            if (triangles.Count < 3) return null;

            var final = new Mesh();
            // Past 65535 vertices the default 16-bit index format cannot address them all, so
            // 32-bit indices are used.
            if (vertices.Count > 65535)
                final.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
            final.vertices = vertices.ToArray();
            // vn normals are used only when their count equals the vertex count; otherwise normals
            // are recomputed from the triangles.
            if (normals.Count == vertices.Count) final.normals = normals.ToArray();
            final.SetTriangles(triangles.ToArray(), 0);
            if (normals.Count != vertices.Count) final.RecalculateNormals();
            final.RecalculateBounds();
            return final;
        }

        static bool Number(string text, out float value) =>
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        /// <summary>
        /// One-pixel texture of the hue with no mipmaps. Apply(false, true) uploads it and makes it
        /// no longer readable, so its pixels cannot be read or changed from script afterwards.
        /// </summary>
        public static Texture2D Surface(string element)
        {
            var texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            texture.SetPixels(new[] { Hue(element) });
            texture.Apply(false, true);
            return texture;
        }

        /// <summary>
        /// Does nothing without a bottle or a Fire child. Each call adds a new Resources component
        /// and new child visuals, so calling it again on the same bottle stacks them.
        /// </summary>
        public static void Apply(GameObject bottle, string element)
        {
            if (bottle == null) return;
            Transform mount = bottle.transform.Find("Fire");
            if (mount == null) return;

            OilCoverage.Resources resources =
                bottle.AddComponent<OilCoverage.Resources>();
            Color hue = Hue(element);
            AssetBundle bundle = Bundles.Loaded;
            // Assets are matched by Prefix at index 0 and a ".mesh" suffix, so a key of Prefix
            // followed by "liquid.mesh" yields a child named "liquid".
            foreach (string key in bundle.GetAllAssetNames())
            {
                if (key.IndexOf(Prefix, StringComparison.Ordinal) != 0) continue;
                string name = key.Substring(Prefix.Length);
                if (name.Length < 5 || name.Substring(name.Length - 5) != ".mesh") continue;

                var mesh = bundle.LoadAsset<Mesh>(key);
                if (mesh == null) continue;
                var visual = new GameObject(name.Substring(0, name.Length - 5));
                visual.transform.SetParent(mount, false);
                // Children sit at the Fire origin, scaled uniformly to 0.26.
                visual.transform.localScale = Vector3.one * .26f;
                resources.Meshes.Add(mesh);
                var filter = visual.AddComponent<MeshFilter>(); filter.sharedMesh = mesh;
                var renderer = visual.AddComponent<MeshRenderer>();
                // Meshes whose names contain wick or note get a wood material. The rest get their
                // own instance of the vanilla fire material, so tinting it leaves the shared one
                // unchanged.
                Material material = (name.Contains("wick") || name.Contains("note"))
                    ? ValheimAssets.Make("wood_beam")
                    : UnityEngine.Object.Instantiate(
                        VanillaData.FireRenderer.sharedMaterial);
                material.name = "PT_OilSurface_" + element;
                material.color = hue;
                // A shader whose name contains Transparent or Liquid, in any case, also gets the
                // colour, no metal, a high gloss and an emission at 18% of the hue with its alpha
                // kept.
                if (material.shader.name.IndexOf("Transparent", StringComparison.OrdinalIgnoreCase)
                    >= 0 ||
                    material.shader.name.IndexOf("Liquid", StringComparison.OrdinalIgnoreCase)
                    >= 0)
                {
                    material.SetColor("_Color", hue);
                    material.SetFloat("_Metallic", 0f);
                    material.SetFloat("_Glossiness", .78f);
                    Color emission = hue * .18f; emission.a = hue.a;
                    material.SetFloat("_UseEmission", 1f);
                    material.SetColor("_EmissionColor", emission);
                }
                // Clearing the main texture leaves the flat hue as the visible colour.
                if (material.HasProperty("_MainTex")) material.SetTexture("_MainTex", null);
                renderer.material = material;
                var source = visual.AddComponent<OilSourceMesh>();
                source.YOffset = -0.001f;
                source.XOffset =  0.000f;
            }

            // Fire must carry a MeshFilter and a MeshRenderer. Reading MeshFilter.mesh and
            // MeshRenderer.material gives per-object instances in Unity, so these changes leave
            // the shared assets unchanged.
            MeshFilter fireMesh = mount.GetComponent<MeshFilter>();
            Mesh surface = Remap(fireMesh.mesh);
            if (surface != null) fireMesh.mesh = surface;
            mount.GetComponent<MeshRenderer>().material.color = hue;
            // Fire's collider, when it has one, is switched off.
            if (mount.GetComponent<Collider>() != null) mount.GetComponent<Collider>().enabled = false;
        }
    }
}
