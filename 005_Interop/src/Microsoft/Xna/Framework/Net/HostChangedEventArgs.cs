/*
 * Event arguments pairing two NetworkGamer values fixed at construction. The constructor takes
 * oldHost first while the properties list NewHost first, so callers must pass the old host before
 * the new one.
 */
using System;
namespace Microsoft.Xna.Framework.Net
{
    public class HostChangedEventArgs : EventArgs
    {
        #region Fields

        private NetworkGamer newHost;
        private NetworkGamer oldHost;
        #endregion

        #region Public Gamer Properties
        public NetworkGamer NewHost { get { return newHost; } }
        public NetworkGamer OldHost { get { return oldHost; } }
        #endregion

        #region Public Constructor
        public HostChangedEventArgs(NetworkGamer oldHost, NetworkGamer newHost)
        {
            this.oldHost = oldHost;
            this.newHost = newHost;
        }
        #endregion
    }
}
