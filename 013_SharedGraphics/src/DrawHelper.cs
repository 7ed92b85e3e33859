using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared.Utils;

namespace Shared.Graphics
{
    #region Public Structures
    public struct Line3DDesc
    {
        /// <summary>
        /// The two endpoints of the segment, in world space.
        /// </summary>
        public Vector3 iniPos, endPos;
        public Color color;

        public Line3DDesc(Vector3 iniPos, Vector3 endPos, Color color)
        {
            this.iniPos = iniPos;
            this.endPos = endPos;
            this.color = color;
        }
    }

    public struct Line2DDesc
    {
        public Vector2 iniPos, endPos;
        public Color color;

        public Line2DDesc(Vector2 iniPos, Vector2 endPos, Color color)
        {
            this.iniPos = iniPos;
            this.endPos = endPos;
            this.color = color;
        }
    }

    public struct PosText2DDesc
    {
        public Vector2 pos;
        public string str;
        public Color color;

        public PosText2DDesc(Vector2 pos, string str, Color color)
        {
            this.pos = pos;
            this.str = str;
            this.color = color;
        }

        public PosText2DDesc(Vector2 pos, string str)
        {
            this.pos = pos;
            this.str = str;
            // Text given no color is drawn in white.
            this.color = Color.White;
        }
    }

    public struct TriangleDesc
    {
        public Vector3 p0;
        public Vector3 p1;
        public Vector3 p2;
        public Color color;

        public TriangleDesc(Vector3 p0, Vector3 p1, Vector3 p2, Color color)
        {
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
            this.color = color;
        }
    }

    public struct Triangle2DDesc
    {
        public Vector2 p0;
        public Vector2 p1;
        public Vector2 p2;
        public Color color;

        public Triangle2DDesc(Vector2 p0, Vector2 p1, Vector2 p2, Color color)
        {
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
            this.color = color;
        }
    }

    public struct OBBoxDesc
	{
		/// <summary>
		/// The box size along each of its local axes, before transform is applied.
		/// </summary>
		public Vector3 dimensions;
        /// <summary>
        /// Rotation and translation that place the box in the world.
        /// </summary>
        public Matrix transform;
		public Color color;

		// Supported constructors
        public OBBoxDesc(Vector3 center, Matrix orientation, Vector3 dimensions, Color col)
        {
            transform = orientation;
			// Setting Translation overwrites the fourth row, so any translation already in
			// orientation is replaced by center.
			transform.Translation = center;
            this.dimensions = dimensions;
            color = col;
        }

        public OBBoxDesc(Matrix transform, Vector3 dimensions, Color col)
        {
            this.transform = transform;
            this.dimensions = dimensions;
            color = col;
        }

        public OBBoxDesc(Vector3 center, Quaternion orientation, Vector3 dimensions, Color col)
        {
			// The rotation matrix from the quaternion has zero translation, so center becomes the
			// only offset.
			transform = Matrix.CreateFromQuaternion(orientation);
			transform.Translation = center;
            this.dimensions = dimensions;
            color = col;
        }		
    }
    #endregion
}
