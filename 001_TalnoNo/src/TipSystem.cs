using System;

namespace TalnoNo
{
    /// <summary>
    /// The gameplay tip box on the mission results screen, placed by Activate with its pointer
    /// side. The placement is kept here; the tips and their drawing are written by the missions
    /// issue.
    /// </summary>
    public class TipSystem
    {
        private int x, y, width, height;
        private Cardinal direction;
        private bool isActive;

        public TipSystem()
        {
        }

        public void Activate(int x, int y, int width, int height, Cardinal direction)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.direction = direction;
            isActive = true;
        }

        public void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            throw new NotImplementedException();
        }

        public void Draw(float transition)
        {
            throw new NotImplementedException();
        }
    }
}
