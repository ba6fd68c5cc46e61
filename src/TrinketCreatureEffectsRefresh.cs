/*
 * The refresh the trinket Payload status effect runs on its character after each update.
 */
namespace PassiveTree;

public static partial class TrinketCreatureEffects
{
	/// <summary>
	/// Does nothing: activated trinkets grant no passive creature effects (TrinketEffects.Mods is
	/// empty), so there is nothing to bring up to date.
	/// </summary>
	public static void Refresh(Character character) { }
}
