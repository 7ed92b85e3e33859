using System;

namespace TalnoNo
{
    /// <summary>
    /// Integer 2D point (tiles, screen pixels). A class, so callers can hand back null for
    /// "no point" and change X and Y in place.
    /// </summary>
    [Serializable]
    public class Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Point operator +(Point a, Point b)
        {
            return new Point(a.X + b.X, a.Y + b.Y);
        }

        public override string ToString()
        {
            return string.Format("{0},{1}", X, Y);
        }
    }
}
