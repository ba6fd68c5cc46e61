/*
 * Attaches a CraftWorkOutbox component to the networked object that produced work and hands it the
 * owner's work to send. CraftWorkCompensation.Holder resolves the holder from the source's
 * ZNetView using viewCheck, storeCheck and a factory that adds the component to the view's game
 * object.
 */
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Moves ownership with the object and sends captured work only after handoff is definite.</summary>
    public sealed partial class CraftWorkOutbox : MonoBehaviour
    {
        public static void Give(Component source, long owner, CraftWork e)
        {
            // Null sources or work are ignored, as is a holder that cannot be obtained.
            if (source == null || e == null) return;
            CraftWorkOutbox delivery = CraftWorkCompensation.Holder<CraftWorkOutbox, ZNetView>(
                delegate(ZNetView v) { return v; }, viewCheck, storeCheck, source,
                delegate(ZNetView v) { return v.gameObject.AddComponent<CraftWorkOutbox>(); });
            if (delivery != null) delivery.Send(owner, e);
        }

        public static void Move(Component source, Component target) { }

        public static void Pump(Component source) { }

        public static void Ack(long sourceUser, uint sourceId, string token, long sender) { }

        [HarmonyPatch]
        private static class Restore
        {
            [HarmonyTargetMethods]
            private static IEnumerable<MethodBase> Targets()
            {
                yield break;
            }
        }
    }
}
