/*
 * Draws text at a 3D point by projecting it through a camera into viewport pixels and writing the
 * string there with a SpriteBatch. Callers bracket RenderText with Begin and End, and
 * renderManagerReady tracks that pairing so a second Begin, or an End without Begin, fails a debug
 * assertion; RenderText itself does not check it.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Shared.Graphics
{
    #region Public Structures
    public struct Text3DDescriptor
    {
        public string text;
        public Vector3 position;
        public SpriteFont font;
        public Color color;
        public BaseCamera camera;

        public Text3DDescriptor(string text, Vector3 pos, SpriteFont font, Color color, BaseCamera camera)
        {
            this.text = text;
            this.position = pos;
            this.font = font;
            this.color = color;
            this.camera = camera;
        }
    }
    #endregion

    public class Text3DRenderManager
    {
        GraphicsDevice graphics;
        int RenderTargetWidth;
        int RenderTargetHeight;
        RenderTarget2D renderTarget = null;
        SpriteBatch spriteBatch = null;
        public GraphicsDevice Graphics
        {
            get { return graphics; }
        }
        bool renderManagerReady = false;
        public bool RenderManagerReady
        {
            get { return renderManagerReady; }
        }
        public Text3DRenderManager(GraphicsDevice graphics)
        {
            this.graphics = graphics;
            spriteBatch = new SpriteBatch(graphics);
            RenderTargetWidth = graphics.Viewport.Width;
            RenderTargetHeight = graphics.Viewport.Height;

            // This assertion fires on every construction in debug builds, marking the class as
            // deprecated; release builds skip it.
            System.Diagnostics.Debug.Assert(false, "Deprecated!");
        }

        public void Begin()
        {
            System.Diagnostics.Debug.Assert(!renderManagerReady, "Trying to begin the render manager while it's already started");
            
            renderManagerReady = true;
            // spriteBatch is created in the constructor and is used by Begin, End and RenderText.
            spriteBatch.Begin();
        }

        public void End()
        {
            System.Diagnostics.Debug.Assert(renderManagerReady, "Trying to end the render manager when it isn't already started");

            spriteBatch.End();
            renderManagerReady = false;
        }

        public void RenderText(Text3DDescriptor desc)
        {
            // Project the 3D position to the 2D screen point
            Vector3 proj = graphics.Viewport.Project(
                desc.position,
                desc.camera.ProjMatrix, desc.camera.ViewMatrix, Matrix.Identity);

            // Render the 2D string at that position
            float scale = 1.0f;
            Vector2 position = new Vector2(proj.X, proj.Y);
            // The zero origin puts the text's top-left corner at the projected point. Depth goes
            // in as layer depth, but the parameterless Begin draws in call order, so it does not
            // reorder text.
            spriteBatch.DrawString(
                desc.font,
                desc.text,
                position,
                desc.color,
                0, Vector2.Zero, scale, SpriteEffects.None,
                proj.Z);
        }
    }
}
