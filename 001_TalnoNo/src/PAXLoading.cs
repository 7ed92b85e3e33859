using System;

namespace TalnoNo
{
    /// <summary>
    /// Kiosk start for shows (the ShowDemo option, or Tab held 1.5 s): resets to a ready-to-play
    /// demo. Written by the title-screen jobs issue.
    /// </summary>
    class PAXLoading : Screen
    {
        public PAXLoading()
        {
            throw new NotImplementedException();
        }
    }
}
