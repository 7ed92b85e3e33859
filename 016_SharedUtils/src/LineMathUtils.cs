/*
 * Computes a point's distance to a 3D line and where a Line crosses a Plane.
 */
using System;

using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    public class LineMathUtils
    {
        /// <summary>
        /// Exact axis directions, either sign, take shortcuts that drop the coordinate along the
        /// axis; any other direction, even a near-axis one, uses |unit dir × (point - linePos)|.
        /// </summary>
        public static float DistToLine(Vector3 point, Vector3 linePos, Vector3 lineDir)
        {
            // We have the following optimizations: vertical/horizontal lines
            if (lineDir == Vector3.UnitY || lineDir == -Vector3.UnitY)
            {
                float dx = point.X - linePos.X;
                float dz = point.Z - linePos.Z;

                return (float)Math.Sqrt(dx * dx + dz * dz);
            } else if (lineDir == Vector3.UnitX || lineDir == -Vector3.UnitX)
            {
                float dy = point.Y - linePos.Y;
                float dz = point.Z - linePos.Z;

                return (float)Math.Sqrt(dy * dy + dz * dz);
            } else if (lineDir == Vector3.UnitZ || lineDir == -Vector3.UnitZ)
            {
                float dx = point.X - linePos.X;
                float dy = point.Y - linePos.Y;

                return (float)Math.Sqrt(dx * dx + dy * dy);
            }

            Vector3 p0ToP = point - linePos;
           
            Vector3 dn = lineDir;
            dn.Normalize();

            return Vector3.Cross(dn, p0ToP).Length();
        }
        
        public static bool Intersect(Line line, Plane plane, out float? t, out Vector3? pos)
        {
            t = null;
            pos = null;

            float cosAn = Vector3.Dot(line.Dir, plane.Normal) / line.Dir.Length();

            // Directions within the 0.0001 cosine threshold of lying in the plane count as no hit,
            // leaving t and pos null.
            if (Math.Abs(cosAn) > 0.0001f)
            {
                // Substitutes P0 + t * Dir into Normal · p + D = 0; t may be negative, placing the
                // hit behind P0.
                t = -(plane.D + Vector3.Dot(plane.Normal, line.P0)) / Vector3.Dot(plane.Normal, line.Dir);

                pos = line.GetPoint(t.Value);

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
