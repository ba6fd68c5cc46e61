/*
 * An abstract maskable graphic that serves as the base of the crafting map's dashes, runes, seams
 * and sketch layers.
 */
using UnityEngine.UI;

namespace PassiveTree.UI;

public abstract class BigMeshGraphic : MaskableGraphic
{
}
