/*
 * Holds three float constants; only StaminaCost is negative.
 */
namespace PassiveTree
{
    public static class Caps
    {
        public const float DamageTakenFloor = 0.4f;
        public const float StaminaCost = -0.85f;
        public const float Resist = 0.75f;
    }
}
