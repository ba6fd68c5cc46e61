/*
 * Declares the static class CraftReturnPath, which has no members.
 */
using HarmonyLib;

namespace PassiveTree
{
    public static class CraftReturnPath
    {
    }
}
