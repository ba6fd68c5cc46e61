/*
 * The small JSON reader behind TreeValues.Parse and the polling of the values URL. The reader
 * gives objects as ordinal string dictionaries, arrays as lists, numbers as doubles, and strings,
 * booleans and null as themselves; any malformed text goes to Err, which throws. IsInt and IsNum
 * read a parsed number. Requests binds the ValuesUrl setting, fetches it in the background when
 * begun, and hands a parsed result to Adopt and Apply on the next game-thread Tick.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BepInEx.Configuration;

namespace PassiveTree;

public static partial class TreeValues
{
	/// A parsed whole number: 3 passes, 3.5 and anything past int range do not.
	public static bool IsInt(this object value, out int result)
	{
		result = 0;
		if (!(value is double d) || d != Math.Floor(d) || d < int.MinValue || d > int.MaxValue) return false;
		result = (int)d;
		return true;
	}

	/// A parsed number as a float.
	public static bool IsNum(this object value, out float result)
	{
		result = value is double d ? (float)d : 0f;
		return value is double;
	}

	static partial class Json
	{
		static object Value(string s, ref int i)
		{
			Ws(s, ref i);
			if (i >= s.Length) return Err();
			char c = s[i];
			if (c == '{')
			{
				var obj = new Dictionary<string, object>(StringComparer.Ordinal);
				i++;
				Ws(s, ref i);
				if (i < s.Length && s[i] == '}') { i++; return obj; }
				while (true)
				{
					Ws(s, ref i);
					if (i >= s.Length || s[i] != '"') return Err();
					string key = Str(s, ref i);
					Ws(s, ref i);
					if (i >= s.Length || s[i] != ':') return Err();
					i++;
					obj[key] = Value(s, ref i);
					Ws(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					if (i < s.Length && s[i] == '}') { i++; return obj; }
					return Err();
				}
			}
			if (c == '[')
			{
				var list = new List<object>();
				i++;
				Ws(s, ref i);
				if (i < s.Length && s[i] == ']') { i++; return list; }
				while (true)
				{
					list.Add(Value(s, ref i));
					Ws(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					if (i < s.Length && s[i] == ']') { i++; return list; }
					return Err();
				}
			}
			if (c == '"') return Str(s, ref i);
			if (Word(s, ref i, "true")) return true;
			if (Word(s, ref i, "false")) return false;
			if (Word(s, ref i, "null")) return null;
			int start = i;
			while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
			return double.TryParse(s.Substring(start, i - start), NumberStyles.Float,
				CultureInfo.InvariantCulture, out double d) ? d : Err();
		}

		static string Str(string s, ref int i)
		{
			var sb = new StringBuilder();
			i++; // opening quote
			while (i < s.Length && s[i] != '"')
			{
				char c = s[i++];
				if (c != '\\') { sb.Append(c); continue; }
				if (i >= s.Length) break;
				char e = s[i++];
				switch (e)
				{
					case 'n': sb.Append('\n'); break;
					case 't': sb.Append('\t'); break;
					case 'r': sb.Append('\r'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						int u = 0;
						if (i + 4 > s.Length || !int.TryParse(s.Substring(i, 4), NumberStyles.HexNumber,
							CultureInfo.InvariantCulture, out u)) Err();
						sb.Append((char)u);
						i += 4;
						break;
					default: sb.Append(e); break;
				}
			}
			if (i >= s.Length) Err();
			i++; // closing quote
			return sb.ToString();
		}

		static bool Word(string s, ref int i, string word)
		{
			if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0) return false;
			i += word.Length;
			return true;
		}

		static void Ws(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
		}

		static object Err() => throw new FormatException("malformed json");
	}

	/// Polls the server's values file: one fetch per Begin, adopted on the game thread by Tick.
	static class Requests
	{
		static ConfigEntry<string> url;
		static int generation;
		static Result ready;

		public static void Bind(ConfigFile config)
			=> url = config.Bind("Remote", "ValuesUrl", DefaultUrl, "URL of a json values overlay laid over the built-in tree.");

		public static void Begin()
		{
			int gen = ++generation;
			string target = url?.Value;
			if (string.IsNullOrEmpty(target)) return;
			Task.Run(async () =>
			{
				var r = new Result { Generation = gen };
				try
				{
					using var http = new HttpClient();
					r.Text = await http.GetStringAsync(target);
					r.Hash = TreeRemote.HashOf(r.Text);
					if (Parse(r.Text, out r.Values, out r.Broken, out r.Options, out r.Pairs,
						out r.Version, out r.Base, out var error))
						r.Message = null;
					else { r.Message = error; r.Warning = true; }
				}
				catch (Exception e) { r.Message = e.Message; r.Warning = true; }
				ready = r;
			});
		}

		public static void Tick()
		{
			var r = ready;
			if (r == null) return;
			ready = null;
			// A result from an older Begin is dropped.
			if (r.Generation != generation) return;
			if (r.Warning)
			{
				Plugin.Log?.LogWarning("[TreeValues] " + r.Message);
				return;
			}
			Version = r.Version;
			Base = r.Base;
			Pairs = r.Pairs;
			Adopt(r.Values, r.Broken, r.Options);
			Plugin.Log?.LogInfo($"[TreeValues] {Applied} values laid over the tree, {Skipped} skipped");
			Apply();
		}
	}
}
