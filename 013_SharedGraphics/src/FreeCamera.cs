/*
 * Drives a free-flying perspective camera from yaw and pitch angles with no roll. Setting Yaw,
 * Pitch or Pos rebuilds the orientation, view and projection matrices at once through
 * UpdateMatrices. FOV, AspectRatio and the clip planes only store their values, which take effect
 * on the next UpdateMatrices call.
 */
using Microsoft.Xna.Framework;

namespace Shared.Graphics
{
    /// <summary>
    /// 3D 360 degree camera, with full control over dir. and position.
    /// Uses euler angles.
    /// </summary>
    public class FreeCamera : BaseCamera
    {
        #region Propiedades

        private float yaw = 0f;
        /// <summary>
        /// Yaw. In rads.
        /// </summary>
        public float Yaw
        {
            get
            {
                return yaw;
            }
            set
            {
                yaw = value;
                UpdateMatrices();
            }
        }

        private float pitch = 0f;
        public float Pitch
        {
            get
            {
                return pitch;
            }
            set
            {
                pitch = value;
                UpdateMatrices();
            }

        }

        public override Vector3 Pos
        {
            get
            {
                return base.Pos;
            }
            set
            {
                base.Pos = value;
                UpdateMatrices();
            }
        }

        /// <summary>
        /// Target direction is aimed by default towards {0,0,-1}
        /// </summary>
        public Vector3 TargetDir
        {
            get
            {
                // Read from the cached orientation, so it reflects the angles from the last
                // UpdateMatrices call; with yaw and pitch at zero it is (0,0,-1).
                return orientation.Forward;
            }
        }

        Matrix orientation = Matrix.Identity;
        /// <summary>
        /// The read-only orientation matrix. <br/>
        /// Remember that you can access Z-axis forward vector with Matrix.Forward.
        /// </summary>
        public Matrix Orientation
        {
            get
            {
                return orientation;
            }
        }

        private float fov = MathHelper.ToRadians(60f);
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
                // Unlike Yaw and Pitch, this setter does not rebuild the matrices.
                fov = value;
            }
        }

        private float aspectRatio = 800f / 600f;
        public float AspectRatio
        {
            get
            {
                return aspectRatio;
            }
            set
            {
                aspectRatio = value;
            }
        }

        private float nearPlane = 1f;
        public float NearPlane
        {
            get
            {
                return nearPlane;
            }
            set
            {
                nearPlane = value;
            }
        }

        private float farPlane = 10000f;
        public float FarPlane
        {
            get
            {
                return farPlane;
            }
            set
            {
                farPlane = value;
            }
        }

        #endregion Propiedades

        #region Funciones

        public FreeCamera()
        {
            // Field initializers have already run, so the first matrices use a 60 degree FOV, a
            // 4:3 aspect ratio and clip planes at 1 and 10000.
            UpdateMatrices();
        }

        /// <summary>
        /// Updates View and Projection matrices.
        /// </summary>
        public void UpdateMatrices()
        {
            orientation = Matrix.CreateFromYawPitchRoll(yaw, pitch, 0f);
            // Despite its name, this is a point one unit ahead of the camera, which is what
            // CreateLookAt expects as its target.
            Vector3 targetDir = pos + orientation.Forward;
            // Taking the up vector from the same orientation keeps it perpendicular to the view
            // direction, so looking straight up or down needs no special case.
            viewMatrix = Matrix.CreateLookAt(pos, targetDir, orientation.Up);
            projMatrix = Matrix.CreatePerspectiveFieldOfView(fov, aspectRatio, nearPlane, farPlane);
        }

        #endregion Funciones
    }
}
