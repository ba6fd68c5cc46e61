/*
 * HealthReport offers three calls: Bind takes a BepInEx ConfigFile, Begin takes nothing, and Send
 * takes a leaving flag.
 */
using BepInEx.Bootstrap;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
    public static class HealthReport
    {
        public const string DefaultUrl = "https://telemetry.example/api/health";

        public static void Bind(BepInEx.Configuration.ConfigFile config)
        {
            throw null;
        }

        public static void Begin()
        {
            throw null;
        }

        public static void Send(bool leaving)
        {
            throw null;
        }
    }
}
