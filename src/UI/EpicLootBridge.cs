/*
 * Carries item-info data for the UI as plain containers. Info holds magic and rarity text,
 * effects, sockets and set membership, with nested lists for effects, set pieces and set bonuses.
 * Its list fields are readonly and created up front, so they are never null and are filled in
 * place.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree.UI;

public static class EpicLootBridge
{
    public sealed class Info
    {
        public bool Magic;
        public string RarityName;
        public string DisplayName;
        public string TypeName;
        public Color RarityTint;
        public readonly List<Effect> Effects = new();
        /// <summary>
        /// Sockets is the total socket count and Used the number filled; Socketed lists the effects
        /// placed in them.
        /// </summary>
        public int Sockets;
        public int Used;
        public readonly List<Effect> Socketed = new();
        public string SetName;
        public int SetWorn;
        /// <summary>
        /// SetWorn against SetSize gives progress toward the set; each SetBonus marks Reached
        /// against its Need.
        /// </summary>
        public int SetSize;
        public readonly List<SetPiece> SetPieces = new();
        public readonly List<SetBonus> SetBonuses = new();
        public Color SetTint;
    }

    public sealed class Effect
    {
        public string Text;
        public string Detail;
        public Color Tint;
        public string Kind;
        public bool Socketed;
        public bool Empty;
    }

    public sealed class SetBonus
    {
        public int Need;
        public string Text;
        public bool Reached;
    }

    public sealed class SetPiece
    {
        public string Name;
        public bool Worn;
    }
}
