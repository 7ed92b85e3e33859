using System;

namespace TalnoNo
{
    /// <summary>
    /// The in-game menu of the campaign and mission top bar; saveEvent saves the campaign.
    /// Written by the campaign issue.
    /// </summary>
    class PauseMenu : Screen
    {
        public PauseMenu(EventHandler<EventArgs> saveEvent)
        {
            throw new NotImplementedException();
        }
    }
}
