/*
 * BalanceTitle is a tuned stat's title: the stat's name in the player's words.
 */
namespace PassiveTree;

public static class TreeText
{
	public static string BalanceTitle(Stat s) => TreeWords.Say(s.ToString());
}
