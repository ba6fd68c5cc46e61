namespace PassiveTree.UI
{
    public partial class CraftPlannedGlow
    {
        /// Size of the halo stroke.
        public float Scale = 1f;
    }
}
