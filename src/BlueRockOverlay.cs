/*
 * A Unity component holding two mesh renderers and four material arrays as public fields, which
 * Unity serializes for setting on a prefab.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
    public sealed class BlueRockOverlay : MonoBehaviour
    {
        public MeshRenderer Source;

        public MeshRenderer Glow;

        public Material[] Pattern0;
        public Material[] Pattern1;
        public Material[] Pattern2;
        public Material[] Pattern3;
    }
}
