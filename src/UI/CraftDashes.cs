/*
 * A maskable mesh graphic that draws dash segments stored as Vector4 values, with a line width and
 * a halo width.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree.UI;

public class CraftDashes : BigMeshGraphic
{
    public List<Vector4> Segments;
    public float Width;
    public float HaloWidth;
}
