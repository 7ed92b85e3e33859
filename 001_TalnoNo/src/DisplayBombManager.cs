using System;

namespace TalnoNo
{
    /// <summary>
    /// The falling-shell markers shown where a barrage will land, each with a lifespan.
    /// Written by the missions issue.
    /// </summary>
    public class DisplayBombManager
    {
        public DisplayBombManager()
        {
        }

        public void AddDisplayBomb(int x, int y, float lifespan)
        {
            throw new NotImplementedException();
        }

        public void Reset()
        {
            throw new NotImplementedException();
        }

        public void Update(float gameTime)
        {
            throw new NotImplementedException();
        }

        public void Draw3D()
        {
            throw new NotImplementedException();
        }
    }
}
