using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Has no members yet, and only code inside the framework assembly can create it.
    /// </summary>
    public sealed class NetworkMachine
    {
        #region Internal Constructor
        
        /// <summary>
        /// Internal constructor.  Can only be called from other members in 
        /// the Framework assembly.
        /// </summary>
        internal NetworkMachine()
        {
        }      
        #endregion
    }
}
