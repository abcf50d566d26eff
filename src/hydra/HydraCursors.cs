/*
 * Cursor name strings; DEFAULT is the pointer, and the others name the hand, grab, magnifying
 * glass, sword and highlighted sword cursors.
 */
using UnityEngine.EventSystems;

namespace hydra {
    public static class HydraCursors {
        public const string DEFAULT = "Point";

        public const string HAND = "Hand";
        public const string GRAB = "Grab";
        public const string MAG_GLASS = "MagnifyingGlass";
        public const string SWORD = "Sword";
        public const string SWORD_TARGET = "HighlightedSword";
    }
}
