/*
 * A maskable UI graphic that holds two timing constants together with an Impact callback and a
 * Held query, both keyed by string.
 */
using System;
using UnityEngine.UI;

namespace PassiveTree.UI;

internal sealed class AllocationCelebration : MaskableGraphic
{
    public Action<string> Impact;
    public const float TravelTime = 0.2f;
    public const float Duration = 1.18f;
    public Func<string, bool> Held;
}
