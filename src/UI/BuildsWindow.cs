/*
 * A Unity component that exposes a static Instance reference to the builds window.
 */
using UnityEngine;

namespace PassiveTree.UI;

public class BuildsWindow : MonoBehaviour
{
    public static BuildsWindow Instance;
}
