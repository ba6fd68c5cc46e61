/*
 * Facts of a piece of work are kept in Facts as "name=value" entries, and the journey stage the
 * work was taken at.
 */
namespace PassiveTree
{
    public sealed partial class CraftWork
    {
        public int BossStage;

        /// <summary>The value of the named fact, or null when absent.</summary>
        public string Fact(string name)
        {
            foreach (string f in Facts)
                if (f.StartsWith(name + "=", System.StringComparison.Ordinal)) return f.Substring(name.Length + 1);
            return null;
        }

        public void Fact(string name, string value)
        {
            Facts.RemoveWhere(delegate(string f) { return f.StartsWith(name + "=", System.StringComparison.Ordinal); });
            Facts.Add(name + "=" + value);
        }
    }
}
