/*
 * Numeric helpers. HealthRegenClockMath works from a native interval, a factor, an elapsed time
 * and a health packet, and ItemQuantity derives an extra count from an amount, a bonus and a roll.
 */
using UnityEngine;

namespace PassiveTree
{
    internal static class HealthRegenClockMath
    {
        public static float SafeFactor(float value)
        {
            throw null;
        }
        public static float Interval(float native, float factor)
        {
            throw null;
        }
        public static float FoodPacket(float health, float factor)
        {
            throw null;
        }

        public static float Remainder(float elapsed, float native, float factor)
        {
            throw null;
        }
    }

    public static class ItemQuantity
    {
        public static int Extra(int amount, float bonus, float roll)
        {
            throw null;
        }
    }
}
