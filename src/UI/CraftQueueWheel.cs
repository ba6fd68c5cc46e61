using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PassiveTree.UI
{
    public static partial class CraftQueue
    {
        private sealed partial class Wheel
        {
            /// Hands the wheel to the list that holds the queue.
            public void OnScroll(PointerEventData e)
            {
                var list = GetComponentInParent<ScrollRect>();
                if (list != null) list.OnScroll(e);
            }
        }
    }
}
