/*
 * A mesh graphic that draws seam lines and edges from its fog, with settings for edge alpha,
 * style, hover and amount.
 */
using System.Collections.Generic;

namespace PassiveTree.UI;

public class CraftSeams : BigMeshGraphic
{
    public List<CraftFog.SeamLine> Lines;
    public List<CraftFog.SeamLine> Edges;
    public CraftFog Fog;
    public float EdgeAlpha;
    public int Style;
    public int Hover;
    public float Amount;
}
