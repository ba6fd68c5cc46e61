/*
 * Reads and writes the header a shared build code carries in front of it on the same line:
 * "PT|author|name|note|" and then the code. Empty fields are unset, and the author is left out
 * unless it is shared. Strip gives the trimmed code without any header.
 */
using System;

namespace PassiveTree;

public static class CharacterShare
{
	private const string Lead = "PT|";

	public static string WithHeader(string code, string author, bool shareAuthor, string name, string note)
		=> Lead + (shareAuthor ? author : null) + "|" + name + "|" + note + "|" + Strip(code);

	public static string Strip(string code)
	{
		string text = code?.Trim();
		string[] f = Fields(text);
		return f == null ? text : f[4].Trim();
	}

	/// <summary>
	/// Null when the code has no header or names no author.
	/// </summary>
	public static string Author(string code)
	{
		string[] f = Fields(code?.Trim());
		return f == null || f[1].Length == 0 ? null : f[1];
	}

	/// <summary>
	/// Keeps the header's name and note.
	/// </summary>
	public static string WithAuthor(string code, string author)
	{
		string[] f = Fields(code?.Trim());
		return WithHeader(code, author, true, f?[2], f?[3]);
	}

	/// <summary>
	/// True when the code's author, or the given author when the code names none, is the name of
	/// the player with this id.
	/// </summary>
	public static bool IsMine(string code, string author, long playerId)
	{
		string who = Author(code) ?? author;
		return who != null && who == Player.GetPlayer(playerId)?.GetPlayerName();
	}

	private static string[] Fields(string text)
	{
		string[] f = text != null && text.StartsWith(Lead, StringComparison.Ordinal) ? text.Split('|', 5) : null;
		return f?.Length == 5 ? f : null;
	}
}
