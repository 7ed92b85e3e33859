using System;
using Microsoft.Xna.Framework;

namespace Shared.Graphics
{
    public class WoGGameCamera : BaseCamera
    {
        #region Propiedades

        /// <summary>
        /// Setters in this camera do not rebuild the matrices. Call RecalcMatrices,
        /// RecalcViewMatrix or RecalcProjectionMatrix afterwards.
        /// </summary>
        Vector3 target;
        public Vector3 Target
        {
            get { return target; }
            set { target = value; }
        }

        float fov;
        /// <summary>
        /// Field of view in <b>radians</b>
        /// </summary>
        public float FOV
        {
            get
            {
                return fov;
            }
            set
            {
                fov = value;
            }
        }

        float aspectRatio;
        public float AspectRatio
        {
            get { return aspectRatio; }
            set { aspectRatio = value; }
        }

        float nearPlane;
        public float NearPlane
        {
            get { return nearPlane; }
            set { nearPlane = value; }
        }

        float farPlane;
        public float FarPlane
        {
            get { return farPlane; }
            set { farPlane = value; }
        }            

        #endregion Propiedades

        #region Funciones

        public WoGGameCamera()
        {
            fov = MathHelper.ToRadians(60f);
            aspectRatio = 800f / 600f;

            //first will set target as 0, 0, 0
            target = new Vector3(0f, 0f, 0f);           

            //will setup pos perpendicular and up of the 0, 0, 0 such as it has to show a width of 100 meters.
            pos = target + GetCameraHeightToFitWidth(100f) * Vector3.Up;

            nearPlane = 1f;
            farPlane = 1000f;
            // The camera looks straight down along Y, so Up would be parallel to the view
            // direction. UnitZ serves as the up vector instead.
            viewMatrix = Matrix.CreateLookAt(pos, target, Vector3.UnitZ);
            projMatrix = Matrix.CreatePerspectiveFieldOfView(fov, aspectRatio, nearPlane, farPlane);
        }

        public void RecalcMatrices()
        {
            viewMatrix = Matrix.CreateLookAt(pos, target, Vector3.UnitZ);
            projMatrix = Matrix.CreatePerspectiveFieldOfView(fov, aspectRatio, nearPlane, farPlane);
        }

        public void RecalcViewMatrix()
        {
            viewMatrix = Matrix.CreateLookAt(pos, target, Vector3.UnitZ);
        }

        public void RecalcProjectionMatrix()
        {
            projMatrix = Matrix.CreatePerspectiveFieldOfView(fov, aspectRatio, nearPlane, farPlane);
        }

        /// <summary>
        /// Returns the height which the camera should be with the current FOV and AspectRatio
        /// to show a widthToFix length.
        /// </summary>
        public float GetCameraHeightToFitWidth(float widthToFix)
        {
            float height = widthToFix /(float)( 2.0 * aspectRatio * Math.Tan(fov / 2.0));
            return height;
        }

        #endregion Funciones
    }
}
