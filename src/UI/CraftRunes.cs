/*
 * A mesh graphic that draws rune placements from its fog, with a hovered index and two tint
 * colours.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree.UI;

public class CraftRunes : BigMeshGraphic
{
    public List<CraftFog.RunePlace> Places;
    public CraftFog Fog;
    public int Hover;
    public Color Tint;
    public Color Lit;
}
