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

        // The names LevelButton uses, in the same image order.
        Normal = Idle,
        Down = Focused,
        WillBeDown = Pressed,
    }
}
