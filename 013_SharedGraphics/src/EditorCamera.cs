/*
 * Keeps a look-at camera with an orthographic projection, so objects keep their size on screen
 * whatever their distance. The constructor builds the view and projection matrices once from
 * default values. After that the property setters only store values, so RecalcMatrices must be
 * called before a new target, width, aspect ratio or clip plane shows up in the matrices.
 */
using System;
using Microsoft.Xna.Framework;

namespace Shared.Graphics
{
    /// <summary>
    /// 2D camera for editors. Utilizes an orthographic projection to simulate undistorted vision.
    /// </summary>
    public class EditorCamera : BaseCamera
    {
        #region Propiedades

        Vector3 target;
        public Vector3 Target
        {
            get { return target; }
            set { target = value; }
        }

        float aspectRatio;
        public float AspectRatio
        {
            get { return aspectRatio; }
            set { aspectRatio = value; }
        }

        float width;
        public float Width
        {
            get { return width; }
            set { width = value; }

        }

        public float Height
        {
            // Computed rather than stored: a width of 800 at the default 4:3 aspect ratio gives
            // 600.
            get { return width / aspectRatio; }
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

        public EditorCamera()
        {
            aspectRatio = 800f / 600f;
            pos = new Vector3(0f, 1f, 1f);
            target = Vector3.Zero;
            nearPlane = 1f;
            farPlane = 1000f;
            viewMatrix = Matrix.CreateLookAt(pos, target, Vector3.Up);
            projMatrix = Matrix.CreateOrthographic(width, width / aspectRatio,
                    nearPlane, farPlane);
        }

        public void RecalcMatrices()
        {
            Vector3 upVector = Vector3.Up;
            Vector3 targetDir = target - pos;
            targetDir.Normalize();
            // When the view direction is nearly parallel to Up, Up cannot serve as the look-at up
            // vector, so Backward replaces it. For example, pos (0,10,0) looking at the origin
            // gives a dot product of -1.
            if (1f - Math.Abs(Vector3.Dot(targetDir, Vector3.Up)) < 0.0001f)
                upVector = Vector3.Backward;

            viewMatrix = Matrix.CreateLookAt(pos, target, upVector);
            projMatrix = Matrix.CreateOrthographic(width, width / aspectRatio,
                nearPlane, farPlane);
        }

        #endregion Funciones
    }
}
