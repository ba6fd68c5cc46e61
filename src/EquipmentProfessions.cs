/*
 * Bit flags, so professions combine: Smith | Runecarver is 5 and None is 0.
 */
using System;

namespace PassiveTree
{
    [Flags] public enum EquipmentProfessions
    {
        None = 0, Smith = 1<<0, Tanner = 1<<1, Runecarver = 1<<2, Builder = 1<<3
    }
}
