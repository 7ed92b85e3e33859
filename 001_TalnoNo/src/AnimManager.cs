using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Short city animations such as blood spurts. Written by the missions issue.
    /// </summary>
    public class AnimManager
    {
        public AnimManager()
        {
        }

        public void AddBloodAnim(float x, float y, float z, Color color)
        {
            throw new NotImplementedException();
        }

        public void Update(float elapsedTime)
        {
            throw new NotImplementedException();
        }

        public void Draw()
        {
            throw new NotImplementedException();
        }
    }
}
