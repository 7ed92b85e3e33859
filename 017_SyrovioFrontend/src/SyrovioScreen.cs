/*
 * Base for frontend screens: it records the input type each activation passes in and, when
 * rendering, draws the background scene's render target behind the screen. Render with a target
 * selects that target, then runs the base Render. RenderBackground draws the scene image stretched
 * over WindowRect and tinted by BackgroundImageColorMask, then the base background.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Shared.GUI2D;
using Shared.Input;

namespace SyrovioFrontend
{
    /// <summary>
    /// Base of the frontend screens: remembers the input type it was activated with, and draws the
    /// animated background scene (tinted by BackgroundImageColorMask) behind its controls into the
    /// final render target.
    /// </summary>
    public class SyrovioScreen : Screen
    {
        protected BackgroundScene backgroundScene;
        protected InputType activeInputType;

        public SyrovioScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager,
                             Rectangle windowRect, string name, BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, name)
        {
            this.backgroundScene = backgroundScene;
        }

        public BackgroundScene BackgroundScene
        {
            get { return backgroundScene; }
        }

        public override void Activate(InputType inputType)
        {
            // Stored before base.Activate runs, so the field already holds the new type during
            // that call.
            activeInputType = inputType;
            base.Activate(inputType);
        }

        public virtual void Render(float elapsedInSecs, RenderTarget2D finalRenderTarget)
        {
            // Setting the target first makes all drawing from Render land in finalRenderTarget;
            // XNA treats null as the back buffer.
            GraphicsDevice.SetRenderTarget(finalRenderTarget);
            Render(elapsedInSecs);
        }

        protected override void RenderBackground(float elapsedInSecs)
        {
            // With no scene or no scene target, only the base background is drawn.
            if (backgroundScene != null && backgroundScene.RenderTarget != null)
            {
                SpriteBatch.Draw(backgroundScene.RenderTarget, WindowRect, BackgroundImageColorMask);
            }
            base.RenderBackground(elapsedInSecs);
        }
    }
}
