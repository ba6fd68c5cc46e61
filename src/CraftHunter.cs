/*
 * Declares a private record of one kill: a position, two float times, a trophy object and two
 * flags.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class CraftHunter
    {
        private class Kill
        {
            public Vector3 At;
            public float Until;
            public float Born;
            public GameObject Trophy;
            public bool TrophySeen;
            public bool Dressing;
        }
    }
}
