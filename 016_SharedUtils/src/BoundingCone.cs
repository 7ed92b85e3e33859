using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    /// <summary>
    /// this class represents a bounding cone, it's useful when we need to 'cut away'
    /// as much space as we can from a double cone culling method because we know for certain
    /// that the problem space is in the direction forced by the bounding cone.
    /// useful for shadow projection
    /// </summary>
    public class BoundingCone
    {
        /// <summary>
        /// the direction of the cone
        /// </summary>
        public Vector3 direction;
        /// <summary>
        /// the apex of the cone
        /// </summary>
        public Vector3 apex;
        /// <summary>
        /// the fov of the cone
        /// </summary>
        public float fovY;
        public float fovX;
        public float near;
        public float far;
        public Matrix lookAt;
        
        public BoundingCone()
        {
            // Default cone looks down +Z from the origin with zero width and a near-to-far range
            // of 0.001 to 1.
            direction = new Vector3(0, 0, 1);
            apex = Vector3.Zero;
            fovX = 0;
            fovY = 0;
            near = 0.001f;
            far = 1f;
        }

        /// <summary>
        /// Fits a cone from the apex around all corners of the boxes after they are moved by
        /// projection.
        /// </summary>
        public BoundingCone(List<BoundingBox> boxes, Matrix projection, Vector3 _apex)
        {
            // NOTE: once we apply the projection to the given boxes, apex _HAS_to be zero!!
            apex = _apex;
            Vector3 worldDir = new Vector3(0.0f, 0.0f, -1.0f);
            int k = boxes.Count;
            // With no boxes the cone faces -Z with zero width; near and far keep their default of
            // 0 and are not set.
            if (k == 0)
            {
                direction = worldDir;
                fovX = 0.0f;
                fovY = 0.0f;
                lookAt = Matrix.Identity;
                return;
            }
            
            // collect all the corners of the bounding boxes and project them
            int i, j;
            // Each box contributes exactly 8 corners, so the list is sized up front.
            List<Vector3> corners = new List<Vector3>(boxes.Count*8);
            for (i = 0; i < boxes.Count; ++i)
            {
                BoundingBox box = boxes[i];
                Vector3[] boxCorners = box.GetCorners();
                for (j = 0; j < 8; ++j)
                {
                    Vector3 v = boxCorners[j];
                    v = Vector3.Transform(v, projection);
                    corners.Add(v);
                }
            }

            // get the bounding sphere so we already roughly know the cone direction
            // also, it will be useful later when we compute the optimal direction for the cone
            // Project all points on the DP Sphere. note: it's not the bounding sphere, but is close to it.
            BoundingSphere bsphere;
            
            // The centroid of the corners stands in for the bounding sphere center; it sets the
            // cone axis, not an exact fit.
            Vector3 center = Vector3.Zero;
            float radius = 0f;
            foreach (var v in corners)
            {
                center += v;
            }
            center /= corners.Count;

            foreach (var v in corners)
            {
                radius = System.Math.Max(radius, (v - center).Length());
            }

            bsphere = new BoundingSphere(center, radius);

            // If the centroid equals the apex the direction has zero length and Normalize yields
            // NaN components.
            direction = bsphere.Center - apex;
            direction.Normalize();

            // get a vector that will be used to construct the cone lookat matrix
            Vector3 up = Vector3.UnitY;
            // When the axis is almost parallel to Y, Y cannot serve as the up vector for the
            // look-at, so Z is used instead.
            if (System.Math.Abs(Vector3.Dot(Vector3.UnitY, direction)) > 0.99f)
            {
                up = Vector3.UnitZ;
            }

            lookAt = Matrix.CreateLookAt(apex, apex + direction, up);

            // Near starts huge and far at zero so the first corner sets both; CreateLookAt views
            // down -Z, hence the negated depth.
            near = 1e+32f;
            far = 0f;
            float xx = 0f;
            float yy = 0f;
            foreach (var v in corners)
            {
                Vector3 tv = Vector3.Transform(v, lookAt);
                
                // Half-width and half-height are kept as slopes, x and y over depth; a corner at
                // the apex depth divides by zero.
                xx = System.Math.Max(xx, System.Math.Abs(tv.X / -tv.Z));
                yy = System.Math.Max(yy, System.Math.Abs(tv.Y / -tv.Z));

                near = System.Math.Min(near, -tv.Z);
                far = System.Math.Max(far, -tv.Z);
            }

            // This overload stores the arctangent of the slope, as the direction-given overload
            // does, so the fields mean the same between constructors.
            this.fovX = (float)(System.Math.Atan(xx));
            this.fovY = (float)(System.Math.Atan(yy));
        }

        /// <summary>
        /// Uses a given axis; boxes are moved by projection and the look-at in one combined matrix.
        /// </summary>
        public BoundingCone(List<BoundingBox> boxes, Matrix projection, Vector3 _apex, Vector3 _direction)
        {
            apex = _apex;
            direction = _direction;
            direction.Normalize();
            
            Vector3 up = Vector3.UnitY;
            if (System.Math.Abs(Vector3.Dot(Vector3.UnitY, direction)) > 0.99f)
            {
                up = Vector3.UnitZ;
            }

            lookAt = Matrix.CreateLookAt(apex, apex + direction, up);

            // given the computed direction find a  minimum area primitive, easier done in world space.
            float xx = 0f;
            float yy = 0f;
            near = 1e+32f;
            far = 0f;
            // XNA matrices multiply row vectors, so this applies projection first and then the
            // look-at.
            Matrix mat = projection * lookAt;

            for (int i = 0; i < boxes.Count; ++i)
            {
                BoundingBox box = boxes[i];
                Vector3[] points = box.GetCorners();
                foreach (var pv in points)
                {
                    Vector3 pvv = pv;
                    pvv = Vector3.Transform(pvv, mat);
                    
                    // Depth is negated for near and far, since the look-at views down -Z and
                    // points in front of the apex have negative Z.
                    xx = System.Math.Max(xx, System.Math.Abs(pvv.X / pvv.Z));
                    yy = System.Math.Max(yy, System.Math.Abs(pvv.Y / pvv.Z));

                    near = System.Math.Min(near, -pvv.Z);
                    far = System.Math.Max(far, -pvv.Z);
                }
            }
            fovX = (float)System.Math.Atan(xx);
            fovY = (float)System.Math.Atan(yy);
        }

        /// <summary>
        /// Same fit as the box overload, but over single points.
        /// </summary>
        public BoundingCone(List<Vector3> points, Matrix projection, Vector3 _apex)
        {
            // NOTE: once we apply the projection to the given boxes, apex _HAS_to be zero!!
            apex = _apex;
            Vector3 worldDir = new Vector3(0.0f, 0.0f, -1.0f);
            int k = points.Count;
            if (k == 0)
            {
                direction = worldDir;
                fovX = 0.0f;
                fovY = 0.0f;
                lookAt = Matrix.Identity;
                return;
            }
            
            // collect all the given points and project them
            List<Vector3> corners = new List<Vector3>(points.Count);
            foreach (var p in points)
            {
                Vector3 v = p;
                v = Vector3.Transform(v, projection);
                corners.Add(v);
            }

            // get the bounding sphere so we already roughly know the cone direction
            // also, it will be useful later when we compute the optimal direction for the cone
            // Project all points on the DP Sphere. note: it's not the bounding sphere, but is close to it.
            BoundingSphere bsphere;
            
            Vector3 center = Vector3.Zero;
            float radius = 0f;
            foreach (var v in corners)
            {
                center += v;
            }
            center /= corners.Count;

            foreach (var v in corners)
            {
                radius = System.Math.Max(radius, (v - center).Length());
            }

            bsphere = new BoundingSphere(center, radius);

            direction = bsphere.Center - apex;
            direction.Normalize();

            // get a vector that will be used to construct the cone lookat matrix
            Vector3 up = Vector3.UnitY;
            if (System.Math.Abs(Vector3.Dot(Vector3.UnitY, direction)) > 0.99f)
            {
                up = Vector3.UnitZ;
            }

            lookAt = Matrix.CreateLookAt(apex, apex + direction, up);

            near = 1e+32f;
            far = 0f;
            float xx = 0f;
            float yy = 0f;
            foreach (var v in corners)
            {
                Vector3 tv = Vector3.Transform(v, lookAt);
                
                // As in the box overload, depth is negated for near and far, so they come out
                // with the same sign.
                xx = System.Math.Max(xx, System.Math.Abs(tv.X / tv.Z));
                yy = System.Math.Max(yy, System.Math.Abs(tv.Y / tv.Z));

                near = System.Math.Min(near, -tv.Z);
                far = System.Math.Max(far, -tv.Z);
            }

            this.fovX = (float)(System.Math.Atan(xx));
            this.fovY = (float)(System.Math.Atan(yy));
        }
    }
}
