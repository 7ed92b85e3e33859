using Microsoft.Xna.Framework;

namespace Shared.GUI2D {
    /// <summary>
    /// Represents the delegate which defines the callback method for the OnExitMessageBox event
    /// defined in MessageBox.cs
    /// </summary>
    /// <param name="args">The args provided by the message box</param>
    public delegate void OnExitMessageBox(object sender, MessageBoxExitArgs args);
}
