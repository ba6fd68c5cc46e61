/*
 * A Unity component that links to a CorruptZone and declares a private record for one chunk with a
 * midpoint, object, light and phase.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PassiveTree
{
    public class CorruptRift : MonoBehaviour
    {
        public CorruptZone Zone;
        private sealed class Chunk {
            public int From;
            public Vector3 Mid;
            public GameObject Go;
            public Light Light;
            public float Phase;
        }
    }
}
