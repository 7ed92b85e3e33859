// Stand-in for SFML.Net 1.6 SFML.Graphics.RenderWindow: the OpenTK window of SFML.Window.Window that can be
// cleared (real GL clear) and drawn to; drawing sprites and strings is a no-op.
using OpenTK.Graphics.OpenGL;
using SFML.Window;

namespace SFML.Graphics
{
    public class RenderWindow : SFML.Window.Window
    {
        public RenderWindow(VideoMode mode, string title, Styles style) : base(mode, title, style) { }

        public void Clear(Color color)
        {
            if (!IsOpened()) return;
            GL.ClearColor(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
            GL.Clear(ClearBufferMask.ColorBufferBit);
        }

        public void Draw(Drawable objectToDraw) { }
    }
}
