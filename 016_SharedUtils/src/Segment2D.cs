using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Shared.Utils
{
    /// <summary>
    /// Segment based on 2 points
    /// Should P0 and P1 both be considered responsible for the endpoint? Yes.
    /// t is a percentage from P0 to P1, such that GetPoint(1.0f) == P1.
    /// </summary>
    public struct Segment2D
    {
        /// <summary>
        /// Below this size the X direction counts as zero and GetTFromPoint switches to the Y axis.
        /// </summary>
        private const float EPSILON = 0.000001f;
        private Vector2 p0;
        private Vector2 p1;

        /// <summary>
        /// Constructor based on two endpoints
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="p1"></param>
        public Segment2D(Vector2 p0, Vector2 p1)
        {
            this.p0 = p0;
            this.p1 = p1;
        }

        /// <summary>
        /// Constructor based on an endpoint and a direction
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="dir"></param>
        /// <param name="length"></param>
        public Segment2D(Vector2 p0, Vector2 dir, float length)
        {
            this.p0 = p0;
            this.p1 = p0 + (length * dir);
        }

        public Vector2 P0
        {
            get
            {
                return p0;
            }

            set
            {
                p0 = value;
            }
        }

        public Vector2 P1
        {
            get
            {
                return p1;
            }

            set
            {
                p1 = value;
            }
        }

        public Vector2 Dir
        {
            get { return p1 - p0; }
        }

        /// <summary>
        /// A zero-length segment has no direction, so the result then depends on how
        /// Vector2.Normalize handles zero.
        /// </summary>
        public Vector2 DirNormalized
        {
            get { 
                Vector2 res = (p1 - p0);
                res.Normalize();
                return res;
            }
        }

        public float Length
        {
            get
            {
                return (p1 - p0).Length();
            }
        }
        /// <summary>
        /// Gets the point along the segment
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public Vector2 GetPoint(float t)
        {
            // t is not clamped, so values outside 0..1 give points on the line beyond either
            // endpoint.
            return p0 + (t * this.Dir);
        }

        /// <summary>
        /// Gets the value of t from a point.  Assumes the point is actually on the segment.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public float GetTFromPoint(Vector2 pos)
        {
            // The larger-than-epsilon X component is used so a vertical segment does not divide by
            // a near-zero X.
            Vector2 dir = this.Dir;
            if (Math.Abs(dir.X) > EPSILON)
            {
                return (pos.X - p0.X) / dir.X;
            }
            else
            {
                // If both components are below epsilon this divides by a near-zero or zero Y.
                return (pos.Y - p0.Y) / dir.Y;
            }
        }

        /// <summary>
        /// Gets the planar line equivalent to the segment.
        /// </summary>
        /// <returns></returns>
        public Line2D GetLine()
        {
            return new Line2D(p0, p1 - p0);
        }

        /// <summary>
        /// Returns the distance to a particular point, along with the closest point on the segment.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public float DistanceToPoint(Vector2 pos, out Vector2 closestPt)
        {
            // Project the position onto the segment direction
            Vector2 dir = Dir;
            float length = dir.Length();
            if (length == 0.0f)
            {
                closestPt = p0;
                return (pos - p0).Length();
            }
            // Dividing by length twice gives t as a fraction of the segment: for P0=(0,0),
            // P1=(4,0), pos=(2,3), the projection is 2 and t is 0.5.
            dir /= length;
            float clengthFromNearest = Vector2.Dot((pos - p0), dir);
            float clength = clengthFromNearest / length;
            // clamp
            clength = MathHelper.Clamp(clength, 0.0f, 1.0f);

            // Compute the closest point on the segment
            closestPt = GetPoint(clength);

            // After clamping, points past either end measure to the nearest endpoint, e.g.
            // pos=(6,0) on that segment gives distance 2 from P1.
            return (pos - closestPt).Length();
        }
    }
}
