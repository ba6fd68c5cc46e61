/*
 * Holds a single constant spacing value, Interval, for an allocation sequence.
 */
namespace PassiveTree.UI;

internal sealed class AllocationSequence
{
    public const double Interval = 0.12;
}
