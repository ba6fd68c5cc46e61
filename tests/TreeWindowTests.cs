/*
 * Tests of the tree window, its model and its pause clock. WithPoints turns debug buttons on, sets
 * the debug point count and clears the current allocation, then puts everything back, so each test
 * starts from the same shared state.
 */
using System.Collections.Generic;
using PassiveTree;
using PassiveTree.UI;
using Xunit;

[Collection("plug-in")]
public class TreeWindowTests
{
	/// Debug points on, a fresh progress; both are put back after the action.
	static void WithPoints(int points, System.Action act)
	{
		_ = Loaded.Plugin;
		// Both config values are captured as a tuple so the finally block can restore them
		// together.
		var before = (Plugin.DebugButtons.Value, Plugin.DebugPoints.Value);
		(Plugin.DebugButtons.Value, Plugin.DebugPoints.Value) = (true, points);
		// The allocation is cleared before and after the action, so nothing leaks between tests.
		Progress.Current.Nodes.Clear();
		try { act(); }
		finally { (Plugin.DebugButtons.Value, Plugin.DebugPoints.Value) = before; Progress.Current.Nodes.Clear(); }
	}

	[Fact]
	public void TheKeyOpensTheWindowWhoseClicksQueueAndWhoseCommitBuysAndRefunds()
	{
		WithPoints(1, () =>
		{
			// "P" toggles the window; the second press near the end closes it.
			Start.Press("P");
			Assert.True(TreeWindow.IsOpen);
			Assert.Contains("gate_exit: available", Start.Screen());
			Assert.True(Start.Click(Gate.Entry, false));
			Assert.True(Start.Click(Gate.Exit, false));
			Assert.False(Start.Click("nowhere", false));
			// With one point, the queue line ends after the entry even though the exit click also
			// returned true.
			Assert.Contains($"queue: {Gate.Entry}\n", Start.Screen());
			Assert.True(Start.Button("Commit"));
			Assert.Contains(Gate.Entry, Progress.Current.Nodes);
			Assert.Contains($"{Gate.Entry}: taken", Start.Screen());
			Assert.Contains("points left: 0", Start.Screen());
			// Clicking with true queues a refund; committing it gives the point back.
			Start.Click(Gate.Entry, true);
			Start.Button("Commit");
			Assert.DoesNotContain(Gate.Entry, Progress.Current.Nodes);
			Assert.Contains("points left: 1", Start.Screen());
			Start.Press("P");
			Assert.False(TreeWindow.IsOpen);
		});
	}

	[Fact]
	public void TheModelRefusesUnlinkedHeldAndUnpaidNodesAndRefundsThatCutOffOthers()
	{
		Tree.Nodes["leaf"] = new Node { Id = "leaf", Links = new List<string> { Gate.Entry } };
		try
		{
			WithPoints(2, () =>
			{
				var model = new PassiveTreeModel(new Progress());
				// The root cannot be queued, and neither can leaf while nothing it links to is
				// pending or owned.
				Assert.False(model.CanQueue(Tree.Nodes[Tree.RootId]));
				Assert.False(model.CanQueue(Tree.Nodes["leaf"]));
				model.Scratch.Pending.Add(Gate.Entry);
				Assert.True(model.CanQueue(Tree.Nodes["leaf"]));
				model.Scratch.Pending.Add("leaf");
				// With two points and two nodes pending, the exit is refused as unpaid.
				Assert.False(model.CanQueue(Tree.Nodes[Gate.Exit]));
				model.Scratch.Pending.Remove(Gate.Entry);
				// Entry is no longer pending, so leaf is cut off, and Queued clears it from the
				// queue.
				model.Queued(Gate.Entry, false);
				Assert.Empty(model.Scratch.Pending);

				Progress.Current.Nodes.UnionWith(new[] { Gate.Entry, "leaf" });
				Assert.False(model.CanQueue(Tree.Nodes[Gate.Entry]));
				// Refunding the entry would leave leaf hanging, so only leaf is refundable.
				Assert.Equal(new[] { "leaf" }, model.Hanging(new[] { Gate.Entry }));
				Assert.Empty(model.Hanging(new[] { "leaf" }));
				Assert.Equal(new[] { "leaf" }, model.Refundable);
			});
		}
		finally { Tree.Nodes.Remove("leaf"); }
	}

	[Fact]
	public void TheTimeTheTreeStaysOpenReachesPacksWhateverTheNetClockAsks()
	{
		_ = Loaded.Plugin;
		(Packs.Started, Packs.Left) = (true, 100f);
		try
		{
			Start.Press("P");
			// A 12 second net frame while the window is open is expected to come off Packs.Left:
			// 100 − 12 = 88.
			UnityEngine.Time.deltaTime = 12f;
			ZNet.instance.Update();
			UnityEngine.Time.deltaTime = 0f;
			TreePause.NetDelta();
			Start.Press("P");
			Assert.Equal(88f, Packs.Left);
			// With no world there is no clock, and no span.
			var net = ZNet.instance;
			// With ZNet.instance null, NetDelta returns 0.
			ZNet.instance = null;
			try { Assert.Equal(0f, TreePause.NetDelta()); }
			finally { ZNet.instance = net; }
		}
		finally { (Packs.Started, Packs.Left) = (false, 0f); }
	}
}
