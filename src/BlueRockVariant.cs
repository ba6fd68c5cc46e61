/*
 * A Unity component holding only a serialized array of GameObject choices.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree {
  public sealed class BlueRockVariant : MonoBehaviour {
    public GameObject[] Choices;
  }
}
