// Stand-in for the in-house XNA port: Microsoft.Xna.Framework.MathHelper (the constants and helpers the game calls).
using System;

namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float TwoPi = (float)(Math.PI * 2.0);

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float ToRadians(float degrees) { return (float)(degrees * Math.PI / 180.0); }
    }
}
