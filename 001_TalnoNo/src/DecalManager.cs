using System;

namespace TalnoNo
{
    /// <summary>
    /// Craters left on the city floor by blasts. Written by the missions issue.
    /// </summary>
    public class DecalManager
    {
        public DecalManager()
        {
        }

        public void AddCrater(int x, int y)
        {
            throw new NotImplementedException();
        }

        public void Draw()
        {
            throw new NotImplementedException();
        }
    }
}
