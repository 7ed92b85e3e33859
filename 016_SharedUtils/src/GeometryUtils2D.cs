/*
 * Static 2D geometry tests: line and segment intersection, closest distance from a point to a line
 * or segment, point-in-polygon and point-in-triangle, and distances between integer points. The
 * segment versions call the line versions through GetLine and then check the resulting parameter
 * against the range 0 to 1.
 */
using System;
using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    public class GeometryUtils2D
    {    
        #region Static Methods
	    public const float EPSILON = 0.000001f;
        private const int MAX_SIDES_IN_POLYGON = 64;
        /// <summary>
        /// Shared scratch buffer: grown for polygons above 64 vertices, and concurrent calls
        /// overwrite each other.
        /// </summary>
        private static Vector3[] polygonOffsets = new Vector3[MAX_SIDES_IN_POLYGON];
         
	    /// <summary>
	    /// Computes the intersection point of the given lines
   	    /// </summary>
	    public static bool DoIntersect(Line2D a, Line2D b, out Vector2? pos)
	    {        
		    pos = null;

		    // two zero-valued lines cannot ever intersect
		    if ((a.Dir.LengthSquared() < EPSILON) 
			    || (b.Dir.LengthSquared() < EPSILON))
		    {
			    // invalid line params for intrsct
			    return false;
		    }

		    Vector2 adir = a.Dir;	
		    Vector2 bdir = b.Dir;
			adir.Normalize();
			bdir.Normalize();
		    float dot = Vector2.Dot(adir, bdir);
            // A dot product of unit vectors near ±1 means an angle of almost zero or 180 degrees,
            // so parallel and collinear lines both report no intersection.
            if (System.Math.Abs(dot) > 0.999999f)
		    {
			    // lines are either parallel or collinear, either way
			    // we can't be bothered with this
			    return false;
		    }

            if (System.Math.Abs(a.Dir.X) < EPSILON)
			{        					
                // A is pointing 90 degrees up and, 90 degree down, i.e. it's parallel to the Y axis
                float x = a.P0.X;
                // For a vertical a, the crossing lies at x = a.P0.X, and b's parameter is solved
                // from b's X coordinate.
                float t = (a.P0.X - b.P0.X ) / b.Dir.X;
                pos = new Vector2(x, b.P0.Y + t * b.Dir.Y);
            }
            else // it's safe to divide by A.Dir.x in this case
		    {		    
                float x0 = a.P0.X;
                float y0 = a.P0.Y;
                float a_x = a.Dir.X;
                float a_y = a.Dir.Y;
                float b_x = b.P0.X;
                float b_y = b.P0.Y;
                float b_dx = b.Dir.X;
                float b_dy = b.Dir.Y;
                    
                float theta;
                float t;
                // Divides by the larger of a's components to keep the quotients well scaled. theta
                // is b's parameter and t is a's parameter recovered from it. E.g. with a from
                // (0,0) along (1,1) and b from (2,0) along (0,1), the else branch gives theta = -2
                // / -1 = 2, so b.P0 + 2·b.Dir = (2,2), and t = 2.
                if (System.Math.Abs(a_x) > System.Math.Abs(a_y))
                {
                    theta = ((y0 + (b_x * a_y / a_x) - (x0 * a_y / a_x)) - b_y)
				        / (b_dy - (b_dx * a_y / a_x));				
				    t = (b_x - x0)/a_x + theta * (b_dx/a_x);
                }
                else
                {
                    theta = ((x0 + ((b_y*a_x)/a_y) - ((y0*a_x)/a_y)) - b_x)
				        / (b_dx - ((b_dy * a_x)/a_y));				
				    t = (b_y - y0 + (theta * b_dy)) / a_y;
                }
                pos = a.GetPoint(t);
            }
		    return true;
	    }
	    public static float MinDistance(Line2D l, Vector2 p, out float t)
	    {
		    Vector2 v = p - l.P0;
		    Vector2 u = l.Dir;		    
		    float len = l.Dir.Length();
		    u /= len;
			// Projects p onto the unit direction, then divides by the length so t is in units of
			// Dir; e.g. P0 (0,0), Dir (2,0) and p (1,3) give t = 0.5, foot (1,0) and distance 3.
			t = Vector2.Dot(v, u);
			t = t / len;
		    Vector2 newV = l.P0 + l.Dir * t;
		    float val = (p - newV).Length();
		    return val;
	    }

	    public static bool DoIntersect(Segment2D a, Segment2D b, out Vector2? pos)
	    {
		    if (!DoIntersect(a.GetLine(), b.GetLine(), out pos))
		    {
			    return false;
		    }
		    float at = a.GetTFromPoint(pos.Value);
		    float bt = b.GetTFromPoint(pos.Value);
		    // Both parameters must fall within 0 to 1 inclusive, so segments touching at an
		    // endpoint count as intersecting.
		    return (at >= 0.0f && at <= 1.0f && bt >= 0.0f && bt <= 1.0f);
	    }

	    public static float MinDistance(Segment2D segment, Vector2 p, out float t)
	    {
		    float d = MinDistance(segment.GetLine(), p, out t);
		    // A foot outside the segment is clamped: below 0 the distance is measured to P0, above
		    // 1 to P1, and t is updated to match.
		    if (t >= 0 && t <= 1.0f)
		    {	
			    return d;
		    }
		    else if (t < 0.0f)
		    {
			    t = 0.0f;
			    return ((p - segment.P0).Length());
		    }
		    t = 1.0f;
		    return ((p - segment.P1).Length());
	    }

        public static bool PointInPolygon(Vector2 pos, Vector2[] polygon)
        {

            if (polygon.Length < 3)
            {
                return false;
            }

            if (polygon.Length > polygonOffsets.Length)
            {
                polygonOffsets = new Vector3[polygon.Length];
            }

            // Offsets are stored with Z = 0 so the Z of a cross product gives the signed turn of
            // each vertex pair around pos.
            for (int i = 0; i < polygon.Length; ++i)
            {
                Vector2 v = polygon[i] - pos;
                polygonOffsets[i] = new Vector3(v.X, v.Y, 0.0f);
            }

            Vector3 pv = Vector3.Cross(polygonOffsets[0], polygonOffsets[1]);
            float s = pv.Z;
            bool result = true;

            // pos is inside when every consecutive pair, including last-to-first, turns the same
            // way. Zero products are accepted, so points on an edge pass, and the test holds for
            // convex polygons of either winding. E.g. the square (0,0),(1,0),(1,1),(0,1) with pos
            // (0.5,0.5) gives Z = 0.5 for every pair, so it returns true.
            for (int j = 1; j < polygon.Length && result != false; ++j)
            {
                int k = (j + 1) % polygon.Length;
                pv = Vector3.Cross(polygonOffsets[j], polygonOffsets[k]);
                // If earlier pairs gave zero, the first nonzero product becomes the reference
                // sign.
                if (s == 0f)
                {
                    s = pv.Z;
                }
                result = (s * pv.Z >= 0f);
            }
            return result;
        }

        
	    public static bool PointInTriangle(Vector2 pos, Vector2 a, Vector2 b, Vector2 c)
	    {        
		    Vector2 v0 = b - a;
		    Vector2 v1 = c - a;
		    Vector2 v2 = pos - a;
		    float dot00 = Vector2.Dot(v0, v0);	    
		    float dot01 = Vector2.Dot(v0, v1);	    
		    float dot02 = Vector2.Dot(v0, v2);	   
		    float dot11 = Vector2.Dot(v1, v1);	    
		    float dot12 = Vector2.Dot(v1, v2);	    
		    float invDeter = 1.0f / (dot00 * dot11 - dot01 * dot01);
		    // u and v are pos's barycentric weights along b - a and c - a. Inside means both are
		    // nonnegative and sum to at most 1, with edges included.
		    float u = (dot11 * dot02 - dot01 * dot12) * invDeter;
		    float v = (dot00 * dot12 - dot01 * dot02) * invDeter;
            
            return (u >= 0.0f) && (v >= 0.0) && (u+v <= 1.0f);
	    }
        #endregion

        #region Distance Methods
	    public static float Distance(Point a, Point b)
	    {	    
		    float diffx = a.X - b.X;
		    float diffy = a.Y - b.Y;
		    float dist2 = diffx * diffx + diffy * diffy;
		    float dist = (float)System.Math.Sqrt(dist2);
		    return dist;
	    }

        public static float DistanceSquared(Point a, Point b)
        {
            float diffx = a.X - b.X;
            float diffy = a.Y - b.Y;
            float dist2 = diffx * diffx + diffy * diffy;
            return dist2;
        }
        #endregion

    }
}
