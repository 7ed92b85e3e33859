/*
 * Orthographic camera that looks at Center from Distance units back along Direction, seeing a
 * Width by Height window. Every setter and SetCamera rebuild the inherited pos, view and
 * projection matrices, and GetRay and GetCenter map screen or corner positions to world points on
 * the plane through Center.
 */
using Microsoft.Xna.Framework;
using Shared.Utils;
using System;

namespace Shared.Graphics
{
    public class OrthographicCamera : BaseCamera
    {
        private Vector3 center = new Vector3(0, 0, 0);
        private Vector3 direction = new Vector3(0, 0, -1);
        private Vector3 up = new Vector3(0, 1, 0);

        protected float width = 1.0f;
        protected float height = 1.0f;
        protected float distance = 5000f;
        
        public OrthographicCamera()
        {
            RecalcMatrices();
        }

        public Vector3 Center
        {
            get { return center; }
            // Unlike the other setters, this recalculates even when the value is unchanged.
            set { center = value; RecalcMatrices(); }
        }

        public Vector3 Direction
        {
            get { return direction; }
            set { if (direction != value) { direction = value; RecalcMatrices(); } }
        }
        
        public Vector3 Up
        {
            get { return up; }
            set { if (up != value) { up = value; RecalcMatrices(); } }
        }

        public virtual float Width
        {
            get { return width; }
            set { if (width != value) { width = value; RecalcMatrices(); } }
        }

        public virtual float Height
        {
            get { return height; }
            set { if (height != value) { height = value; RecalcMatrices(); } }
        }

        public virtual float Distance
        {
            get { return distance; }
            set { if (distance != value) { distance = value; RecalcMatrices(); } }
        }

        /// <summary>
        /// Assigns the fields directly so the matrices are rebuilt once rather than three times.
        /// </summary>
        public void SetCamera(Vector3 center, float width, float height)
        {
            this.center = center;
            this.width = width;
            this.height = height;
            RecalcMatrices();
        }

        /// <summary>
        /// Calculate the 3D coordinates of the center of the rectangle in 3D, given the cordinates in 3D
        /// of one corner and the width and height.
        /// </summary>
        public Vector3 GetCenter(Vector3 leftUpCorner, float width, float height)
        {
            Vector3 result = leftUpCorner;
            // Direction cross Up is screen-right; with (0,0,-1) and (0,1,0) it is (1,0,0), so
            // corner (0,10,0) with width 4 and height 2 gives (2,9,0).
            Vector3 dir = Vector3.Cross(direction, up);
            dir.Normalize();
            result += (width/2.0f)*dir;
            result -= (height/2.0f)*up;
            return result;
        }

        /// <summary>
        /// Get a ray across the camera for the point of the screen represented
        /// by the params x and y.
        /// </summary>
        public Line GetRay(float xScreen, float yScreen)
        {
            Vector3 rightDir = Vector3.Cross(direction, up);
            rightDir.Normalize();
            // Screen coordinates 0 to 1 span the window from its top-left, so (0.5, 0.5) hits
            // Center and y is flipped because Up points up; xScreen 0.75 with Width 100 gives x =
            // 25.
            float x = (xScreen - 0.5f) * width;
            float y = (0.5f - yScreen) * height;
            Vector3 positionOnPlane = center + x * rightDir + y * up;

            Vector3 origin = positionOnPlane - direction * distance;
            return new Line(origin, direction);
        }

        protected void RecalcMatrices()
        {
            pos = center - distance * direction;
            viewMatrix = Matrix.CreateLookAt(pos, pos + direction, up);
            // The far plane at twice Distance puts Center midway through the visible depth; with
            // the default 5000 and Center at the origin, pos is (0,0,5000).
            projMatrix = Matrix.CreateOrthographic(width, height, 0.1f, 2.0f * distance);
        }
    }
}
