/*
 * The build library's watcher side: a change to library.yml on disk reloads the list on the main
 * thread and raises Changed, unless the file still holds what Save would write for the list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PassiveTree;

public static partial class BuildLibrary
{
	private static void ApplyOnMain() => Plugin.OnMain(delegate
	{
		byte[] now;
		try
		{
			now = File.Exists(Path) ? File.ReadAllBytes(Path) : null;
		}
		catch (IOException)
		{
			return;
		}
		if (now != null && now.SequenceEqual(ValheimBinary.Pack(new Store { Format = 1, Builds = store, ShareAuthor = shareAuthor }, "PT_Library")))
		{
			return;
		}
		List<Entry> fresh = Load(Path, out shareAuthor);
		store.Clear();
		store.AddRange(fresh);
		Changed?.Invoke();
	});
}
