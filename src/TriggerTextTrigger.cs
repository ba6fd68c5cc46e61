/*
 * The trigger TriggerText words: a name key, what it is based on, and a Clip/Offset pair. A zero
 * Clip is a threshold at (positive Offset) or below (otherwise) the value TreeDisplay shows.
 */
namespace PassiveTree;

public enum TriggerBasis { None, Suffered }

public static partial class TriggerText
{
	public sealed class Trigger
	{
		public static readonly Trigger Default = new() { Name = "trigger" };
		public string Name;
		public TriggerBasis Basis;
		public float Clip, Offset;
	}
}
