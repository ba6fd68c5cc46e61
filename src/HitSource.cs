/*
 * Lists three hit sources; Secondary is 0 and the default.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;
using Jotunn.Entities;
using Jotunn.Managers;

namespace PassiveTree
{
    public enum HitSource { Secondary, Attack, Spell }
}
