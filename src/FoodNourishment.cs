/*
 * FoodNourishment gives a float multiplier for one Subject from a StatSet.
 */
using Jotunn.Managers;
using UnityEngine;

namespace PassiveTree
{
    public static class FoodNourishment
    {
        public static float Multiplier(StatSet stats, Subject resource)
        {
            throw null;
        }
    }
}
