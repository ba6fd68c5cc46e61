using UnityEngine;
using UnityEngine.EventSystems;

namespace PassiveTree.UI
{
    public static partial class CraftQueue
    {
        private sealed partial class Wheel : MonoBehaviour, IScrollHandler, IEventSystemHandler
        {
        }
    }
}
