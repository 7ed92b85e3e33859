using System;

namespace TalnoNo
{
    /// <summary>
    /// Extras from the title screen (version history, dev notes). Written by the title-screen
    /// jobs issue.
    /// </summary>
    class ExtrasScreen : Screen
    {
        public ExtrasScreen()
        {
            throw new NotImplementedException();
        }
    }
}
