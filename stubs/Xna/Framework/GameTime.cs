// Stand-in for the in-house XNA port: Microsoft.Xna.Framework.GameTime (real elapsed/total time of the loop).
using System;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public TimeSpan ElapsedGameTime { get; internal set; }
    }
}
