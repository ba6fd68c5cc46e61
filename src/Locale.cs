/*
 * Localize turns a translation key into the player's text; args fill the key's {0}, {1}...
 * slots. No translation table is loaded, so no key has text and Localize returns null; callers
 * give their own English text.
 */
namespace PassiveTree;

public static class Locale
{
	public static string Localize(this string key, params object[] args) => null;
}
