/*
 * Models infinite lines as a base point plus a direction, with the point at parameter t given by
 * p0 + t * dir, in 3D as a class and in 2D as a struct. Direction length is never forced to one,
 * so t counts multiples of dir unless Normalize runs first. Static helpers find the gap between
 * two lines, a shared point, and a point's projection, using EPSILON to detect parallel or
 * coplanar cases.
 */
using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    #region Line Class

    public class Line
    {
        // Attributes
        const float EPSILON = 0.000001f;
        private Vector3 p0; // parametric point? equation
        private Vector3 dir; // direction

        // Constructor
        public Line()
        {
            p0 = Vector3.Zero;
            dir = Vector3.UnitX;           
        }

        public Line(Vector3 pos, Vector3 dir)
        {
            this.p0 = pos;
            this.dir = dir;
        }

        public Vector3 P0
        {
            get { return p0; }
            set { p0 = value; }
        }

        public Vector3 Dir
        {
            get { return dir; }
            set { dir = value; }
        }

        // Methods
        public void Set(Vector3 p0, Vector3 dir)
        {
            this.p0 = p0;
            this.dir = dir;
        }

        public void Normalize()
        {
            // Near-zero directions are left as they are, since normalizing them would divide by an
            // almost zero length.
            if (dir.LengthSquared() > EPSILON)
            {
                dir.Normalize();
            }
        }

        public Vector3 GetPoint(float t)
        {
            // Example: p0 (1,0,0), dir (0,2,0) and t 1.5 give (1,3,0).
            return p0 + t * dir;
        }

        // p = p0 + t * dir
        // p.x = p0.x + t * dir.x
        public float GetDistanceInLine(Vector3 pos)
        {
            // Inverts GetPoint using the first component of dir that is not near zero, so pos is
            // assumed to lie on the line and only one of its coordinates is read; pos (1,3,0) with
            // the line above skips X and returns (3 - 0) / 2 = 1.5.
            if (System.Math.Abs(dir.X) > EPSILON)
                return (pos.X - p0.X) / dir.X;
            else if (System.Math.Abs(dir.Y) > EPSILON)
                return (pos.Y - p0.Y) / dir.Y;
            else
                return (pos.Z - p0.Z) / dir.Z;            
        }

        #region Static Methods

        // Based on page 300 from the book Fundamentals of Computer Graphics - Second Edition
        public static float MinDistance(Line a, Line b)
        {
            Vector3 c = a.p0 - b.p0;            
            Vector3 cross = Vector3.Cross(a.dir, b.dir);
           
            // Parallel lines: the gap is the part of c perpendicular to the unit direction, |n ×
            // c|.
            if (cross.LengthSquared() < EPSILON)
            {
                Vector3 n = a.dir;
                n.Normalize();
                Vector3 e = Vector3.Cross(n, c);
                float dist = e.Length();
                return dist;
            }
            else
            {    
                cross.Normalize();                
                // Skew or crossing lines: c projected onto the unit common normal; a along X
                // through the origin and b along Y through (0,0,5) give normal (0,0,1), c
                // (0,0,-5), distance 5.
                float dist = System.Math.Abs(Vector3.Dot(cross, c));                
                return dist;
            }            
        }

        public static bool DoIntersect(Line a, Line b, out Vector3? pos)
        {
            pos = null;

            Vector3 w = b.p0 - a.p0;
            
            Vector3 cross = Vector3.Cross(a.dir, b.dir);
            if (cross.LengthSquared() < EPSILON)
                return false;

            cross.Normalize();
            
            float dist = Vector3.Dot(cross, w);
            
            // A common point exists only if the base points lie in one plane across the common
            // normal; a along X from the origin and b along Y from (2,-1,0) give t 2 and pos
            // (2,0,0).
            if (System.Math.Abs(dist) < EPSILON)
            {
                // Solves a.p0 + t * a.dir = b.p0 + s * b.dir for t by crossing both sides with b.dir.
                float t = Vector3.Dot(Vector3.Cross(w, b.dir), cross) / Vector3.Dot(Vector3.Cross(a.dir, b.dir), cross);
                pos = a.p0 + a.dir * t;

                return true;
            }
            else
            {
                return false;
            }
        }

        public static float MinDistance(Line l, Vector3 p, out float t)
        {
            Vector3 p0ToP = p - l.p0;

            Vector3 dn = l.dir;
            float dirLength = l.dir.Length();            
            dn /= dirLength;
            
            t = Vector3.Dot(p0ToP, dn);
            // Dividing by |dir| twice in total leaves t in units of dir, so GetPoint(t) is the
            // foot of the perpendicular; p0 origin, dir (2,0,0), p (4,3,0) give t 2, q (4,0,0),
            // distance 3.
            t = t / dirLength;
            
            Vector3 q = l.p0 + t * l.dir;
            
            float dist = (p - q).Length();
            
            return dist;            
        }

        #endregion
        
    }

    #endregion Line Class

    #region Line2D Struct

    public struct Line2D
    {
        // Attributes
        const float EPSILON = 0.000001f;
        private Vector2 p0; // parametric point? equation
        private Vector2 dir; // direction

        // Constructor
        public Line2D(Vector2 pos, Vector2 dir)
        {
            this.p0 = pos;
            this.dir = dir;
        }

        public Vector2 P0
        {
            get { return p0; }
            set { p0 = value; }
        }

        public Vector2 Dir
        {
            get { return dir; }
            set { dir = value; }
        }

        // Methods
        public void Normalize()
        {
            if (dir.LengthSquared() > EPSILON)
            {
                dir.Normalize();
            }
        }

        public Vector2 GetPoint(float t)
        {
            return p0 + t * dir;
        }

        // p = p0 + t * dir
        // p.x = p0.x + t * dir.x
        public float GetDistanceInLine(Vector2 pos)
        {
            // Same inversion as Line.GetDistanceInLine, falling back to Y when X is near zero.
            if (System.Math.Abs(dir.X) > EPSILON)
                return (pos.X - p0.X) / dir.X;
            else
                return (pos.Y - p0.Y) / dir.Y;
        }
    }

    #endregion Line2D Struct
}
