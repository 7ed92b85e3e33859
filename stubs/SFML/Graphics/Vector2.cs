// Stand-in for SFML.Net 1.6 SFML.Graphics.Vector2: a 2D vector of floats with its operators.
namespace SFML.Graphics
{
    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        public static Vector2 operator -(Vector2 v) { return new Vector2(-v.X, -v.Y); }
        public static Vector2 operator +(Vector2 v1, Vector2 v2) { return new Vector2(v1.X + v2.X, v1.Y + v2.Y); }
        public static Vector2 operator -(Vector2 v1, Vector2 v2) { return new Vector2(v1.X - v2.X, v1.Y - v2.Y); }
        public static Vector2 operator *(Vector2 v, float x) { return new Vector2(v.X * x, v.Y * x); }
        public static Vector2 operator *(float x, Vector2 v) { return new Vector2(v.X * x, v.Y * x); }
        public static Vector2 operator /(Vector2 v, float x) { return new Vector2(v.X / x, v.Y / x); }
    }
}
