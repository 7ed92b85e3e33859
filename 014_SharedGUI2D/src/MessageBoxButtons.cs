using Microsoft.Xna.Framework;

namespace Shared.GUI2D {
    /// <summary>
    /// Represents the different buttons the message box can show
    /// </summary>
    public enum MessageBoxButtons {
        /// <summary>
        /// This value selects which buttons the message box shows.
        /// </summary>
        Ok = 0,
        YesNo = 1,
        AcceptCancel = 2
    }
}
