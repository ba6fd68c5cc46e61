/*
 * A gate node of the tree: the entry and exit arrows that Tree.Build adds beside the root. A gate
 * opens when its boss is beaten; reachability stops at a closed one.
 */
namespace PassiveTree;

public class Gate : Node
{
	public const string Entry = "gate_entry", Exit = "gate_exit";

	/// The boss whose defeat opens the gate.
	public string boss;
}
