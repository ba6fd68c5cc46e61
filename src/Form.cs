/*
 * Lists four forms in order: Native 0, Flat 1, Inc 2 and More 3.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
    public enum Form { Native, Flat, Inc, More }
}
