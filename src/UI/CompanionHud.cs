/*
 * Holds one icon key string; because it is const, its value is copied into every caller when
 * compiled.
 */
namespace PassiveTree.UI {
    public static class CompanionHud {
        public const string Icon = "v2:companions";
    }
}
