/*
 * Unity component giving an item 0 to 3 food and arrow slots; Range only limits the Inspector
 * slider, so code can still set any int.
 */
using UnityEngine;

namespace PassiveTree.Gear {
    public sealed class EquipmentTraits : MonoBehaviour {
        [Range(0, 3)]
        public int FoodSlots = 0;

        [Range(0, 3)]
        public int ArrowSlots = 0;
    }
}
