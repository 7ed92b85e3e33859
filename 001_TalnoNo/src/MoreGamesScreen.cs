using System;

namespace TalnoNo
{
    /// <summary>
    /// The studio's other games, from the title screen. Written by the title-screen jobs issue.
    /// </summary>
    class MoreGamesScreen : Screen
    {
        public MoreGamesScreen()
        {
            throw new NotImplementedException();
        }
    }
}
