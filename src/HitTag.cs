/*
 * Bit flags, one bit each from Slam at 1 up to Blast at 1024, so tags combine: Slam | Area is 17.
 */
using System;
using BepInEx;
using HarmonyLib;
using UnityEngine;
using Jotunn.Entities;
using Jotunn.Managers;

namespace PassiveTree
{
    [Flags] public enum HitTag
    {
        None = 0, Slam = 1<<0, Aftershock = 1<<1, Strike = 1<<2, StrikeCopy = 1<<3, Area = 1<<4,
        Spore = 1<<5, Created = 1<<6, Transferred = 1<<7, Repeated = 1<<8, Phantom = 1<<9, Blast = 1<<10
    }
}
