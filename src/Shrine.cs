/*
 * Map pin art for shrine-like places. No sprite is loaded, so MajorSprite gives null and a pin
 * shows the map's default art.
 */
using UnityEngine;

namespace PassiveTree
{
    public static class Shrine
    {
        public static Sprite MajorSprite() { return null; }
    }
}
