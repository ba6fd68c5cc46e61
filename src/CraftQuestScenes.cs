/*
 * Connects world events to crafting work. CraftQuestWorldAdapters reads the bed spawn point and
 * ticks every registered integration target. When a player places a piece they created, it records
 * packing and blueprint data and queues a "place" work item on the piece through CraftWorkOutbox.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Immediate facts that are clearer in the world than behind menus.</summary>
    public static class CraftQuestScenes
    {
        public static void Tick(double dt) { }
        public static void Hurt() { }
        public static void NewRoof(Piece piece) { }
        public static void RemoteFire(long owner, CookingStation station, string dish) { }
    }

    /// <summary>World adapters that deliver completed progress through ownership plus CraftWorkOutbox.</summary>
    public static class CraftQuestWorldAdapters
    {
        /// <summary>
        /// Vector3.zero stands for no bed when there is no game or profile, and Facts skips that
        /// case.
        /// </summary>
        public static Vector3 BedPosition { get { return Game.instance == null || Game.instance.m_playerProfile == null ? Vector3.zero : Game.instance.m_playerProfile.GetCustomSpawnPoint(); } }

        public static void Facts(CraftWork e, Player p)
        {
            if (e != null && p != null)
            {
                Vector3 bed = BedPosition;
                // bed is a local struct copy, so whatever Near does through the ref arguments
                // leaves the profile's spawn point unchanged.
                if (bed != Vector3.zero) CraftQuestRules.Near(p.transform.position, ref bed.x, ref bed.y, ref bed.z);
            }
        }

        public static void Motion() { }

        public static void Tick(double dt)
        {
            if (Game.instance == null) return;
            // Targets are ticked in array order, and only while a game instance exists.
            for (int i = 0; i < CraftWorkIntegrations.Targets.Length; ++i) CraftWorkIntegrations.Targets[i].Tick(dt);
        }

        public static void Discovered(Component obj, string action, string subject)
        {
        }

        public static string Ore(DropTable table)
        {
            return "";
        }

        public static bool IsQuestDungeon(string prefab)
        {
            return false;
        }

        public static void Placed(Piece piece, long uid)
        {
            // Runs only on the client whose local player created the piece.
            if (piece == null || Player.m_localPlayer == null || !piece.IsCreator()) return;
            if (Packing.CanPack(piece)) Packing.Stamp(piece, Player.m_localPlayer.GetPlayerID());
            if (Blueprinting.CanRecord(piece)) Blueprinting.RecordPlacement(piece, Player.m_localPlayer.GetPlayerID());
            ZNetView view = piece.GetComponent<ZNetView>();
            // Work can only be attached to a piece with a valid network view.
            if (view == null || !view.IsValid()) return;
            // The subject is the prefab name lower-cased and run through Normalize. Context can
            // return null here, and CraftWorkOutbox.Give ignores null work.
            CraftWork e = CraftWorkCredit.Context(Player.m_localPlayer, "", "place", CraftWorkRuntime.Normalize(Utils.GetPrefabName(piece.gameObject).ToLowerInvariant()), 1);
            CraftWorkOutbox.Give(piece, Player.m_localPlayer.GetPlayerID(), e);
        }
    }
}
