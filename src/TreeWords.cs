/*
 * Key passes a word through with null turned into ""; Say localizes a word, keeps a word that has
 * no text and returns "" for null.
 */
namespace PassiveTree;

/// The player's own words for the tree's terms.
/// One word per term; an absent word leaves the known name untouched
/// (never a blank label).
public static class TreeWords
{
	public static string Key(string word) => word ?? "";
	public static string Say(string word) => word == null ? "" : Locale.Localize(word) ?? word;
}
