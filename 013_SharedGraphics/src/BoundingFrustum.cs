/*
 * Holds the six planes and eight corners of a view frustum and tests bounding spheres against the
 * planes. The planes and corners come either from an XNA frustum or from a camera's
 * view-projection matrix. Initialize must run before Intersects, because the parameterless
 * constructor leaves the planes unset. Initialize(camera) loads the matrix into one static XNA
 * frustum shared by every instance and reads its corners back straight away. Each Initialize call
 * overwrites this instance's corners array.
 */
using Microsoft.Xna.Framework;
using Shared.Utils;
using Plane = Shared.Utils.Plane;

namespace Shared.Graphics
{
    public class BoundingFrustum
    {
        /// <summary>
        /// Initialize fills these through Plane.Set. Intersects treats a positive value of Normal·p
        /// + D as the outside of a plane.
        /// </summary>
        private Plane[] planes = new Plane[6];
        private Vector3[] corners = new Vector3[8];
        public Vector3[] Corners
        {
            get
            {
                return corners;
            }
        }

        public BoundingFrustum()
        {
            for (int i = 0; i < 6; i++)
                planes[i] = new Plane();
        }

        public BoundingFrustum(BaseCamera camera)
        {
            for (int i = 0; i < 6; i++)
                planes[i] = new Plane();
            Initialize(camera);
        }

        public BoundingFrustum(Microsoft.Xna.Framework.BoundingFrustum frustum)
        {
            for (int i = 0; i < 6; i++)
                planes[i] = new Plane();
            Initialize(frustum);
        }

        /// <summary>
        /// Scratch frustum that Initialize(camera) reuses so it does not allocate on each call. Its
        /// starting matrix only makes the object valid and is replaced before every use.
        /// </summary>
        private static Microsoft.Xna.Framework.BoundingFrustum sharedFrustum = new Microsoft.Xna.Framework.BoundingFrustum(Microsoft.Xna.Framework.Matrix.CreateOrthographic(1,1,1,2));

        public void Initialize(BaseCamera camera)
        {
            sharedFrustum.Matrix = camera.ViewProjMatrix;
            Initialize(sharedFrustum);
        }

        public void Initialize(Microsoft.Xna.Framework.BoundingFrustum frustum)
        {
            // XNA returns the near corners at indices 0-3 and the far corners at 4-7. The triples
            // below therefore build the near, far, left, right, top and bottom planes, in that
            // order.
            frustum.GetCorners(corners);
            planes[0].Set(corners[1],
                corners[0],
                corners[2]);

            planes[1].Set(corners[4],
                corners[5],
                corners[6]);

            planes[2].Set(corners[3],
                corners[0],
                corners[4]);

            planes[3].Set(corners[1],
                corners[2],
                corners[5]);

            planes[4].Set(corners[0],
                corners[1],
                corners[4]);

            planes[5].Set(corners[2],
                corners[3],
                corners[6]);
        }

        public bool IsInitialized()
        {
            return planes != null && corners != null;
        }

        /// <summary>
        /// Returns false only when the sphere's centre lies more than Radius beyond at least one
        /// plane. For example, with Radius 1, a distance of 1.5 to any plane gives false. All six
        /// distances are computed, with no early exit. A sphere that is not wholly beyond any
        /// single plane returns true, even near an edge or a corner.
        /// </summary>
        public bool Intersects(BoundingSphere sphere)
        {
            float distance0 = (((this.planes[0].Normal.X * sphere.Center.X) + (this.planes[0].Normal.Y * sphere.Center.Y)) + (this.planes[0].Normal.Z * sphere.Center.Z)) + this.planes[0].D;
            bool outsideAnyPlane = distance0 > sphere.Radius;

            float distance1 = (((this.planes[1].Normal.X * sphere.Center.X) + (this.planes[1].Normal.Y * sphere.Center.Y)) + (this.planes[1].Normal.Z * sphere.Center.Z)) + this.planes[1].D;
            outsideAnyPlane |= distance1 > sphere.Radius;


            float distance2 = (((this.planes[2].Normal.X * sphere.Center.X) + (this.planes[2].Normal.Y * sphere.Center.Y)) + (this.planes[2].Normal.Z * sphere.Center.Z)) + this.planes[2].D;
            outsideAnyPlane |= distance2 > sphere.Radius;

            float distance3 = (((this.planes[3].Normal.X * sphere.Center.X) + (this.planes[3].Normal.Y * sphere.Center.Y)) + (this.planes[3].Normal.Z * sphere.Center.Z)) + this.planes[3].D;
            outsideAnyPlane |= distance3 > sphere.Radius;

            float distance4 = (((this.planes[4].Normal.X * sphere.Center.X) + (this.planes[4].Normal.Y * sphere.Center.Y)) + (this.planes[4].Normal.Z * sphere.Center.Z)) + this.planes[4].D;
            outsideAnyPlane |= distance4 > sphere.Radius;

            float distance5 = (((this.planes[5].Normal.X * sphere.Center.X) + (this.planes[5].Normal.Y * sphere.Center.Y)) + (this.planes[5].Normal.Z * sphere.Center.Z)) + this.planes[5].D;
            outsideAnyPlane |= distance5 > sphere.Radius;

            return !outsideAnyPlane;
        }

    }
}
