/*
 * The sizing parts of OilWeaponVisuals. Source builds a Template from the vanilla prefab that
 * SourcePrefab names, reading the blade axis and length from its Point2 and Point4 markers.
 * SwordSizeAuthoring holds the marker prefix, the MeshMarker component, the authored sword length
 * and the hilt placement; AssassinKnifeSwordSizes fits a source blade to a sword length inside the
 * sword limits, and CalibratedGrip gives the grip shift.
 */
using UnityEngine;

namespace PassiveTree
{
    public static partial class OilWeaponVisuals
    {
        /// <summary>
        /// The longest dagger blade, the Knives entry of OilCoverage.MaximumLength.
        /// </summary>
        static float MaximumDaggerLength() => OilCoverage.MaximumLength(WeaponKind.Knives);

        /// <summary>
        /// Null when the object database or the prefab is missing. Root is the prefab itself,
        /// placed by its own local position, rotation and scale, and Materials are the shared
        /// materials of its first renderer (null without one). With both Point2 and Point4
        /// markers, Axis runs from Point2 to Point4 in root space, Length is their distance and
        /// Centre their midpoint; without them Axis is up, Length 0 and Centre the origin.
        /// </summary>
        static Template Source(HitData.DamageType type)
        {
            GameObject prefab = ObjectDB.instance ? ObjectDB.instance.GetItemPrefab(SourcePrefab(type)) : null;
            if (prefab == null) return null;
            Transform root = prefab.transform;
            Renderer renderer = prefab.GetComponentInChildren<Renderer>(true);
            var template = new Template
            {
                Root = prefab,
                Position = root.localPosition, Rotation = root.localRotation, Scale = root.localScale,
                Materials = renderer == null ? null : renderer.sharedMaterials,
                Axis = Vector3.up, Centre = Vector3.zero, Length = 0f
            };
            Transform start = Marker(root, "Point2"), end = Marker(root, "Point4");
            if (start != null && end != null)
            {
                Vector3 a = root.InverseTransformPoint(start.position);
                Vector3 b = root.InverseTransformPoint(end.position);
                template.Axis = (b - a).normalized;
                template.Length = (b - a).magnitude;
                template.Centre = (a + b) * .5f;
            }
            return template;
        }

        /// <summary>The first descendant with exactly this name, or null.</summary>
        static Transform Marker(Transform root, string name)
        {
            foreach (Transform child in root.GetComponentsInChildren<Transform>(true))
                if (child != root && child.name == name) return child;
            return null;
        }

        /// <summary>Sizes an Assassin-Knife source blade to sword lengths.</summary>
        static class AssassinKnifeSwordSizes
        {
            /// <summary>
            /// The current length is clamped to 0.31..1.50 m and FitScale turns it into a scale
            /// over the source length: 0.25 m fitted to 0.5 m gives 2, and to 0.2 m gives 1.24.
            /// </summary>
            public static float FittedScale(WeaponKind kind, float currentLength, float sourceLength)
                => FitScale(sourceLength,
                    Mathf.Clamp(currentLength, MinimumSwordLength, MaximumSwordLength));
        }

        static class CalibratedGrip
        {
            /// <summary>
            /// No grip calibration is recorded for any kind, so the shift is zero.
            /// </summary>
            public static Vector3 Position(WeaponKind kind, Vector3 axis) => Vector3.zero;
        }

        /// <summary>Authoring data for sizing a sword blade on the mount.</summary>
        static class SwordSizeAuthoring
        {
            /// <summary>Blade markers are children named Point followed by their slot.</summary>
            public const string Prefix = "Point";

            /// <summary>Records which blade marker a child is; slot 1 is the blade start.</summary>
            public sealed class MeshMarker : MonoBehaviour
            {
                public int Slot;
            }

            /// <summary>
            /// The authored sword length in metres; it starts at the 25 cm source fallback.
            /// </summary>
            public static float CurrentLength = SourceLength;

            /// <summary>The sword's base scale: the fitted scale for the current length.</summary>
            public static float WeaponScale =>
                AssassinKnifeSwordSizes.FittedScale(WeaponKind.Swords, CurrentLength, SourceLength);

            /// <summary>The blade axis for a direction: the direction normalised.</summary>
            public static Vector3 Axis(Vector3 direction) => direction.normalized;

            public static class BottomHiltFocus
            {
                /// <summary>
                /// The point at distance along the direction, so a distance of 0 gives the origin.
                /// </summary>
                public static Vector3 PositionFor(WeaponKind kind, float distance, Vector3 direction)
                    => direction * distance;
            }

            /// <summary>
            /// Moves the clone so that the blade bottom, given in the clone's local space, lands on
            /// the clone's current position: the bottom's offset after the clone's rotation and
            /// scale is subtracted from its local position.
            /// </summary>
            public static Vector3 CentreBottomHilt(
                Transform clone, Vector3 localBladeBottom, WeaponKind kind, Vector3 direction)
                => clone.localPosition -
                    clone.localRotation * Vector3.Scale(clone.localScale, localBladeBottom);

            /// <summary>No kind has a variant correction, so it is zero.</summary>
            public static Vector3 VariantCorrection(WeaponKind kind) => Vector3.zero;
        }
    }
}
