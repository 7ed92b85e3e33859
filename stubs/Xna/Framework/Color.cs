// Stand-in for the in-house XNA port: Microsoft.Xna.Framework.Color (8-bit RGBA as XNA 4.0, the named colours the code uses).
using System;

namespace Microsoft.Xna.Framework
{
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        byte r, g, b, a;

        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a)
        {
            this.r = ClampByte(r); this.g = ClampByte(g); this.b = ClampByte(b); this.a = ClampByte(a);
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public Color(float r, float g, float b, float a)
        {
            this.r = FromFloat(r); this.g = FromFloat(g); this.b = FromFloat(b); this.a = FromFloat(a);
        }

        public Color(Vector3 v) : this(v.X, v.Y, v.Z, 1f) { }
        public Color(Vector4 v) : this(v.X, v.Y, v.Z, v.W) { }

        public byte R { get { return r; } set { r = value; } }
        public byte G { get { return g; } set { g = value; } }
        public byte B { get { return b; } set { b = value; } }
        public byte A { get { return a; } set { a = value; } }

        /// <summary>Packed as XNA does: R in the low byte, A in the high byte.</summary>
        uint PackedValue { get { return (uint)(r | (g << 8) | (b << 16) | (a << 24)); } }

        public Vector3 ToVector3() { return new Vector3(r / 255f, g / 255f, b / 255f); }
        public Vector4 ToVector4() { return new Vector4(r / 255f, g / 255f, b / 255f, a / 255f); }

        public static Color Lerp(Color value1, Color value2, float amount)
        {
            amount = MathHelper.Clamp(amount, 0f, 1f);
            return new Color((int)(value1.r + (value2.r - value1.r) * amount), (int)(value1.g + (value2.g - value1.g) * amount),
                             (int)(value1.b + (value2.b - value1.b) * amount), (int)(value1.a + (value2.a - value1.a) * amount));
        }

        public static Color operator *(Color value, float scale)
        {
            return new Color((int)(value.r * scale), (int)(value.g * scale), (int)(value.b * scale), (int)(value.a * scale));
        }

        public static bool operator ==(Color x, Color y) { return x.PackedValue == y.PackedValue; }
        public static bool operator !=(Color x, Color y) { return x.PackedValue != y.PackedValue; }

        public bool Equals(Color other) { return this == other; }
        public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
        public override int GetHashCode() { return (int)PackedValue; }
        public override string ToString() { return "{R:" + r + " G:" + g + " B:" + b + " A:" + a + "}"; }

        static byte ClampByte(int v) { return (byte)(v < 0 ? 0 : (v > 255 ? 255 : v)); }
        static byte FromFloat(float v) { return ClampByte((int)Math.Round(MathHelper.Clamp(v, 0f, 1f) * 255f)); }

        public static Color Transparent { get { return new Color(0, 0, 0, 0); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Gray { get { return new Color(128, 128, 128); } }
        public static Color LightGray { get { return new Color(211, 211, 211); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color DarkRed { get { return new Color(139, 0, 0); } }
        public static Color Green { get { return new Color(0, 128, 0); } }
        public static Color LightGreen { get { return new Color(144, 238, 144); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }
        public static Color DarkBlue { get { return new Color(0, 0, 139); } }
        public static Color LightBlue { get { return new Color(173, 216, 230); } }
        public static Color BlueViolet { get { return new Color(138, 43, 226); } }
        public static Color Violet { get { return new Color(238, 130, 238); } }
        public static Color Lavender { get { return new Color(230, 230, 250); } }
        public static Color Magenta { get { return new Color(255, 0, 255); } }
        public static Color Pink { get { return new Color(255, 192, 203); } }
        public static Color LightPink { get { return new Color(255, 182, 193); } }
        public static Color LightCoral { get { return new Color(240, 128, 128); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }
        public static Color Orange { get { return new Color(255, 165, 0); } }
        public static Color DarkOrange { get { return new Color(255, 140, 0); } }
        public static Color OrangeRed { get { return new Color(255, 69, 0); } }
        public static Color Brown { get { return new Color(165, 42, 42); } }
    }
}
