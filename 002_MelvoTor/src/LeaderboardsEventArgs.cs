/*
 * Carries the outcome of a leaderboard operation as a success flag plus an error message, in the
 * form LeaderboardDelegate delivers.
 */
using System;

namespace MelvoTor
{
    public class LeaderboardsEventArgs : EventArgs
    {
        public bool succeded;
        public string errorMsg;
        public LeaderboardsEventArgs(bool succeded, string msg)
        {
            this.succeded = succeded;
            this.errorMsg = msg;
        }

        /// <summary>
        /// Being protected, this default failed result can only be built by derived types.
        /// </summary>
        protected LeaderboardsEventArgs()
        {
            this.succeded = false;
            this.errorMsg = "";
        }
    }    
}
