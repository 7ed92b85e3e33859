// Stand-in for the in-house XNA port: Microsoft.Xna.Framework.Vector3 (real maths, XNA semantics).
using System;
using System.Globalization;

namespace Microsoft.Xna.Framework
{
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 Zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 One { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 UnitX { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 UnitY { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 UnitZ { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 Up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 Backward { get { return new Vector3(0f, 0f, 1f); } }

        public float Length() { return (float)Math.Sqrt(X * X + Y * Y + Z * Z); }
        public float LengthSquared() { return X * X + Y * Y + Z * Z; }

        public void Normalize()
        {
            float inv = 1f / Length();
            X *= inv; Y *= inv; Z *= inv;
        }

        public static Vector3 Normalize(Vector3 value) { value.Normalize(); return value; }
        public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).Length(); }
        public static float DistanceSquared(Vector3 a, Vector3 b) { return (a - b).LengthSquared(); }

        /// <summary>Row vector times matrix, translation included (XNA convention).</summary>
        public static Vector3 Transform(Vector3 p, Matrix m)
        {
            return new Vector3(p.X * m.M11 + p.Y * m.M21 + p.Z * m.M31 + m.M41,
                               p.X * m.M12 + p.Y * m.M22 + p.Z * m.M32 + m.M42,
                               p.X * m.M13 + p.Y * m.M23 + p.Z * m.M33 + m.M43);
        }

        /// <summary>Row vector times the matrix's 3x3 part (no translation).</summary>
        public static Vector3 TransformNormal(Vector3 n, Matrix m)
        {
            return new Vector3(n.X * m.M11 + n.Y * m.M21 + n.Z * m.M31,
                               n.X * m.M12 + n.Y * m.M22 + n.Z * m.M32,
                               n.X * m.M13 + n.Y * m.M23 + n.Z * m.M33);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
        public static Vector3 operator *(Vector3 a, float s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }
        public static Vector3 operator *(float s, Vector3 a) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }
        public static Vector3 operator /(Vector3 a, float s) { float inv = 1f / s; return new Vector3(a.X * inv, a.Y * inv, a.Z * inv); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public bool Equals(Vector3 other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector3 && this == (Vector3)obj; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() << 1) ^ (Z.GetHashCode() << 2); }

        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return string.Format(c, "{{X:{0} Y:{1} Z:{2}}}", X.ToString(c), Y.ToString(c), Z.ToString(c));
        }
    }
}
