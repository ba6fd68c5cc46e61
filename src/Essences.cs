/*
 * Declares a private record for one bottle with text, numbers, a cost list and two prefab objects,
 * and a Unity component storing a string named Bottle.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class Essences
    {
        private sealed class Bottle
        {
            public string Id;
            public string Name;
            public string About;
            public string Source;
            public float Health;
            public float Damage;
            public float Seconds;
            public StarterStaves.Element Kind;
            public int Station;
            public int Amount;
            /// <summary>
            /// Each cost entry is a tuple of a string and an int.
            /// </summary>
            public (string, int)[] Cost;
            public GameObject Made;
            public GameObject Ally;
            public string BuiltFrom;
        }

        private class Uncorked : MonoBehaviour
        {
            public string Bottle;
        }
    }
}
