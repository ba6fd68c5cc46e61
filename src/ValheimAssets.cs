/*
 * Reaches vanilla assets through the loaded game prefabs. ValheimAssets.Make copies the first
 * material of a named prefab; VanillaData.FireRenderer is the renderer of the vanilla fire effect
 * that OilWeaponVisuals.EffectPath names for Fire.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class ValheimAssets
    {
        /// <summary>
        /// A new copy of the first renderer material under the named prefab, so changing it leaves
        /// the prefab's own material unchanged.
        /// </summary>
        public static Material Make(string prefab)
            => Object.Instantiate(ZNetScene.instance.GetPrefab(prefab)
                .GetComponentInChildren<Renderer>(true).sharedMaterial);
    }

    public static class VanillaData
    {
        /// <summary>
        /// The first renderer under the child path of the Fire effect, read from the prefab on
        /// each access: "vfx_Projectile_flaming_arrow/aoe" gives the aoe child's renderer.
        /// </summary>
        public static Renderer FireRenderer
        {
            get
            {
                string path = OilWeaponVisuals.EffectPath(HitData.DamageType.Fire);
                int slash = path.IndexOf('/');
                return ZNetScene.instance.GetPrefab(path.Substring(0, slash)).transform
                    .Find(path.Substring(slash + 1)).GetComponentInChildren<Renderer>(true);
            }
        }
    }
}
