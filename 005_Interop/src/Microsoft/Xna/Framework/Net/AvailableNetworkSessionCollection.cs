#region Using Statements
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
#endregion Using Statements

namespace Microsoft.Xna.Framework.Net
{
    public sealed partial class AvailableNetworkSessionCollection :
        ReadOnlyCollection<AvailableNetworkSession>,
        IDisposable
    {
        #region Internal Constructor
        /// <summary>
        /// Internal constructor.  Can only be called by sibling classes
        /// </summary>
        /// <param name="sessions">An IList of AvailableNetworkSessions 
        /// sibling classes use to build this collection.</param>
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions) :
            base(sessions)
        {
        }
        #endregion
    }
}
