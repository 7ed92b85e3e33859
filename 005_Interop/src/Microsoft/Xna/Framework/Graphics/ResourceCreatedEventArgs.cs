using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Provides information for the ResourceCreated event.
    /// </summary>
    public sealed class ResourceCreatedEventArgs : EventArgs
    {
    }
}
