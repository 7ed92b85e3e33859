namespace Shared.GUI2D {
    /// <summary>
    /// Represents the possible button states
    /// </summary>
    public enum GUIButtonState {
        /// <summary>
        /// Idle means the button is neither focused nor pressed.
        /// </summary>
        Idle = 0,
        Focused = 1,
        Pressed = 2,
    }
}
