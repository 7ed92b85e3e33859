// Stand-in for SFML.Net 1.6 SFML.Graphics.IntRect / FloatRect: rectangles given by their four edges
// (left, top, right, bottom), as in SFML 1.6.
namespace SFML.Graphics
{
    public struct IntRect
    {
        public int Left, Top, Right, Bottom;

        public IntRect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

        public int Width { get { return Right - Left; } }
        public int Height { get { return Bottom - Top; } }


    }

    public struct FloatRect
    {
        public float Left, Top, Right, Bottom;

        public FloatRect(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

        public float Width { get { return Right - Left; } }
        public float Height { get { return Bottom - Top; } }


    }
}
