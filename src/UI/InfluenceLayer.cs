/*
 * A maskable UI graphic bound to an Influences.Def and an integer layer.
 */
using UnityEngine.UI;

namespace PassiveTree.UI;

internal sealed class InfluenceLayer : MaskableGraphic
{
    public Influences.Def Def;
    public int Layer;
}
