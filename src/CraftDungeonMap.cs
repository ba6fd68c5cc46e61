/*
 * Declares a private record that keeps room marks by integer key, plus the room mark record with
 * position, yaw, size, heights, a stairs flag and door points.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
  public static class CraftDungeonMap
  {
    sealed class Memory
    {
      /// <summary>
      /// Created with each Memory and readonly, so it is never null, though its entries still
      /// change.
      /// </summary>
      public readonly Dictionary<int, RoomMark> Rooms = new Dictionary<int, RoomMark>();

      public float LeftAt;
      public bool Dirty;
      public Vector3? Exit;
      public float DrawnAt;
    }
    sealed class RoomMark
    {
      public Vector3 Pos;
      public float Yaw;
      public Vector2 Size;
      public float Bottom, Height;
      public bool Stairs;
      /// <summary>
      /// Not initialized here, so Doors is null until assigned.
      /// </summary>
      public List<Vector3> Doors;
    }
  }
}
