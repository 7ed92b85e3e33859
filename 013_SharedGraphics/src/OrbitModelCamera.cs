using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Shared.Utils;

namespace Shared.Graphics
{
    /// <summary>
    /// A camera that will look arround the provided focus point, changing its position.
    /// Usefull for viewing object from several angles.
    /// Uses euler angles.
    /// </summary>
    public class OrbitModelCamera : BaseCamera
    {
        #region Propiedades

        /// <summary>
        /// Every setter on this camera recomputes the position and both matrices, so the position
        /// is always derived from Focus, Yaw, Pitch and Distance.
        /// </summary>
        private Vector3 focus = Vector3.Zero;
        /// <summary>
        /// Point of view. Also known as the focus point. <br/>
        /// All overiten properties from this camera will be recalculated.
        /// </summary>
        public Vector3 Focus
        {
            get
            {
                return focus;
            }
            set
            {
                focus = value;
                RecalcMatrices();
            }
        }

        private float yaw = 0f;
        /// <summary>
        /// Yaw in <b>radians</b>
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
                RecalcMatrices();
            }
        }

        private float pitch = 0f;
        /// <summary>
        /// Pitch in <b>radians</b>. 
        /// </summary>
        public float Pitch
        {
            get
            {
                return pitch;
            }
            set
            {
                pitch = value;
                RecalcMatrices();
            }

        }

        private float distance = 20f;
        /// <summary>
        /// How far the camera is away from the focus point.
        /// </summary>
        public float Distance
        {
            get
            {
                return distance;
            }
            // A negative value is stored as its absolute value, so the camera never ends up on the
            // opposite side by sign.
            set
            {
                distance = Math.Abs(value);
                RecalcMatrices();
            }
        }

        private float fov = MathUtils.PI / 4f; //radians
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
                RecalcMatrices();
            }
        }

        private float aspectRatio = 800f / 600f; //4:3
        public float AspectRatio
        {
            get
            {
                return aspectRatio;
            }
            set
            {
                aspectRatio = value;
                RecalcMatrices();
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
                RecalcMatrices();
            }
        }

        private float farPlane = 1000f;
        public float FarPlane
        {
            get
            {
                return farPlane;
            }
            set
            {
                farPlane = value;
                RecalcMatrices();
            }
        }

        /// <summary>
        /// The position is derived from the orbit parameters. The setter only asserts in debug
        /// builds and does nothing otherwise, because Debug.Assert is compiled out of release
        /// builds.
        /// </summary>
        public override Vector3 Pos
        {
            get
            {
                return pos;
            }
            set
            {
                Debug.Assert(false, "Setting the position in this camera is not allowed!");
            }
        }

        #endregion Propiedades

        #region Funciones

        /// <summary>
        /// Creates a simple camera, positioned at 20 units away from
        /// origin, looking straight to origin itself.
        /// </summary>
        public OrbitModelCamera()
        {
            RecalcMatrices();
        }

        /// <summary>
        /// Creates a model camera with the specified parameters.
        /// </summary>
        /// <param name="iniDist"> Distance from focus point.</param>
        /// <param name="iniYaw"> Yaw in radians</param>
        /// <param name="iniPitch">Pitch in radians</param>
        /// <param name="focus">Focus point (Position camera will be looking at)</param>
        public OrbitModelCamera(float iniDist, float iniYaw, float iniPitch, Vector3 focus)
        {
            distance = iniDist;
            yaw = iniYaw;
            pitch = iniPitch;
            this.focus = focus;

            RecalcMatrices();
        }

        /// <summary>
        /// Increments both yaw and pitch angles.
        /// </summary>
        /// <param name="incYaw">yaw increment in Radians.</param>
        /// <param name="incPitch">pitch increment in Radians.</param>
        public void Orbit(float incYaw, float incPitch)
        {
            //increment and clamp yaw
            yaw += incYaw;
            // Only one turn is removed per call, so an increment bigger than a full turn can leave
            // yaw outside the range of -2PI to 2PI.
            if (yaw > MathUtils.TwoPI)
                yaw -= MathUtils.TwoPI;
            else if (yaw < -MathUtils.TwoPI)
                yaw += MathUtils.TwoPI;

            //increment and clamp pitch
            pitch += incPitch;
            // Pitch is shifted by a full turn, and only once per call.
            if (pitch > MathUtils.PI)
                pitch -= MathUtils.TwoPI;
            else if (pitch < -MathUtils.PI)
                pitch += MathUtils.TwoPI;

            //update matrices to change visualization
            RecalcMatrices();
        }


        protected void RecalcMatrices()
        {
            //Orbits around the focus point
            Matrix rotation = Matrix.CreateFromYawPitchRoll(yaw, pitch, 0f);
            // Backward times distance puts the camera behind the rotated forward direction, so it
            // always faces the focus. For example, with zero angles and distance 20, the position
            // is focus + (0,0,20).
            pos = focus + rotation.Backward * distance;

            //substitute upVector at the poles
            Vector3 upVector;
            // When the position lies almost on the vertical axis through the focus, the default up
            // vector would be parallel to the view direction, so UnitZ replaces it.
            Vector3 offset = pos - focus;
            if (((offset.X * offset.X) + (offset.Z * offset.Z)) < 0.00001f)
                upVector = Vector3.UnitZ;
            else
                upVector = Vector3.UnitY;

            //update matrices
            viewMatrix = Matrix.CreateLookAt(pos, focus, upVector);
            projMatrix = Matrix.CreatePerspectiveFieldOfView(fov, aspectRatio, nearPlane, farPlane);
        }

        #endregion Funciones
    }
}
