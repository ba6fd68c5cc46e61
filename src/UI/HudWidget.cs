/*
 * A Unity component that exposes a static Instance reference to the HUD widget.
 */
using UnityEngine;

namespace PassiveTree.UI;

public class HudWidget : MonoBehaviour
{
    public static HudWidget Instance;
}
