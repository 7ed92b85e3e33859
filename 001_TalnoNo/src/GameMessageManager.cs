using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Floating messages over city tiles (e.g. "+3 rescued"). Written by the missions issue.
    /// </summary>
    public class GameMessageManager
    {
        public GameMessageManager()
        {
        }

        public void AddMessage(string[] lines, int tileX, int tileY, Color color)
        {
            throw new NotImplementedException();
        }
    }
}
