/*
 * Lists 22 branches in declaration order, so Core is 0, Toil is 14 and NullHub is 21, and
 * inserting a member shifts every later number.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using Newtonsoft.Json;
using UnityEngine;

namespace PassiveTree
{
    public enum Branch
    {
        Core, Melee, Defense, Survival, Building, Gathering, Exploration,
        Ranged, Magic, War, Steel, Flesh, Wind, Eitr, Toil,
        Neutral, Hunter, Woodcutter, Miner, Fisher, Tamer, NullHub
    }
}
