/*
 * Lists six defence bases, three single ones then their three pairings, with Armour as 0.
 */
namespace PassiveTree
{
    public enum DefenceBase { Armour, Evasion, RuneShield, ArmourEvasion, ArmourRuneShield, EvasionRuneShield }
}
