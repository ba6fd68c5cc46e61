/*
 * Option and action enums for the on-screen interface: colour scheme, colour-vision mode, the
 * corner a display sits in, reward kind, and edit actions for a search field. All are numbered
 * from zero in listing order, so each enum's first member is its default value.
 */
namespace PassiveTree.UI {
    public enum BuildColors {
        Moonlight,
        Crimson,
        Violet,
        HighContrast,
    }

    public enum ColourVision {
        Standard,
        Deuteranopia,
        Protanopia,
        Tritanopia,
        /// <summary>
        /// HighContrast is 4 here but 3 in BuildColors, so the two enums cannot be cast into each
        /// other by name.
        /// </summary>
        HighContrast,
    }

    public enum HudCorner {
        LeftOfMinimap,
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft,
    }

    internal enum RewardKind {
        Level,
        Boss,
        Dungeon,
        Place,
        Rune,
        Bonus,
    }

    public enum SearchEdit {
        None,
        SelectAll,
        Copy,
        Cut,
        Paste,
        Undo,
        Redo,
        Left,
        Right,
        WordLeft,
        WordRight,
        Start,
        End,
        Backspace,
        Delete,
        DeleteWordLeft,
        DeleteWordRight,
        DeleteStart,
        DeleteEnd,
        Finish,
        Cancel,
        Yank,
        Transpose,
    }
}
