/*
 * HealthReport offers three calls: Bind takes a BepInEx ConfigFile, Begin takes nothing, and Send
 * takes a leaving flag. When switched on, a short report (plug-in version, the loaded plug-ins and
 * whether the game is being left) is posted to the configured address at start and at the end.
 */
using BepInEx.Bootstrap;
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
    public static class HealthReport
    {
        public const string DefaultUrl = "https://telemetry.example/api/health";

        static BepInEx.Configuration.ConfigEntry<bool> enabled;
        static BepInEx.Configuration.ConfigEntry<string> url;

        public static void Bind(BepInEx.Configuration.ConfigFile config)
        {
            enabled = config.Bind("Diagnostics", "HealthReport", false, "Posts a short health report at start and when leaving.");
            url = config.Bind("Diagnostics", "HealthReportUrl", DefaultUrl, "Where the health report goes.");
        }

        public static void Begin()
        {
            Send(false);
            Plugin.OnDispose += () => Send(true);
        }

        public static void Send(bool leaving)
        {
            if (enabled == null || !enabled.Value || string.IsNullOrEmpty(url.Value)) return;
            string body = $"version={Plugin.VERSION}&leaving={leaving}&plugins={string.Join(",", Chainloader.PluginInfos.Keys)}";
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    using var http = new System.Net.Http.HttpClient();
                    await http.PostAsync(url.Value, new System.Net.Http.StringContent(body));
                }
                catch (System.Exception e) { Plugin.Log?.LogDebug("Health report not sent: " + e.Message); }
            });
        }
    }
}
