/*
 * The Craftron companion content as seen from here: whether a Craftron session runs, and a
 * creature's Craftron-prefixed name. Without Craftron there is no session and no prefixed name.
 */
namespace PassiveTree
{
    public static class Craftron
    {
        public static bool Session { get { return false; } }
        /// <summary>Null when the creature has no Craftron name, so callers fall back to its own.</summary>
        public static string PrefixedName(Character c) { return null; }
    }
}
