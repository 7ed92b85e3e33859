using System;

using Microsoft.Xna.Framework;

namespace Shared.GUI2D {
    /// <summary>
    /// Represents the delegate which defines the callback method for the TimerReachedZero event
    /// defined in TextTimer.cs
    /// </summary>
    public delegate void OnTimerReachedZero(object sender, EventArgs args);
}
