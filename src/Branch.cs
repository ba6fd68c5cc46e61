/*
 * Lists 15 branches in declaration order, so Core is 0 and Toil is 14, and inserting a member
 * shifts every later number.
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
        Ranged, Magic, War, Steel, Flesh, Wind, Eitr, Toil
    }
}
