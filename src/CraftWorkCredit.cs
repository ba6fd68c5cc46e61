/*
 * Builds crafting work and delivers it to players. Context creates a CraftWork with the
 * profession, action, subject, a non-negative count and the current boss stage, then ActorFacts
 * adds facts about the player. Give later passes accepted work to CraftProgressMessage.Apply under
 * the player's normalized name and id, either directly or after looking the player up by id.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Records a source alongside the world object without affecting item or object equality.</summary>
    public static class CraftWorkCredit
    {
        public const string ActorMark = "actor";

        public static void Register()
        {
            CraftWorkIntegrations.RegisterAll();
        }

        /// <summary>Grants work that has already been accepted by its original context.</summary>
        public static void Give(Player player, CraftWork work)
        {
            if (player != null && work != null)
                CraftProgressMessage.Apply(CraftWorkRuntime.Normalize(player.GetPlayerName()), player.GetPlayerID(), work);
        }

        /// <summary>
        /// Work for a player id with no loaded player here is dropped.
        /// </summary>
        public static void Give(long owner, CraftWork work)
        {
            Player player = Player.GetPlayer(owner);
            if (player != null) Give(player, work);
        }

        public static string Id(Component c)
        {
            return null;
        }

        public static bool NearWater(Vector3 at)
        {
            return false;
        }

        public static void ActorFacts(CraftWork e, Player p, Vector3? at = null)
        {
            if (e != null && p != null)
            {
                // The "named" fact is added only when it is absent and the trimmed player name is
                // in Recognized.Actors; a null name counts as empty.
                if (e.Fact("named") == null && Recognized.Actors.Contains((p.GetPlayerName() ?? "").Trim())) e.Fact("named", "True");
                // The "on_water" fact depends on NearWater at the given point.
                if (at != null && NearWater(at.Value)) e.Fact("on_water", "True");
            }
        }

        public static Vector3? At(CraftWork e)
        {
            // All three coordinate facts must exist and parse through CraftWorkCodec.Vector;
            // otherwise there is no position.
            if (e == null || e.Fact("x") == null || e.Fact("y") == null || e.Fact("z") == null) return null;
            Vector3 at;
            return CraftWorkCodec.Vector(e.Fact("x"), e.Fact("y"), e.Fact("z"), out at) ? (Vector3?)at : null;
        }

        public static CraftWork Context(Player p, string profession, string action, string subject, int count = 1, Component obj = null)
        {
            // Returns null without a game profile; both Give methods and CraftWorkOutbox.Give
            // ignore null work.
            if (p == null || Game.instance == null || Game.instance.m_playerProfile == null) return null;
            CraftWork e = new CraftWork { Profession = profession, Action = action, Subject = subject, Amount = Mathf.Max(0, count), BossStage = CraftWorkRuntime.BossStage };
            // Facts are taken at the object's position when an object is given, and at the
            // player's position otherwise.
            ActorFacts(e, p, obj != null ? obj.transform.position : p.transform.position);
            return e;
        }
    }
}
