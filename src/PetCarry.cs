/*
 * Carrying always reports false, so any check on it takes the not-carrying path.
 */
using UnityEngine;

namespace PassiveTree
{
    // Portal-carry pet. While a pet-carried gate is mid-throw the world's TameableAnimal AI is
    // frozen (gate press: normal fight resumes once the gate is placed), so the APBW crash-
    // stability handling is dormant in every other situation. The rune circle (gates) and the
    // kills that earn a gate need a player, never a pet.
    public static class PetCarry
    {
        public static bool Carrying => false;
    }
}
