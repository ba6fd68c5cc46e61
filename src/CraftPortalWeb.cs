/*
 * Declares a private record pairing a ZDOID with a tag, position, rotation and minimap pin.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class CraftPortalWeb
    {
        private class Gate
        {
            public ZDOID Id;
            public string Tag;
            public Vector3 Pos;
            public Quaternion Rot;
            public Minimap.PinData Pin;
        }
    }
}
