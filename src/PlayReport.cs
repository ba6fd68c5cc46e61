/*
 * Counting is always false, Compose returns null for any duration, and Opened and Delivered do
 * nothing.
 */
using UnityEngine;

namespace PassiveTree
{
    /// <summary>
    /// Time for screenshots. Opens the panel and tree with every flag that hides something for the
    /// sake of playing rather than looking, and puts them back afterwards. Tab's panel modes stay
    /// where the player left them.
    /// </summary>
    public static class PlayReport
    {
        public static bool Counting => false;
        public static void Opened(string where) { }
        public static string Compose(double forSeconds) { return null; }
        public static void Delivered() { }
    }
}
