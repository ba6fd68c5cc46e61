/*
 * Short names damage code falls back on: Blunt for a type without a subject of its own, Zero for
 * no subject, and LowPhysical, a switch that stays false until something sets it.
 */
namespace PassiveTree;

public static class Sub
{
	public const Subject Blunt = Subject.Blunt;

	public const Subject Zero = Subject.None;

	public static bool LowPhysical;
}
