/*
 * Localize turns a translation key into the player's text; args fill the key's {0}, {1}...
 * slots. No translation table is loaded, so the key itself is the text.
 */
namespace PassiveTree;

public static class Locale
{
	public static string Localize(this string key, params object[] args) =>
		key == null ? "" : args == null || args.Length == 0 ? key : string.Format(key, args);
}
