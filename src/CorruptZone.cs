/*
 * A corrupted zone in the world, which rifts link to and BlightSpawner finds by its id.
 */
using UnityEngine;

namespace PassiveTree
{
    public sealed class CorruptZone : MonoBehaviour { }
}
