using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Provides information for the ResourceDestroyed event.
    /// </summary>
    public sealed class ResourceDestroyedEventArgs : EventArgs
    {
    }
}
