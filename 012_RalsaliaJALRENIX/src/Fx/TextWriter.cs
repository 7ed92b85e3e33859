/*
 * Draws a texture as a centred quad, with the projection swapped for identity during the draw, so
 * the vertices are in clip space. The quad's half-size is the texture's pixel size over a fixed
 * 640x360 reference. Example: a 320x180 texture gives x = 0.5 and y = 0.5, covering the middle
 * half of the screen each way. No texture is bound here, so the one currently bound is the one
 * drawn.
 */
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
    /// <summary>
    /// Stretches a texture across the whole scene
    /// </summary>
    public class TextWriter : BaseFx
    {
        public Texture Texture;
        public TextWriter(DemoContext context, Texture texture) : base(context)
        {
            Texture = texture;
        }

        public override void Trigger(string eventname)
        {
        }

        public override void Update(long t)
        {

            GL.MatrixMode(MatrixMode.Projection);
            // Pushed and popped so the window's perspective projection is restored for later
            // effects.
            GL.PushMatrix();
            GL.LoadIdentity();
            // would be nice to oly need to calculate this once when texture resizes....
            float x = (float)(1f / 640.0f * Texture.Width);
            float y = (float)(1f / 360.0f * Texture.Height);
            GL.Enable(EnableCap.Texture2D);
            GL.Begin(BeginMode.Quads);
            GL.Color4(1f, 1f, 1f, 1f);
            GL.TexCoord2(0, 1); GL.Vertex3(-x, -y, 0);
            GL.TexCoord2(1, 1); GL.Vertex3(x, -y, 0);
            GL.TexCoord2(1, 0); GL.Vertex3(x, y, 0);
            GL.TexCoord2(0, 0); GL.Vertex3(-x, y, 0);
            GL.End();
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
        }
    }
}
