using System;

using Microsoft.Xna.Framework;

namespace Shared.GUI2D {
    /// <summary>
    /// Represents the delegate which defines the callback method for the OnPressedButton event
    /// defined in GUIButton.cs
    /// </summary>
    public delegate void OnButtonPressed(object sender, EventArgs args);
}
