using System;
using System.Linq;

using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    public class MathUtils
    {
        #region Lookup Table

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
        /// Result lies in [-2PI, 2PI], so the sign of the turn is kept.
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

        public static float ToAngle(Vector2 dir)
        {
            float angle = (float)Math.Atan2(dir.Y, dir.X);
            return angle;
        }

        public static Vector2 ToVector(float angle)
        {
            float cos = (float)Math.Cos(angle);

            float sin = (float)Math.Sin(angle);

            return new Vector2(cos, sin);
        }

        /// <summary>
        /// Signed a - b folded once into [-PI, PI]. Inputs are assumed to be at most one turn
        /// apart.
        /// </summary>
        public static float AngleDist(float a, float b)
        {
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
            // Equal to 1/3.6.
            return 0.27777778f * velInKmh;
        }

        public static float ToRPM(float angVelInRadiansSec)
        {
            // 1 rad/s equals 60/(2*PI) rpm, which is 30/PI.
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
        /// <summary>
        /// One entry per whole degree, so Sin and Cos have 1° resolution.
        /// </summary>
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
            // The cast truncates toward zero, so negative angles round toward 0°. For example,
            // -0.5° becomes 0.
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
            // cos(x) = sin(x + 90°), which reuses the same table.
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
            float aspectRatio = (float)rect.Width / (float)rect.Height;

            return GetBiggestRectWithAspectRatio(bounds, aspectRatio);
        }

        /// <summary>
        /// Centres the fitted rectangle inside bounds along the axis that gets shortened.
        /// </summary>
        public static Rectangle GetBiggestRectWithAspectRatio(Rectangle bounds, float aspectRatio)
        {
            float boundsAspectRatio = (float)bounds.Width / (float)bounds.Height;

            if (Math.Abs(aspectRatio - boundsAspectRatio) < 0.0001f)
                return bounds;

            Rectangle result = bounds;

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
