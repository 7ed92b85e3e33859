/*
 * Represents a plane as a unit normal and offset D satisfying Normal · p + D = 0, defaulting to y
 * = 0. Every Set overload normalizes the normal, so DistToPoint returns a signed distance,
 * positive on the side the normal faces.
 */
using System;

using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    public class Plane
    {
        // ax + by + cz + d
        // normal = (a, b, c)
        public Vector3 Normal = new Vector3(0, 1, 0);
        public float D = 0.0f;

        public Plane() { }

        public Plane(Vector3 normal) 
        {
            this.Set(normal, 0);

        }

        public Plane(Vector3 normal, float d) 
        {
            this.Set(normal, d);
        }

        public Plane(float a, float b, float c, float d)
        {
            this.Set(a, b, c, d);
        }

        public Plane(Vector3 normal, Vector3 p0)
        {
            this.Set(normal, p0);
        }

        public Plane(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            this.Set(p0, p1, p2);
        }

        #region Properties

        public float A
        {
            get { return Normal.X; }
            // The A, B and C setters change Normal without normalizing it, so distances come out
            // scaled until a Set call.
            set { Normal.X = value; }
        }

        public float B
        {
            get { return Normal.Y; }
            set { Normal.Y = value; }
        }

        public float C
        {
            get { return Normal.Z; }
            set { Normal.Z = value; }
        }

        #endregion Properties

        #region Methods

        // Special Set Methods

        public void Set(Vector3 normal, float d)
        {
            Normal = normal;
            Normal.Normalize();
            // D is stored as given, not rescaled: normal (0,2,0) with d 4 describes y = -4, not 2y
            // + 4 = 0.
            D = d;
        }

        public void Set(float a, float b, float c, float d)
        {
            Normal = new Vector3(a, b, c);
            Normal.Normalize();
            D = d;
        }

        public void Set(Vector3 normal, Vector3 p0)
        {
            Normal = normal;
            Normal.Normalize();
            // Uses the normalized Normal, so D matches the stored Normal even if normal is not
            // unit length.
            D = -Vector3.Dot(Normal, p0);
        }

        public void Set(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            var v = p1 - p0;
            var w = p2 - p0;

            // The normal follows the winding p0, p1, p2 by the right-hand rule; collinear points
            // give a zero cross product.
            Normal = Vector3.Cross(v, w);
            Normal.Normalize();

            // Example: normal (0,1,0) through (0,3,0) gives D -3, and DistToPoint of (0,5,0) is
            // then 2.
            D = -Vector3.Dot(Normal, p0);
        }

        public float DistToPoint(Vector3 pos)
        {
            return Normal.X * pos.X + Normal.Y * pos.Y + Normal.Z * pos.Z + D;
        }

        public static float DistPlaneToPoint(Plane plane, Vector3 pos)
        {
            return plane.Normal.X * pos.X + plane.Normal.Y * pos.Y + plane.Normal.Z * pos.Z + plane.D;
        }

        #endregion Methods
    }
}
