/*
 * A mutable pair of integer width and height values with component-wise addition and subtraction,
 * value equality and explicit casts to Point and Vector2. It converts from Vector2 by ceiling,
 * rounding or flooring. Because it is a struct, assigning or passing a Size copies both fields.
 */
using System;
using Microsoft.Xna.Framework;

namespace Shared.GUI2D
{
    public struct Size
    {
        private int height;
        private int width;

        /// <summary>
        /// Point.X becomes the width and Point.Y the height, which mirrors the explicit cast back
        /// to Point.
        /// </summary>
        public Size(Point pt)
        {
            width = pt.X;
            height = pt.Y;
        }

        public Size(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public static readonly Size Empty = new Size(0, 0);

        #region Properties

        public int Height
        {
            get{return height;}
            set{height = value;}
        }

        /// <summary>
        /// A size is empty when either side is zero, so (0, 5) counts as empty, while a negative
        /// size such as (−3, 4) does not.
        /// </summary>
        public bool IsEmpty
        {
            get{return width == 0 || height == 0;}
        }

        public int Width
        {
            get{return width;}
            set{width = value;}
        }

        #endregion

        #region Public methods

        public static Size Add(Size sz1, Size sz2)
        {
            return new Size(sz1.width + sz2.width, sz1.height + sz2.height);
        }

        public static Size Ceiling(Vector2 value)
        {
            int w = (int)Math.Ceiling(value.X);
            int h = (int)Math.Ceiling(value.Y);
            return new Size(w, h);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Size))
            {
                return false;
            }

            Size other = (Size)obj;
            return other.width == width && other.height == height;
        }

        /// <summary>
        /// Math.Round's default mode sends midpoints to the even neighbour, so (2.5, 3.5) yields
        /// (2, 4).
        /// </summary>
        public static Size Round(Vector2 value)
        {
            int w = (int)Math.Round(value.X);
            int h = (int)Math.Round(value.Y);
            return new Size(w, h);
        }

        public static Size Subtract(Size sz1, Size sz2)
        {
            return new Size(sz1.width - sz2.width, sz1.height - sz2.height);
        }

        public override string ToString()
        {
            return "(" + width + ", " + height + ")";
        }

        /// <summary>
        /// Math.Floor rounds toward negative infinity, so (−1.5, 2.7) yields (−2, 2), not (−1, 2).
        /// </summary>
        public static Size Truncate(Vector2 value)
        {
            int w = (int)Math.Floor(value.X);
            int h = (int)Math.Floor(value.Y);
            return new Size(w, h);
        }

        /// <summary>
        /// Equal sizes get equal hashes, as Equals requires. The formula is symmetric, so (2, 3)
        /// and (3, 2) both hash to 2·3+2+3 = 11.
        /// </summary>
        public override int GetHashCode()
        {
            return width * height + width + height;
        }

        #endregion

        #region Operators

        public static Size operator -(Size sz1, Size sz2)
        {
            return new Size(sz1.width - sz2.width, sz1.height - sz2.height);
        }

        public static bool operator !=(Size sz1, Size sz2)
        {
            return sz1.width != sz2.width || sz1.height != sz2.height;
        }

        public static Size operator +(Size sz1, Size sz2)
        {
            return new Size(sz1.width + sz2.width, sz1.height + sz2.height);
        }

        /// <summary>
        /// Uses the same component test as Equals, so == and Equals always agree.
        /// </summary>
        public static bool operator ==(Size sz1, Size sz2)
        {
            return sz1.width == sz2.width && sz1.height == sz2.height;
        }

        public static explicit operator Point(Size size)
        {
            return new Point(size.width, size.height);
        }

        public static explicit operator Vector2(Size size)
        {
            return new Vector2(size.width, size.height);
        }

        #endregion
    }
}
