/*
 * Marks drawn on a surface. Ring is one ring mark, held by the spot that shows it.
 */
namespace PassiveTree
{
    public static class SurfaceMarks
    {
        public sealed class Ring { }
    }
}
