/*
 * A Unity component storing a home position and two floats, Leash and Hit.
 */
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public sealed class MonolithGuard : MonoBehaviour
    {
        public Vector3 Home;
        public float Leash;
        public float Hit;
    }
}
