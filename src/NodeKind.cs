/*
 * Names what a tree node is to the player: a small or notable passive, a keystone, a choice
 * between options, a jewel socket, or a switch whose choice is closed. Kind is worked out from a
 * node's size and options; Stat, Amount and Stats read a node's or option's stat mods, the first
 * one being the main stat and amount.
 */
using System.Collections.Generic;
using System.Linq;

namespace PassiveTree;

public enum NodeKind { Small, Notable, Keystone, Choice, Socket, SwitchClosed }

public static class NodeFacts
{
	extension(Node node)
	{
		/// Two or more options make a choice and fewer a closed switch; an empty node reads as a
		/// keystone, as its description does.
		public NodeKind Kind => node.Options != null ? node.Options.Count >= 2 ? NodeKind.Choice : NodeKind.SwitchClosed
			: node.Size == NodeSize.Keystone || node.Empty ? NodeKind.Keystone
			: node.Size == NodeSize.Socket ? NodeKind.Socket
			: node.Size == NodeSize.Small ? NodeKind.Small
			: NodeKind.Notable;

		/// The first stat mod's stat, or None.
		public Stat Stat => Main(node.Mods)?.Stat ?? Stat.None;

		/// The first stat mod's value, or 0.
		public float Amount => Main(node.Mods)?.Value ?? 0f;

		/// Every stat mod of the node; tag mods carry no stat line.
		public List<Mod> Stats => Lines(node.Mods);
	}

	extension(NodeOption option)
	{
		/// Options only exist on choice nodes.
		public NodeKind Kind => NodeKind.Choice;

		/// Options hold no back-reference, so the category is the owning node's, found by scanning
		/// every node for this exact option object.
		public string Category => Tree.Nodes.Values.FirstOrDefault(n =>
			n.Options != null && n.Options.Contains(option))?.Category;

		public Stat Stat => Main(option.Mods)?.Stat ?? Stat.None;

		public float Amount => Main(option.Mods)?.Value ?? 0f;

		public List<Mod> Stats => Lines(option.Mods);
	}

	static Mod Main(List<Mod> mods) => mods?.FirstOrDefault(m => m != null && m.Key == null);

	static List<Mod> Lines(List<Mod> mods) => mods?.Where(m => m != null && m.Key == null).ToList();
}
