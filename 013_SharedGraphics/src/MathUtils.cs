/*
 * Supplies float constants for pi, conversions between degrees and radians, and a unit vector for
 * each axis flag.
 */
using System;
using Microsoft.Xna.Framework;

namespace Shared.Graphics
{
    [Flags]
    public enum EAxis
    {
        X = 1,
        Y = 2,
        Z = 4,
    }

    public class MathUtils
    {
        public MathUtils() { }

        public static float PI = (float)Math.PI;
        public static float TwoPI = 2 * PI;
        public static float PIOver2 = 0.5f * PI;
        public static Vector3 GetVectorFromAxis(EAxis axis)
        {
            // Only single flags match; a combination such as X | Y (value 3) falls through to the
            // zero vector.
            switch (axis)
            {
                case EAxis.X:
                    return new Vector3(1f, 0f, 0f);
                case EAxis.Y:
                    return new Vector3(0f, 1f, 0f);
                case EAxis.Z:
                    return new Vector3(0f, 0f, 1f);
                default:
                    return new Vector3(0f, 0f, 0f);
            }
        }

        public static float Deg2Rad(float angleInDeg)
        {
            // For example, 90 becomes PIOver2.
            return angleInDeg * (MathUtils.PI / 180.0f);
        }

        public static float Rad2Deg(float angleInDeg)
        {
            // Multiplies by 180/PI, so PI returns 180.
            return angleInDeg * (180.0f / MathUtils.PI);
        }

    }
}
