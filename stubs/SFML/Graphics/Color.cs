// Stand-in for SFML.Net 1.6 SFML.Graphics.Color: an RGBA colour of bytes.
namespace SFML.Graphics
{
    public struct Color
    {
        public byte R, G, B, A;

        public Color(byte red, byte green, byte blue) : this(red, green, blue, 255) { }
        public Color(byte red, byte green, byte blue, byte alpha) { R = red; G = green; B = blue; A = alpha; }
        public Color(Color color) : this(color.R, color.G, color.B, color.A) { }

        /// <summary>
        /// Lacks SFML's Blue and Magenta.
        /// </summary>
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Green = new Color(0, 255, 0);
        public static readonly Color Yellow = new Color(255, 255, 0);
        public static readonly Color Cyan = new Color(0, 255, 255);
    }
}
