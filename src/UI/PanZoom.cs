/*
 * Turns dragging into panning and the wheel into zooming for the tree viewport. Other panels get
 * first claim on the wheel. Each ScrollAt that returns true consumes the event, so their order
 * decides which one wins where panels overlap.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static CraftTree;

namespace PassiveTree.UI
{
    /// <summary>Wheel and drag on the viewport.</summary>
    public class PanZoom : MonoBehaviour, IDragHandler, IScrollHandler, IPointerClickHandler
    {
        public TreeWindow window;

        public void OnDrag(PointerEventData e)
        {
            window.Pan(e.delta);
        }

        public void OnScroll(PointerEventData e)
        {
            if (!TreeWindow.WheelShouldScroll(e)) return;
            if (CombatMap.ScrollAt(e.position, e.scrollDelta.y)) return;
            if (XpBar.ScrollAt(e.position, e.scrollDelta.y)) return;
            // The quest panel is asked only outside craft mode.
            if (!window.CraftMode) if (window.Quest.ScrollAt(e.position, e.scrollDelta.y)) return;
            if (Hub.ScrollAt(e.position, e.scrollDelta.y)) return;
            if (PlayerStatus.ScrollAt(e.position, e.scrollDelta.y)) return;
            if (Axe.ScrollAt(e.position, e.scrollDelta.y)) return;
            if (Powers.ScrollAt(e.position, e.scrollDelta.y)) return;
            // WheelZoom gets the last chance to take the wheel before the plain Zoom fallback.
            if (TreeWindow.Instance != null && TreeWindow.Instance.WheelZoom(e.scrollDelta.y)) return;
            window.Zoom(e.scrollDelta.y);
        }

        /// <summary>A click that reached the window itself, which no node covered: nothing there
        /// to show.</summary>
        public void OnPointerClick(PointerEventData e)
        {
            window.HideTooltipIfFree();
        }
    }
}
