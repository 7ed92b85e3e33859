using System;

namespace TalnoNo
{
    /// <summary>
    /// Making, choosing and deleting player profiles; onDone runs when it closes. Written by the
    /// title-screen jobs issue.
    /// </summary>
    class ProfileManager : Screen
    {
        public ProfileManager(EventHandler<EventArgs> onDone)
        {
            throw new NotImplementedException();
        }
    }
}
