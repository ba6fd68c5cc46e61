/*
 * Marks a child visual made from a bundle source mesh, with the small offsets it sits at.
 */
using UnityEngine;

namespace PassiveTree
{
    /// <summary>
    /// OilAppearance.Apply adds one to every bottle child it builds; XOffset and YOffset are its
    /// offsets in metres.
    /// </summary>
    public sealed class OilSourceMesh : MonoBehaviour
    {
        public float XOffset, YOffset;
    }
}
