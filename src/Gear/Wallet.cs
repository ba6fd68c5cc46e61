/*
 * Gives access to coins in the player's inventory. Coin stacks are found by shared name, and the
 * wallet is enabled only by a set bonus named "Marchant" together with two replaceable delegate
 * checks.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PassiveTree.Gear;

public static class Wallet
{
    /// <summary>
    /// By default these pass every player and never count one as weightless, so only the set bonus
    /// decides.
    /// </summary>
    public static Func<Player, bool> Gate = p => true;
    public static Func<Player, bool> Weightless = p => false;

    public static bool Enabled(Player p) =>
        p != null && Set.Bonus(p.GetInventory()).Name == "Marchant" && Gate(p) && !Weightless(p);

    public static int Total(Player p) => p?.GetInventory().GetAllItems().Where(item => item.m_shared.m_name == State.Coins).Sum(item => item.m_stack) ?? 0;

    /// <summary>
    /// Returns the largest coin stack, or null when there are no coins or no player.
    /// </summary>
    public static ItemDrop.ItemData Biggest(Player p) => p?.GetInventory().GetAllItems().Where(item => item.m_shared.m_name == State.Coins).OrderByDescending(item => item.m_stack).FirstOrDefault();
}
