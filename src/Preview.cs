/*
 * Holds the weapon preview rows and the functions meant to fill them. Build and Forget both clear
 * the static Lines list and add nothing, so Lines is empty after either call. Line and Row carry
 * now and next values per weapon and per stat, with Changed and Moved always false. The per-weapon
 * readers return 0, Crit and Swing set their outputs to 0 and false, Typed returns an empty damage
 * set, and Carried returns null rather than an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>
    /// What each weapon will hit for after an allocation, read from the game
    /// rather than from the stat values. The allocator, the debug preview and
    /// the status strip all call this one function.
    /// </summary>
    public static class Preview
    {
        /// <summary>Every carried, equipped item. Shared by UI and server-side residence effects.</summary>
        public static List<ItemDrop.ItemData> Carried() => null;

        /// <summary>Builds every row from one state and the effects of the next allocation.</summary>
        public static void Build(StatSet now, StatSet next)
        {
            // Lines is shared static state, so clearing it empties the rows for every reader at
            // once; now and next are not read.
            Lines.Clear();
        }

        /// <summary>
        /// Each Now/Next pair holds one figure before and after the allocation being previewed.
        /// Rows is null until something assigns it.
        /// </summary>
        public class Line
        {
            public string Name;
            public Sprite Icon;
            public float HitNow, HitNext;
            public float AverageHitNow, AverageHitNext;
            public float DpsNow, DpsNext;
            public float StamNow, StamNext;
            public float ApsNow, ApsNext;
            public float CritNow, CritNext;
            public float CritMultNow, CritMultNext;
            public bool Approx;
            public List<Row> Rows;
            /// <summary>The preview is a delta, so a swing with no change is no row at all.</summary>
            public bool Changed => false;
        }

        /// <summary>
        /// Now and Next are the two compared values, and Label, Prefix, Fmt and Suffix are the text
        /// parts of the row. Moved is always false, so no row counts as moved.
        /// </summary>
        public struct Row
        {
            public string Label, Fmt, Suffix, Prefix;
            public float Now, Next, Eps;
            public bool Moved => false;
        }

        /// <summary>All rows from the last Build, General first, then every weapon carried.</summary>
        public static readonly List<Line> Lines = new List<Line>();

        /// <summary>
        /// Why the rows look the way they do: the stats read per held item, and each
        /// transformer's A and B. Printed by the debug window's Tree box, because
        /// reasoning about a changed number needs those inputs and not the output.
        /// </summary>
        public static string Debug;


        // Crit chance on top
        public static void Crit(ItemDrop.ItemData w, StatSet s, out float chance, out float mult)
        {
            // Both outputs are 0 for any weapon and stat set.
            chance = 0f;
            mult = 0f;
        }

        /// <summary>
        /// Whether allocating changed what anything would hit for. A row whose two
        /// states match is not shown: the preview is a delta.
        /// </summary>
        public static bool AnyChange => false;

        /// <summary>
        /// Staves can be red/blue/green/yellow in the media; fists so a line is never empty.
        /// </summary>
        public static HitData.DamageTypes Typed(ItemDrop.ItemData w, StatSet s) => new HitData.DamageTypes();

        /// <summary>
        /// A hit of this weapon swung as CURRENTLY equipped and levelled, with this
        /// StatSet supplying only what it changes. Passing the current StatSet gives
        /// the now value.
        /// </summary>
        public static float Hit(ItemDrop.ItemData w, StatSet s)
        {
            return 0;
        }

        /// <summary>
        /// Stamina to swing, read off the weapon and the player.
        /// </summary>
        public static float Stamina(ItemDrop.ItemData w, StatSet s)
        {
            return 0;
        }

        /// <summary>Stamina to draw a bow; read off the player's EquipStaminaDrain at this economy value.</summary>
        public static float DrawStamina(ItemDrop.ItemData w, StatSet s) { return 0f; }

        /// <summary>
        /// Eitr per swing. Zero for anything that is not a staff.
        /// </summary>
        public static float Eitr(ItemDrop.ItemData w, StatSet s)
        {
            return 0;
        }

        /// <summary>
        /// the magnitude the knockback formula pushes with, no 50/t factor.
        /// </summary>
        public static float Knockback(ItemDrop.ItemData w, StatSet s)
        {
            return 0;
        }

        /// <summary>
        /// basePower is accepted, but the result is 0 for any input, as it is for the other
        /// per-weapon readers here.
        /// </summary>
        public static float ShieldBlock(StatSet s, ItemDrop.ItemData w, float basePower)
        {
            return 0;
        }

        /// <summary>
        /// What a swing against this weapon would push the defender at, zero for
        /// a staff. Speed moves only the rate; number may move the distance.
        /// </summary>
        public static float Block(ItemDrop.ItemData w, int quality, StatSet s)
        {
            // quality is accepted, but the result is 0.
            return 0;
        }

        /// <summary>Perfect block chance; 1 = guaranteed on-time block of the whole hit.</summary>
        public static float Parry(ItemDrop.ItemData w, StatSet s) { return 0f; }

        /// <summary>Lethal critical backstab chance on an enemy, from the Backstab mastery.</summary>
        public static float Backstab(ItemDrop.ItemData w, StatSet s) { return 0f; }

        /// <summary>
        /// Swings per second while held. Vanilla does not expose this, so it is
        /// derived from the attack's stamina cost: at a 10 stamina baseline the
        /// rest of the animation is 0.3 s, and the windup 0.25 s before that.
        /// That comes from playing it rather than from asset data, so a weapon
        /// whose cost was never changed will differ from the measured value, and
        /// every projectile speed reads as 0 because those are animation events.
        /// </summary>
        public static float Swing(ItemDrop.ItemData w, StatSet s, out bool approx)
        {
            // approx is always false and the rate is 0, so no row is ever marked approximate.
            approx = false;
            return 0f;
        }

        /// <summary>
        /// Stamina cost and swing speed are read from the game's attack data, so
        /// when that cache goes there is nothing to preview against and every
        /// weapon row would show a current value switching to zero. The rows keep
        /// the value they were built with until the next rebuild instead, which
        /// recomputes everything anyway.
        /// </summary>
        public static void Forget()
        {
            // Clears the same static list that Build clears.
            Lines.Clear();
        }
    }
}
