/*
 * Event argument type with no data beyond EventArgs itself.
 */
using System;
namespace Microsoft.Xna.Framework.Net
{
    public class GameEndedEventArgs : EventArgs
    {
        public GameEndedEventArgs() { }
    }
}
