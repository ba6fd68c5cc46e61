/*
 * Lists five rarities, Common 0 through Legendary 4.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;
using Jotunn.Entities;
using Jotunn.Managers;

namespace PassiveTree
{
    public enum ItemRarity { Common, Magic, Rare, Unique, Legendary }
}
