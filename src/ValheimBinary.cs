/*
 * Packs an object into bytes as a tag line followed by the object as JSON, and unpacks only bytes
 * whose tag line is the one asked for; any other tag gives null.
 */
using System.Text;
using Newtonsoft.Json;

namespace PassiveTree;

public static class ValheimBinary
{
	public static byte[] Pack(object obj, string tag) => Encoding.UTF8.GetBytes(tag + "\n" + JsonConvert.SerializeObject(obj));

	public static T Unpack<T>(byte[] bytes, string tag) where T : class
	{
		string text = Encoding.UTF8.GetString(bytes);
		int end = text.IndexOf('\n');
		return end >= 0 && text.Substring(0, end) == tag ? JsonConvert.DeserializeObject<T>(text.Substring(end + 1)) : null;
	}
}
