/*
 * Event arguments carrying a SignedInGamer and a flag, both fixed by the constructor and read back
 * through Gamer and IsCurrentSession. The constructor does not check the gamer for null, so Gamer
 * returns whatever was passed, null included.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Microsoft.Xna.Framework.Net
{
    #region InviteAcceptedEventArgs
    public class InviteAcceptedEventArgs : EventArgs
    {
        #region Fields

        private SignedInGamer gamer;

        private bool isCurrentSession;
        #endregion
        
        #region Public Gamer Properties

        public SignedInGamer Gamer { get { return gamer; } }

        public bool IsCurrentSession { get { return isCurrentSession; } }
        #endregion

        #region Public Constructor
        public InviteAcceptedEventArgs(SignedInGamer gamer, bool isCurrentSession)
        {
            this.gamer = gamer;
            this.isCurrentSession = isCurrentSession;
        }
        #endregion
    }
    #endregion
}
