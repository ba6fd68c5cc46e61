/*
 * One modifier from the tree, gear, jewels or a status: a stat changed by a value in a form, or a
 * named tag with a value. Pct makes an increased-percent stat mod, Tag a tag mod, and If a copy of a
 * mod that holds only under a condition. Pick ties a mod to one choice, and Timing makes it last a
 * window of seconds after a trigger.
 */
namespace PassiveTree
{
    public sealed class Mod
    {
        public Stat Stat;
        public float Value;
        public Form Form;
        /// <summary>A tag mod's name; null for a stat mod.</summary>
        public string Key;
        /// <summary>None: the mod always holds.</summary>
        public Condition When;
        /// <summary>Null: the mod holds whatever is picked.</summary>
        public string Pick;
        /// <summary>Null: the mod is not timed.</summary>
        public (Trigger After, float Window)? Timing;

        public static Mod Pct(Stat stat, float value) => new Mod { Stat = stat, Value = value, Form = Form.Inc };

        public static Mod Tag(string key, float value) => new Mod { Key = key, Value = value };

        public static Mod If(Condition when, Mod mod)
        {
            var m = (Mod)mod.MemberwiseClone();
            m.When = when;
            return m;
        }
    }
}
