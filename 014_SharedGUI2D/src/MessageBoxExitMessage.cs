using Microsoft.Xna.Framework;

namespace Shared.GUI2D {
    /// <summary>
    /// Represents the exit messages the message box informs when it closes
    /// </summary>
    public enum MessageBoxExitMessage {
        Ok = 0,
        Yes = 1,
        No = 2,
        Accept = 3,
        Cancel = 4,
        /// <summary>
        /// This value is not tied to any button set.
        /// </summary>
        Invalid = 5
    }
}
