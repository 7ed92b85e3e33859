/*
 * Draws the assigned texture on a single quad after the base update. The projection matrix is
 * pushed, set to identity and popped afterwards, so the quad's corners at -1 and 1 pass through no
 * projection. Texture coordinate t = 0 sits at the top edge (y = 1).
 */
using OpenTK.Graphics.OpenGL;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
    /// <summary>
    /// An effect that paints into a BitmapTexture; Update draws the texture over the whole view.
    /// </summary>
    public abstract class Base2DFx : BaseFx
    {
        public BitmapTexture Texture;

        public Base2DFx(DemoContext context, BitmapTexture texture) : base(context)
        {
            Texture = texture;
        }

        public override void Update(long t)
        {
            base.Update(t);
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, Texture.ID);
            GL.Begin(PrimitiveType.Quads);
            GL.Color4(1f, 1f, 1f, 1f);
            GL.TexCoord2(0, 1); GL.Vertex3(-1, -1, 0);
            GL.TexCoord2(1, 1); GL.Vertex3(1, -1, 0);
            GL.TexCoord2(1, 0); GL.Vertex3(1, 1, 0);
            GL.TexCoord2(0, 0); GL.Vertex3(-1, 1, 0);
            GL.End();
            GL.Disable(EnableCap.Texture2D);
            GL.PopMatrix();
            // Whatever mode was active before Update, Modelview is the current matrix mode when it
            // returns.
            GL.MatrixMode(MatrixMode.Modelview);
        }
    }
}
