/*
 * Tests loading the passive tree from a remote URL. Serve runs a loopback HTTP server in a
 * background task that answers from a map of paths to bodies and counts the requests for each
 * path. FramesUntil steps the game loop until a condition holds, and Reset clears both Remote URLs
 * after each test. The tests check adopting a served tree without its bad node, a values overlay,
 * falling back to the saved copy when the server is down, and keeping the last good tree when the
 * URL serves garbage.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BepInEx.Configuration;
using PassiveTree;
using Xunit;

[Collection("plug-in")]
public class TreeRemoteTests
{
	const string TreeJson = "{\"revision\":\"r1\",\"nodes\":["
		+ "{\"id\":\"might\",\"links\":[\"root\"],\"mods\":[{\"stat\":\"MoveSpeed\",\"value\":5}]},"
		+ "{\"id\":\"swift\",\"links\":[\"might\"]},{\"id\":\"bad node!\"}]}";
	/// <summary>
	/// The nodes of the built-in tree, which every expected key set includes.
	/// </summary>
	static readonly string[] BuiltIn = { Tree.RootId, Gate.Entry, Gate.Exit };

	static ConfigEntry<string> Setting(string key)
	{
		Loaded.Plugin.Config.TryGetEntry<string>("Remote", key, out var entry);
		return entry;
	}

	static int FreePort()
	{
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		return port;
	}

	/// Serves the given files on 127.0.0.1 and counts the requests for each path.
	static HttpListener Serve(Dictionary<string, string> files, ConcurrentDictionary<string, int> hits, out string root)
	{
		root = $"http://127.0.0.1:{FreePort()}/";
		var listener = new HttpListener();
		listener.Prefixes.Add(root);
		listener.Start();
		// The loop runs while the listener is open. Any exception, such as one thrown when
		// disposal interrupts the wait, ends it quietly.
		Task.Run(async () =>
		{
			try
			{
				while (listener.IsListening)
				{
					var c = await listener.GetContextAsync();
					hits.AddOrUpdate(c.Request.Url.AbsolutePath, 1, (_, n) => n + 1);
					var body = Encoding.UTF8.GetBytes(files[c.Request.Url.AbsolutePath]);
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		});
		return listener;
	}

	/// Drives frames until done holds, for ten seconds at most.
	static void FramesUntil(Func<bool> done)
	{
		// Each round runs one frame and then sleeps 50 ms. done is checked once more after the
		// deadline, so a success in the last round still passes.
		for (var end = DateTime.UtcNow.AddSeconds(10); !done() && DateTime.UtcNow < end; Thread.Sleep(50)) Start.Frame();
		Assert.True(done());
	}

	static void Reset()
	{
		// Empty URLs put the plug-in back on the built-in tree, as the first test shows.
		Setting("ValuesUrl").Value = "";
		Setting("TreeUrl").Value = "";
	}

	[Fact]
	public void ATreeAtTreeUrlIsAdoptedWithoutItsBadNodeAndAnEmptyUrlBringsBackTheBuiltIn()
	{
		var hits = new ConcurrentDictionary<string, int>();
		using var server = Serve(new() { ["/tree.json"] = TreeJson }, hits, out var root);
		try
		{
			Assert.Contains("Point TreeUrl at", File.ReadAllText(Loaded.Plugin.Config.ConfigFilePath));
			Setting("TreeUrl").Value = root + "tree.json";
			// Adoption happens during frames, so frames run until the new node appears.
			FramesUntil(() => Tree.Nodes.ContainsKey("might"));
			Assert.Equal(BuiltIn.Concat(new[] { "might", "swift" }).OrderBy(x => x), Tree.Nodes.Keys.OrderBy(x => x));
			Assert.Equal(1, TreeRemote.SkippedMods);
			// The fetched text is saved unchanged to Fetch.File, the file that a later start can
			// fall back on.
			Assert.Equal(TreeJson, File.ReadAllText(Fetch.File));
			// A node the built-in tree lacks is no loss at the next apply.
			Assert.Equal(TreeRemote.Diff.None, TreeRemote.PendingDiff("might"));

			Setting("TreeUrl").Value = "";
			// Clearing the URL brings back the built-in nodes at once, without running a frame.
			Assert.Equal(BuiltIn.OrderBy(x => x), Tree.Nodes.Keys.OrderBy(x => x));
		}
		finally { Reset(); }
	}

	[Fact]
	public void AValuesOverlayIsLaidOverTheAdoptedTree()
	{
		var hits = new ConcurrentDictionary<string, int>();
		// The overlay gives mod values by the stat's numeric id under each node id, so 12 replaces
		// might's MoveSpeed value of 5.
		string values = "{\"format\":\"1\",\"base\":\"0a1b2c3d\",\"might\":{\"" + (int)Stat.MoveSpeed + "\":12}}";
		using var server = Serve(new() { ["/tree.json"] = TreeJson, ["/values.json"] = values }, hits, out var root);
		try
		{
			Setting("ValuesUrl").Value = root + "values.json";
			Setting("TreeUrl").Value = root + "tree.json";
			FramesUntil(() => Tree.Nodes.TryGetValue("might", out var n) && n.Mods[0].Value == 12f);
		}
		finally { Reset(); }
	}

	[Fact]
	public void AStartTakesTheSavedTreeWhileTreeUrlIsSetAndTheServerIsDown()
	{
		// Puts a saved tree on disk, as a previous fetch would leave it.
		File.WriteAllText(Fetch.File, TreeJson);
		try
		{
			TreeSync.Begin();
			// With TreeUrl empty, the saved file is ignored.
			Assert.Equal(BuiltIn.OrderBy(x => x), Tree.Nodes.Keys.OrderBy(x => x));

			// Nothing listens on this free port, so the fetch fails and Begin takes the saved
			// file, reporting it as the payload source.
			Setting("TreeUrl").Value = $"http://127.0.0.1:{FreePort()}/tree.json";
			TreeSync.Begin();
			Assert.Contains("swift", Tree.Nodes.Keys);
			Assert.Equal(Payloads.File, TreeRemote.Payload);
		}
		finally { Reset(); }
	}

	[Fact]
	public void ATreeUrlAnsweringGarbageIsTriedAgainAndKeepsTheLastTree()
	{
		var hits = new ConcurrentDictionary<string, int>();
		using var server = Serve(new() { ["/tree.json"] = TreeJson, ["/garbage.json"] = "not json" }, hits, out var root);
		try
		{
			Setting("TreeUrl").Value = root + "tree.json";
			FramesUntil(() => Tree.Nodes.ContainsKey("might"));
			Setting("TreeUrl").Value = root + "garbage.json";
			// Waits for at least two requests to the garbage path, which shows the bad answer was
			// tried again.
			FramesUntil(() => hits.GetValueOrDefault("/garbage.json") >= 2);
			Start.Frame();
			Assert.Contains("might", Tree.Nodes.Keys);
			// The tree and its revision r1 from the last good fetch are kept.
			Assert.Equal("r1", TreeRemote.Revision);
		}
		finally { Reset(); }
	}
}
