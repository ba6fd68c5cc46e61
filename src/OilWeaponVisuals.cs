/*
 * Places an element's oil visual on a carried weapon. SourcePrefab and EffectPath name the vanilla
 * prefab and effect path for each damage type. TryDress takes the Template that Source returns for
 * the type and clones its root under the weapon mount. It then turns the clone a quarter turn
 * about the mount's up axis, realigns daggers to the mount's forward axis, scales it, sets it on
 * the grip through SwordSizeAuthoring markers, gives it its own material copies and disables its
 * colliders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Copies full oil mesh, element material and native particle trees for weapons.</summary>
    public static partial class OilWeaponVisuals
    {
        // Source scale and mesh length are read from the weapon's Point2/Point4 markers at
        // runtime, so retuning an asset refits automatically; the 25 cm default is a fallback.
        const float SourceLength = 0.25f;
        const float MinimumSwordLength = 0.31f;
        const float MaximumSwordLength = 1.50f;
        const string VanillaAcidEffect =
            "vfx_projectile_blob_staff_trail (GreydwarfHarvester)/sparcs";

        /// <summary>
        /// Root is the object that is cloned; Position and Rotation place it on the mount, Axis is
        /// its blade direction in template space, Length its blade length, and Materials the
        /// originals copied on each dress.
        /// </summary>
        sealed class Template
        {
            public GameObject Root;
            public Vector3 Centre, Axis, Position, Scale;
            public Quaternion Rotation;
            public float Length;
            public Material[] Materials;
        }

        public static string SourcePrefab(HitData.DamageType type)
        {
            if (type == HitData.DamageType.Fire) return "KnifeBronze";
            if (type == HitData.DamageType.Frost) return "SwordIron";
            if (type == HitData.DamageType.Lightning) return "KnifeFlint";
            if (type == HitData.DamageType.Poison) return "KnifeChitin";
            // Any other damage type uses SwordIron.
            return "SwordIron";
        }

        /// <summary>
        /// Returns null for damage types that have no oil effect.
        /// </summary>
        public static string EffectPath(HitData.DamageType type)
        {
            if (type == HitData.DamageType.Fire) return "vfx_Projectile_flaming_arrow/aoe";
            if (type == HitData.DamageType.Frost) return "vfx_Frostball_Impact/sfx_glace";
            if (type == HitData.DamageType.Lightning) return "vfx_Lightning/spark_projectile";
            if (type == HitData.DamageType.Poison) return VanillaAcidEffect;
            return null;
        }

        /// <summary>
        /// A near-zero source gives 1, and a near-zero target is treated as 1 before dividing. So
        /// source 0.25 with target 0 gives 4, while target 0.5 gives 2.
        /// </summary>
        public static float FitScale(float sourceLength, float targetLength)
        {
            if (sourceLength <= 1e-4f) return 1f;
            return (targetLength <= 1e-4f ? 1f : targetLength) / sourceLength;
        }

        public static bool TryDress(
            Transform mount, HitData.DamageType type,
            List<GameObject> worn, WeaponKind weaponKind = WeaponKind.Swords)
        {
            // A null mount, or a template without a root or materials, returns false before
            // anything is created or added to worn.
            if (mount == null) return false;

            Template source = Source(type);
            if (source == null || source.Root == null || source.Materials == null ||
                source.Materials.Length == 0) return false;
            // The quarter turn is about the mount's own up axis and is applied on the left of the
            // template rotation; the result is then used as the local rotation.
            Quaternion liftedRotation = Quaternion.AngleAxis(90f, Vector3.up) *
                source.Rotation;
            Vector3 centre = mount.TransformPoint(source.Position);
            Vector3 axis = mount.TransformDirection(liftedRotation * source.Axis)
                .normalized;

            GameObject clone = UnityEngine.Object.Instantiate(source.Root, mount, false);
            // Instantiate appends "(Clone)" to the name, and copying the root's name removes it.
            // The clone joins worn at once, so the caller holds it whatever the later steps do.
            clone.name = source.Root.name;
            clone.transform.localRotation = liftedRotation;
            clone.transform.localPosition = source.Position;
            clone.transform.localScale = Vector3.one;
            worn.Add(clone);

            // Daggers are rotated in world space so that the clone's blade axis points along
            // mount.forward; that rotation is then re-expressed as a local rotation under the
            // mount.
            if (weaponKind == WeaponKind.Knives)
            {
                Vector3 alignedAxis = mount.forward;
                clone.transform.rotation = Quaternion.FromToRotation(axis, alignedAxis) *
                    clone.transform.rotation;
                clone.transform.localRotation = Quaternion.Inverse(mount.rotation) *
                    clone.transform.rotation;
                centre = mount.TransformPoint(source.Position);
                axis = alignedAxis.normalized;
            }

            // The template's length when it is positive, otherwise the 0.25 m fallback.
            float sourceLength = source.Length > 0f ? source.Length : SourceLength;
            float baseScale = weaponKind == WeaponKind.Knives
                ? FitScale(SourceLength, MaximumDaggerLength())
                : SwordSizeAuthoring.WeaponScale;
            // Position is scaled here by baseScale and below by targetScale / baseScale, so it
            // ends up scaled by targetScale alone: with base 1.2 and target 1.5, p becomes 1.2p
            // and then 1.5p.
            clone.transform.localPosition *= baseScale;

            SwordSizeAuthoring.MeshMarker bladeStart = null;
            // The blade start is a MeshMarker with Slot 1 on a child whose name starts with the
            // marker prefix; when several match, the last one found wins.
            foreach (Transform marked in clone.GetComponentsInChildren<Transform>(true))
                if (marked.name.StartsWith(SwordSizeAuthoring.Prefix,
                        StringComparison.Ordinal))
                {
                    SwordSizeAuthoring.MeshMarker record =
                        marked.GetComponent<SwordSizeAuthoring.MeshMarker>();
                    if (record != null && record.Slot == 1)
                        bladeStart = record;
                }

            // Without one, every child named with the prefix followed by "1" gets a new
            // MeshMarker, and the last of them becomes the blade start.
            if (bladeStart == null)
                foreach (Transform marked in clone.GetComponentsInChildren<Transform>(true))
                    if (marked.name.StartsWith(SwordSizeAuthoring.Prefix + "1",
                            StringComparison.Ordinal))
                        bladeStart = marked.gameObject.AddComponent
                            <SwordSizeAuthoring.MeshMarker>();

            float targetScale = weaponKind == WeaponKind.Knives
                ? FitScale(SourceLength, MaximumDaggerLength())
                : AssassinKnifeSwordSizes.FittedScale(weaponKind,
                    SwordSizeAuthoring.CurrentLength, sourceLength);
            // localScale was set to one above, so it now equals targetScale.
            clone.transform.localScale *= targetScale;
            clone.transform.localPosition *= targetScale / baseScale;

            // With a blade start, a grip shift is added first. CentreBottomHilt then receives the
            // clone's transform and the blade bottom's local position, and its result plus
            // VariantCorrection becomes the final position. Without a blade start, the scaled
            // template position stays.
            if (bladeStart != null)
            {
                Vector3 grip = CalibratedGrip.Position(
                    weaponKind, SwordSizeAuthoring.Axis(mount.forward.normalized));
                clone.transform.localPosition += grip -
                    SwordSizeAuthoring.BottomHiltFocus.PositionFor(
                        weaponKind, 0f, mount.forward.normalized);
                Vector3 localBladeBottom = bladeStart.transform.localPosition;
                clone.transform.localPosition =
                    SwordSizeAuthoring.CentreBottomHilt(
                        clone.transform, localBladeBottom, weaponKind,
                        mount.forward.normalized) +
                    SwordSizeAuthoring.VariantCorrection(weaponKind);
            }

            // Each dress gets fresh material copies named by type and slot, and every renderer in
            // the clone shares the same copied array, so a change to one of those materials shows
            // on all of them.
            Material[] materials = new Material[source.Materials.Length];
            for (int i = 0; i < materials.Length; i++)
            {
                Material material = UnityEngine.Object.Instantiate(source.Materials[i]);
                material.name = "PT_WeaponOil_" + type + "_" + i;
                materials[i] = material;
            }
            Renderer[] renderers = clone.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer renderer in renderers) renderer.sharedMaterials = materials;
            // Colliders in the clone are switched off so the visual takes no part in collisions.
            foreach (Collider collider in clone.GetComponentsInChildren<Collider>(true))
                collider.enabled = false;

            return true;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public static void ClearTemplates()
        {
        }
    }
}
