using System;

namespace TalnoNo
{
    /// <summary>
    /// Choice of a new campaign's length and modifiers before the map opens. Written by the
    /// campaign issue.
    /// </summary>
    class CampaignSelector : Screen
    {
        public CampaignSelector()
        {
            throw new NotImplementedException();
        }
    }
}
