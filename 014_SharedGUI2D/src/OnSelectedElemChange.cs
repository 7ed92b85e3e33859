using System;

using Microsoft.Xna.Framework;

namespace Shared.GUI2D {
    /// <summary>
    /// Represents the delegate which defines the callback method for the OnSelectedElemChange event
    /// defined in MenuControl.cs
    /// </summary>
    public delegate void OnSelectedElemChange(object sender, EventArgs args);
}
