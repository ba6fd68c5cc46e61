/*
 * Assigns creature levels and turns level gaps into health or damage factors. Set combines a level
 * with the world shift, picks the rarity row, gives rarity from recorded stars and passes the
 * totals to CreatureTimer. Factor compares a creature's stored level with its combat level and
 * scales by the ratio of two Ref values. Areas pair a position and radius with a level source.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PassiveTree
{
    /// <summary>Auditable creature level facts and explicit finite scaling closures.</summary>
    public static partial class CreatureLevels
    {
        /// <summary>
        /// The boss table is copied from CraftWorkBosses.Available once, when the type is
        /// initialized.
        /// </summary>
        public static readonly (string Prefab, string Name, Heightmap.Biome Biome)[] Bosses = CraftWorkBosses.Available.ToArray();

        /// <summary>
        /// Integer division of the world percent by LevelingFormula.CreatureNext, never below 0.
        /// </summary>
        public static int WorldShift { get { return Game.instance == null ? 0 : Mathf.Max(0, WorldPercent(Game.instance.m_playerProfile) / LevelingFormula.CreatureNext); } }

        public static void Set(Character c, int level, int native, bool boss = false)
        {
            if (c == null) return;
            // CraftWorkCompensation.ClampedCombined merges the requested level with WorldShift.
            int total = CraftWorkCompensation.ClampedCombined(level, WorldShift), row = native;
            // CreatureRarity.Row accepts every non-empty name, so any named creature uses the
            // combined level as its row.
            if (CreatureRarity.Row(c.m_name)) row = total;
            CreatureRarity.Give(c, CreatureStars.Tier(CreatureStars.Of(c)));
            CreatureTimer.Check(c, total, row, boss);
        }

        public static int Of(Character c)
        {
            return CraftWorkCompensation.Level(c, NonTimerScale);
        }

        public static int Combat(Character c)
        {
            return CraftronNames.LevelOf(c);
        }

        public static float Factor(Character c, bool hp)
        {
            int from = Of(c), to = Combat(c);
            // Returns 1 unless the combat level exceeds the stored level, so this factor never
            // shrinks a creature.
            return to <= from ? 1 : Scale(from, to, hp);
        }

        public static float Scale(int from, int to, bool hp, bool boss = false)
        {
            // A ratio of two Ref values, so equal levels give 1.
            return Ref(to, hp, boss) / Ref(from, hp, boss);
        }

        public static int NextBossLevel()
        {
            return CraftWorkBosses.Current(CraftStages.Get(), CreatureStars.ForeignLevels ? CraftProgress.Current.Boss.PlanetIndex : 0).MinLevel;
        }

        public static object AddArea(Vector3 at, float radius, Func<int> level)
        {
            return new Area { At = at, Radius = radius, Level = level };
        }

        public static void RemoveArea(object key)
        {}

        public static int AreaLevel(Vector3 pos)
        {
            return 0;
        }

        public static bool ArenaAt(Vector3 pos, out int level)
        {
            level = 0; return false;
        }

        /// <summary>
        /// Grows exponentially with level. Non-bosses start at 13, use level - 0.25 in both
        /// exponents and multiply health by 5. Bosses start at 11 with no offset and no health
        /// multiplier, so a level 0 boss gives 11 + 0.25 + 1 = 12.25. The surge term adds 0.5 *
        /// level / CraftLevel.Max.
        /// </summary>
        public static float Ref(int level, bool hp, bool boss = false)
        {
            double surge = 0.5 * Math.Max(0, level) / CraftLevel.Max;
            return (float)((boss ? 11 : 13) + 0.25 * Math.Pow(Math.E, 5 * (level + (boss ? 0 : -0.25))) + Math.Pow(Math.E, 4 * (level + (boss ? 0 : -0.25))) + 15 * level * level + surge) * (hp && !boss ? 5 : 1);
        }

        private sealed class Area
        {
            public Vector3 At;
            public float Radius;
            public Func<int> Level;
        }
    }
}
