/*
 * Collects float math helpers: angle conversion and wrapping, unit conversions for speed and
 * angular speed, a one-degree sine lookup table, and rectangle fitting that preserves an aspect
 * ratio. The static constructor fills the sine table before any member runs, so Sin and Cos can
 * read it directly.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    [Flags]
    public enum EAxis
    {
        X = 1,
        Y = 2,
        Z = 4,
    }

    public static class MathUtils
    {
        public static float PI = (float)Math.PI;
        public static float TwoPI = 2 * PI;
        public static float PIOver2 = 0.5f * PI;
        public static Vector3 GetVectorFromAxis(EAxis axis)
        {
            switch (axis)
            {
                case EAxis.X:
                    return new Vector3(1f, 0f, 0f);
                case EAxis.Y:
                    return new Vector3(0f, 1f, 0f);
                case EAxis.Z:
                    return new Vector3(0f, 0f, 1f);
                // Combined flags such as X | Y match no case and give the zero vector.
                default:
                    return new Vector3(0f, 0f, 0f);
            }
        }

        public static float Deg2Rad(float angleInDeg)
        {
            return angleInDeg * (MathUtils.PI / 180.0f);
        }

        public static float Rad2Deg(float angleInDeg)
        {
            return angleInDeg * (180.0f / MathUtils.PI);
        }

        #region Lookup Table

        /// <summary>
        /// 360 entries, the sine of each whole degree from 0 to 359.
        /// </summary>
        static float[] sines;

        static MathUtils()
        {
            GenerateSinTable();
        }
        #endregion Lookup Table

        #region Angle Methodos

        //clamps angle between 0 and 2PI
        public static float ClampAngleToPositive(float angle)
        {
            // Result lies in [0, 2π], with 2π itself kept; -π/2 becomes 3π/2. The loop count grows
            // with the angle's size.
            while (angle < 0)
            {
                angle += (float)Math.PI * 2;
            }
            while (angle > (float)Math.PI * 2)
            {
                angle -= (float)Math.PI * 2;
            }
            return angle;
        }

        /// <summary>
        /// Keeps the sign and only removes whole turns beyond ±2π, so the result lies in [-2π, 2π].
        /// </summary>
        public static float ClampAngleToOneLoop(float angle)
        {
            while (angle < -(float)Math.PI * 2)
            {
                angle += (float)Math.PI * 2;
            }
            while (angle > (float)Math.PI * 2)
            {
                angle -= (float)Math.PI * 2;
            }
            return angle;
        }

        public static float ToAngle(this Vector2 dir)
        {
            // Atan2 yields (-π, π]; direction (0,1) gives π/2.
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            return angle;
        }

        public static Vector2 ToVector(this float angle)
        {
            float cos = (float)Math.Cos(angle);

            float sin = (float)Math.Sin(angle);

            return new Vector2(cos, sin);
        }

        public static float AngleDist(float a, float b)
        {
            // Wraps a - b only once into [-π, π], so it assumes |a - b| below 3π; a 0.1 and b 2π -
            // 0.1 give about -6.08, plus 2π is 0.2.
            float dif = a - b;

            if (dif > MathHelper.Pi)
            {
                dif -= MathHelper.TwoPi;
            }
            else if (dif < -MathHelper.Pi)
            {
                dif += MathHelper.TwoPi;
            }

            return dif;
        }
        #endregion Angle Methods

        #region Physics
        public static float ToKmh(float velInMs)
        {
            return 3.6f * velInMs;
        }

        public static float ToMs(float velInKmh)
        {
            return 0.27777778f * velInKmh;
        }

        public static float ToRPM(float angVelInRadiansSec)
        {
            // Multiplies by 60 / (2π); 2π rad/s gives 60 RPM.
            float res = angVelInRadiansSec * (30.0f / MathHelper.Pi);
            return res;
        }

        public static float ToRadiansPerSec(float rpm)
        {
            float res = rpm * (MathHelper.TwoPi / 60.0f);
            return res;
        }
        #endregion Physics

        #region Generate Sin Table
        private static void GenerateSinTable()
        {
            sines = new float[360];

            for (int i = 0; i < 360; i++)
            {
                float angleInRadian = 0.0174532925f * i;
                sines[i] = (float)Math.Sin(angleInRadian);
            }


        }
        #endregion Generate Sin Table

        #region Internal Use Methods
        public static float Sin(float angle)
        {
            // The cast truncates toward zero, so the lookup resolves only whole degrees; negative
            // degrees are lifted by 360 before the modulo.
            int degrees = (int)(angle * 57.295776f);
            while (degrees < 0)
            {
                degrees += 360;
            }
            degrees = degrees % 360;
            return sines[degrees];
        }

        public static float Cos(float angle)
        {
            // Reads the same table shifted by 90 degrees, since cos x = sin(x + 90°); angle 0
            // reads index 90, giving 1.
            int degrees = (int)(angle * 57.295776f) + 90;
            while (degrees < 0)
            {
                degrees += 360;
            }
            degrees = degrees % 360;
            return sines[degrees];
        }

        #endregion Internal Use Methods

        #region Rectangle
        public static Rectangle ResizeToFitKeepingAspectRation(Rectangle rect, Rectangle bounds)
        {
            // Only the width-to-height ratio of rect is used; its position and size are ignored.
            float aspectRatio = (float)rect.Width / (float)rect.Height;

            return GetBiggestRectWithAspectRatio(bounds, aspectRatio);
        }

        public static Rectangle GetBiggestRectWithAspectRatio(Rectangle bounds, float aspectRatio)
        {
            float boundsAspectRatio = (float)bounds.Width / (float)bounds.Height;

            // Ratios within 0.0001 return bounds unchanged.
            if (Math.Abs(aspectRatio - boundsAspectRatio) < 0.0001f)
                return bounds;

            Rectangle result = bounds;

            // A wider target ratio keeps the full width, shrinks height and centres vertically;
            // otherwise full height is kept and width shrinks. Bounds 200x100 with ratio 1 give
            // width 100 and X shifted by 50.
            if (aspectRatio > boundsAspectRatio)
            {
                result.Height = (int)Math.Round((1.0f / aspectRatio) * result.Width);
                result.Y += (bounds.Height - result.Height) / 2;
            }
            else
            {
                result.Width = (int)Math.Round(aspectRatio * result.Height);
                result.X += (bounds.Width - result.Width) / 2;
            }

            return result;
        }

        #endregion Rectangle
    }
}
