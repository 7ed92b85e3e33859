// Stand-in for the in-house XNA port: Microsoft.Xna.Framework.GameTime (real elapsed/total time of the loop).
using System;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime() { }

        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; internal set; }
        public TimeSpan ElapsedGameTime { get; internal set; }
        public bool IsRunningSlowly { get; internal set; }
    }
}
