/*
 * The starter staves' elements: Fire 0, Frost 1 and Lightning 2, the elemental damage types.
 */
namespace PassiveTree
{
    public static class StarterStaves
    {
        public enum Element { Fire, Frost, Lightning }
    }
}
