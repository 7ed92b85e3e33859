namespace Shared.GUI2D {
    /// <summary>
    /// Represents the possible locations in the screen
    /// </summary>
    public enum GUILocation {
        /// <summary>
        /// These values set where the text sits around the anchor point: starting there, centred on
        /// it, or ending there.
        /// </summary>
        TopLeft = 0,
        Center = 1,
        TopRight = 2,

        // The names the screens use: Ratio places by the anchor's corner, RatioCenter by its centre.
        Ratio = TopLeft,
        RatioCenter = Center,
        CENTER = Center,
        CENTERED_BOTH = Center,
        Middle = Center,
        Top = Center,
        Absolute = Center,
        Right = TopRight,
    }
}
