/*
 * Event arguments holding the NetworkGamer passed to the constructor; Gamer returns it unchanged,
 * and nothing in the class reassigns it, so every handler sees the same gamer.
 */
#region Using Statements
using System;
#endregion Using Statements

namespace Microsoft.Xna.Framework.Net
{
    #region GamerJoinedEventArgs
    public class GamerJoinedEventArgs : EventArgs
    {
        #region Fields
        private NetworkGamer gamer;
        #endregion

        #region Public Properties
        public NetworkGamer Gamer { get { return gamer; } }
        #endregion
        
        #region Public Constructor
        public GamerJoinedEventArgs(NetworkGamer gamer) { this.gamer = gamer; }
        #endregion
    }
    #endregion
}
