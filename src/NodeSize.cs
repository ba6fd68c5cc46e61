/*
 * Lists ten node sizes, Root 0 through Starter 9.
 */
using BepInEx;
using HarmonyLib;
using Newtonsoft.Json;
using UnityEngine;

namespace PassiveTree
{
  public enum NodeSize { Root, Small, Notable, Keystone, Mastery, Travel, Cross, Socket, Portal, Starter }
}
