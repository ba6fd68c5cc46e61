/*
 * Declares entry points for extra work facts: a tool-action hook for a player and a hook for a
 * killed character, plus a private Hit record holding a count with stealth and projectile flags.
 */
namespace PassiveTree
{
    /// <summary>Additional first-class facts: journeys, identification, bosses and crafter tools.</summary>
    public static class CraftWorkAdditional
    {
        public static void ToolAction(Player p) { }
    }

    /// <summary>Challenge writers with scoped memory and real victim lifecycle.</summary>
    public static class CraftWorkChallenges
    {
        public static void Killed(Character c)
        {
        }

        private class Hit
        {
            public int Count;
            public bool Stealth;
            public bool Projectile;
        }
    }
}
