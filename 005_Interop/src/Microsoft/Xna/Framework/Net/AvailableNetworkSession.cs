#region Using Statements
using Microsoft.Xna.Framework.GamerServices;
#endregion Using Statements

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Sealed and with no public constructor, so instances can only be created inside the framework
    /// assembly.
    /// </summary>
    public sealed class AvailableNetworkSession
    {
        #region Internal Constructor


        /// <summary>
        /// Internal constructor.  Can only be called from other members in 
        /// the Framework assembly.
        /// </summary>
        internal AvailableNetworkSession(
        )
        {
        }
        #endregion
    }
}
