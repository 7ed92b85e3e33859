using System;
namespace Microsoft.Xna.Framework.Net
{
    // similar to GameEndedEventArgs, this is simply the event to raise,
    // and needs not fire any properties.
    public class GameStartedEventArgs : EventArgs
    {
        /// <summary>
        /// Parameterless, so the event can be raised without any session state.
        /// </summary>
        public GameStartedEventArgs() { }
    }
}
