/*
 * Boots the plug-in once for every test in the collection, then checks its start-up work and
 * settings. Loaded points the BepInEx root at a new temp folder before booting, so the config file
 * is written there. StartTests cover binding, patching and the tree, a setting reloaded from the
 * file, the XP curve and the point floors. ConditionTests checks the condition bit mask.
 * BuildLibraryTests saves, checks, reorders and removes builds, and reads the file back through
 * the library's private Path and Load.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PassiveTree;
using Xunit;

/// The plug-in, loaded once through the start into a settings folder of its own.
public static class Loaded
{
	public static readonly Plugin Plugin;
	static Loaded()
	{
		// A unique folder per run keeps each run's config and saved files apart.
		BepInEx.Paths.BepInExRootPath = Path.Combine(Path.GetTempPath(), "pos-tests-" + Guid.NewGuid().ToString("N"));
		// Boot runs once, from the static constructor, which any test triggers by reading
		// Loaded.Plugin.
		Plugin = Start.Boot();
	}
}

[Collection("plug-in")]
public class StartTests
{
	[Fact]
	public void AwakeBindsSettingsPatchesAndBuildsTheTree()
	{
		Assert.Same(Loaded.Plugin, Plugin.Instance);
		// The default value of 1 must already be written to the config file under the new root.
		Assert.Contains("PointsPerLevel = 1", File.ReadAllText(Loaded.Plugin.Config.ConfigFilePath));
		Assert.NotEmpty(HarmonyLib.Harmony.GetAllPatchedMethods());
		Assert.Contains(Tree.RootId, Tree.Nodes.Keys);
	}

	[Fact]
	public void ASettingChangedInTheFileIsReadBack()
	{
		var path = Loaded.Plugin.Config.ConfigFilePath;
		File.WriteAllText(path, File.ReadAllText(path).Replace("PointsPerLevel = 1", "PointsPerLevel = 2"));
		Loaded.Plugin.Config.Reload();
		// With 2 points per level, 5 levels give 10 points. The finally block sets the value back
		// to 1.
		try { Assert.Equal(2f, Plugin.PointsPerLevel.Value); Assert.Equal(10, Plugin.TreePointsForLevels(5)); }
		finally { Plugin.PointsPerLevel.Value = 1f; }
	}

	[Fact]
	public void LevelsCostFromTheTableAndPastIt()
	{
		_ = Loaded.Plugin;
		int max = Plugin.MaxLevel.Value;
		// Level 1 costs exactly the base XP.
		Assert.Equal(Plugin.LevelBaseXp.Value, Plugin.XpForLevel(1), 3);
		float last = Plugin.LevelBaseXp.Value * MathF.Pow(max, Plugin.LevelExponent.Value);
		Assert.Equal(last, Plugin.XpForLevel(max), 1);
		// The last table level costs base·max^exponent, and two levels past it cost that plus
		// max·2.
		Assert.Equal(last + max * 2, Plugin.XpForLevel(max + 2), 1);
	}

	[Fact]
	public void PointsFollowTheSettingAndItsFloor()
	{
		_ = Loaded.Plugin;
		Assert.Equal(1, Plugin.TreePointsForLevels(1));
		// With the setting at 1, points equal levels even past the max level, so max+3 levels give
		// max+3 points.
		Assert.Equal(Plugin.MaxLevel.Value + 3, Plugin.TreePointsForLevels(Plugin.MaxLevel.Value + 3));
		Plugin.CraftPointsPerLevel.Value = 0f;
		// Even with the craft setting at 0, 100 levels still give the floor of 1 point.
		try { Assert.Equal(1, Plugin.CraftPointsForLevels(100)); }
		finally { Plugin.CraftPointsPerLevel.Value = 1f; }
	}
}

[Collection("plug-in")]
public class ConditionTests
{
	[Fact]
	public void MaskSetsOneBitForEachConditionThatHolds()
	{
		var p = Player.m_localPlayer ?? Loaded.Plugin.gameObject.AddComponent<Player>();
		// The local player and both fields are saved here and put back in the finally block, so
		// later tests see them unchanged.
		var before = (Player.m_localPlayer, p.m_soaked, p.m_comfortLevel);
		Player.m_localPlayer = p;
		try
		{
			(p.m_soaked, p.m_comfortLevel) = (true, 0);
			ulong neither = Conditions.Mask();
			(p.m_soaked, p.m_comfortLevel) = (false, StatusEffect.comfortLevel_Warm);
			ulong both = Conditions.Mask();
			// Going from soaked and not comfortable to dry and warm sets exactly two new bits, and
			// the Comfort bit is one of them.
			Assert.Equal(2, System.Numerics.BitOperations.PopCount(both & ~neither));
			Assert.NotEqual(0uL, both & (1uL << (int)Condition.Comfort));
		}
		finally { (Player.m_localPlayer, p.m_soaked, p.m_comfortLevel) = before; }
	}
}

[Collection("plug-in")]
public class BuildLibraryTests
{
	static System.Collections.Generic.List<BuildLibrary.Entry> LoadFile()
	{
		// Reads the private Path property and calls the private static Load with it, so the test
		// can see what is stored on disk.
		var path = (string)typeof(BuildLibrary).GetProperty("Path", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		var args = new object[] { path, null };
		return (System.Collections.Generic.List<BuildLibrary.Entry>)typeof(BuildLibrary).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
	}

	[Fact]
	public void ADraftIsSavedAndReadBackAndAddsAreChecked()
	{
		_ = Loaded.Plugin;
		while (BuildLibrary.All.Count > 0) BuildLibrary.Remove(0);
		Progress.Current.Allocate(Tree.RootId);
		Assert.StartsWith("stored as v", BuildLibrary.AddDraft());
		var stored = BuildLibrary.All.Last();
		var read = LoadFile().Last();
		// The last stored entry's code and version match the last entry read from the file.
		Assert.Equal((stored.Code, stored.Version), (read.Code, read.Version));

		// The draft is stored with its share header; the same build without it is a duplicate.
		string code = CharacterShare.Strip(stored.Code);
		// The name is trimmed, both in this message and in the stored name checked below.
		Assert.Equal("Tank (" + stored.Version + ") is already in your builds", BuildLibrary.Add(" Tank ", code));
		Assert.Equal("that is not a valid code", BuildLibrary.Add("x", "not a code"));
		BuildLibrary.Remove(0);
		// After the draft is removed, the same code is accepted and stored under the name Tank.
		Assert.Equal(stored.Version + " (Tank)", BuildLibrary.Add(" Tank ", code));
		Progress.Current.Allocate(Gate.Entry);
		BuildLibrary.AddDraft();

		// The list is [Tank, newer draft] here, and moving index 1 up puts the unnamed draft first
		// in the file.
		BuildLibrary.Move(1, -1);
		Assert.Equal(new[] { null, "Tank" }, LoadFile().Select(e => e.Name));
		BuildLibrary.Remove(0);
		Assert.Equal(new[] { "Tank" }, LoadFile().Select(e => e.Name));
		// Undoes the second allocation on the shared progress.
		Progress.Current.Nodes.Remove(Gate.Entry);
	}
}
