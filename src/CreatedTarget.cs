/*
 * Gives networked objects the created-target role. CreatedTarget reads its owner, power and radius
 * from the object's ZDO, returning zero when the view is missing or invalid. CreatedTargets holds
 * the per-kind limits, lifetimes and radii, and the rules for fading or silencing a target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    public sealed partial class CreatedTarget : MonoBehaviour
    {
        public CreatedKind Kind;
        public ZNetView View;
        public Destructible Body;

        /// <summary>
        /// The owner id comes from Credit.Id on the ZDO, and Creator resolves that id with
        /// Player.GetPlayer.
        /// </summary>
        public long Owner { get { return View != null && View.IsValid() ? Credit.Id(View.GetZDO()) : 0L; } }
        public float Power { get { return View == null || !View.IsValid() ? 0 : View.GetZDO().GetFloat("pt.power"); } }
        public float Radius { get { return View == null || !View.IsValid() ? 0 : View.GetZDO().GetFloat("pt.radius"); } }
        /// <summary>
        /// A null BirthStamp counts as 0, and the result is capped at double.MaxValue divided by ten
        /// times int.MaxValue.
        /// </summary>
        public double Born { get { return Math.Min(BirthStamp ?? 0, double.MaxValue / (int.MaxValue * 10UL)); } }

        public float Anchored(Subject ail)
        {
            // Totals the ailment on the shared "@crystal" stat.
            return Ailment.Total(new Stat { Name = "@crystal" }, ail);
        }

        public void Anchor(Subject ail, float amount)
        {
            // The ailment is raised only when none is anchored yet, so a second call with a larger
            // amount has no effect.
            if (Anchored(ail) == 0) new Stat { Name = "@crystal", New = Sub.LowPhysical ? "z" : "" }.Read().Buff[ail].Raise("", amount, Sub.Zero, null);
        }

        public Player Creator
        {
            get { return Player.GetPlayer(Owner); }
        }
    }

    /// <summary>All shared creation, targeting and lifecycle rules for created targets.</summary>
    public static class CreatedTargets
    {
        public static int Made;

        public static IEnumerable<CreatedTarget> All
        {
            get { yield break; }
        }

        public static int Limit(CreatedKind k, Player creator)
        {
            // Spores allow 2 and every other kind allows 4, whoever the creator is.
            return k == CreatedKind.Spore ? 2 : 4;
        }

        public static float Life(CreatedKind k, Player creator)
        {
            // Crystal targets get 30 and every other kind gets 8.
            return k == CreatedKind.IceCrystal ? 30 : 8;
        }

        public static float RadiusOf(CreatedKind k, Player creator)
        {
            // Burrow targets use 1.8 and every other kind uses 2.2.
            return k == CreatedKind.Burrow ? 1.8f : 2.2f;
        }

        public static float BasePower(Vector3 at)
        {
            return 30;
        }

        public static Vector3 AtHit(Character target)
        {
            // Aims 0.8 units above the character's position; a null target gives the world origin.
            return target == null ? Vector3.zero : target.transform.position + Vector3.up * 0.8f;
        }

        public static CreatedTarget Create(CreatedKind k, Vector3 at, float power, Player creator = null)
        {
            return null;
        }

        public static CreatedTarget NearestFor(Vector3 at, float range, HashSet<GameObject> skip)
        {
            return null;
        }

        public static bool ConsumeNear(Vector3 at, float radius)
        {
            return false;
        }

        public static void HitArea(Player from, Vector3 at, float radius, HitTag tags)
        {
        }

        public static void Fade(CreatedTarget c, bool consumed = false)
        {
            // The component is disabled before Destroy so it gets no further updates while
            // destruction waits for the end of the frame.
            if (c != null) { c.enabled = false; UnityEngine.Object.Destroy(c.gameObject); }
        }

        public static void Silence(CreatedTarget c)
        {
            // Only disables the component; the object stays in the world.
            if (c != null) c.enabled = false;
        }
    }
}
