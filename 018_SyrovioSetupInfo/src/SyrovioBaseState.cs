 /*
  * Abstract base for the game's states under the IGameState contract. It reaches shared services
  * such as content, graphics, input, drawing and the current user through one GameSetupInfo, so
  * SetupInfo must be assigned before any of those accessors run. Subclasses implement the loading,
  * activation, update and render steps. They can draw into one fixed-size render target at the
  * native game resolution and then call PresentFinalRenderTarget, which scales that image onto the
  * back buffer, keeping its aspect ratio with black bars where needed. The target is created once
  * by CreateFinalRenderTarget and released by DestroyRenderTargets.
  */
 using System;
using Shared.GameStateMachine;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Shared.Input;
using Shared.Graphics;
using Microsoft.Xna.Framework;

namespace SyrovioSetupInfo
{
    public abstract class SyrovioBaseState : IGameState
    {
        #region Properties
        public abstract bool Active
        {
            get;
        }

        public abstract bool StateFinished
        {
            get;
        }

        public abstract bool ContentReady
        {
            get;
        }

        /// <summary>
        /// The Content, Graphics, InputManager, Drawer and User accessors all dereference this
        /// object, so it has to be set first.
        /// </summary>
        public virtual GameSetupInfo SetupInfo
        {
            get { return setupInfo; }
            set { setupInfo = value; }
        }

        public virtual ContentManager Content
        {
            get { return setupInfo.Content; }
        }

        public virtual GraphicsDevice Graphics
        {
            get { return setupInfo.Graphics; }
        }

        public virtual InputManager InputManager
        {
            get { return setupInfo.InputManager; }
        }

        public virtual DrawHelper Drawer
        {
            get { return setupInfo.Drawer; }
        }

        public virtual UserInfo User
        {
            get { return setupInfo.User; }
            protected set { setupInfo.User = value; }
        }

        /// <summary>
        /// Only subclasses can set this, and PresentFinalRenderTarget draws with it, so a subclass
        /// must assign it before presenting.
        /// </summary>
        public virtual SpriteBatch SpriteBatch
        {
            get;
            protected set;
        }
        #endregion

        #region Methods
        public abstract void LoadContent(ILoadingProgressMgr loadingProgressMgr);
        public abstract void UnloadContent();
        public abstract void Activate(ILoadingProgressMgr loadingProgressMgr);
        public abstract void Deactivate(ILoadingProgressMgr loadingProgressMgr);
        public abstract void Update(GameTime gameTime);
        public abstract void Render(float timeElapsedInSecs);
        #endregion

        protected RenderTarget2D finalRenderTarget = null;
        protected GameSetupInfo setupInfo;

        #region Helper methods

        /// <summary>
        /// The target has no mipmaps, uses the back buffer's format and has a 24-bit depth buffer
        /// with 8-bit stencil. Pair each call with DestroyRenderTargets, which clears the field so
        /// the assert holds on the next creation.
        /// </summary>
        protected virtual void CreateFinalRenderTarget()
        {
            System.Diagnostics.Debug.Assert(finalRenderTarget == null, "Trying to create the render target twice?!");

            // let's create the final render target we want
            PresentationParameters presentationParams = Graphics.PresentationParameters;
            finalRenderTarget = new RenderTarget2D(Graphics,
                                                   GameConstants.NativeGameWidth, GameConstants.NativeGameHeight,
                                                   false, presentationParams.BackBufferFormat, DepthFormat.Depth24Stencil8);
        }

        /// <summary>
        /// Needs both the render target and SpriteBatch to exist. The destination rectangle keeps
        /// the target's aspect ratio inside the back buffer.
        /// </summary>
        protected void PresentFinalRenderTarget()
        {
            int screenWidth = Graphics.PresentationParameters.BackBufferWidth;
            int screenHeight = Graphics.PresentationParameters.BackBufferHeight;
            float origTargetAspectRatio = (float)finalRenderTarget.Width / (float)finalRenderTarget.Height;
            float aspectRatio = (float)screenWidth / (float)screenHeight;

            Rectangle dstRect;
            // Ratios within 0.01 of each other count as equal, and the image is stretched to the
            // full screen.
            if (Math.Abs(origTargetAspectRatio - aspectRatio) < 0.01f)
            {
                // the final view port has the same aspect ratio, just stretch it
                dstRect = new Rectangle(0, 0, screenWidth, screenHeight);
            }
            else if (origTargetAspectRatio > aspectRatio)
            {
                // We will draw within the aspect ratio, there will be strips at top and bottom
                float ratio = (float)screenWidth / (float)finalRenderTarget.Width;
                // For example, a 1280x720 target on a 1280x1024 screen has ratio 1.0, height 720
                // and topOffset (1024−720)/2 = 152, giving the rectangle (0, 152, 1280, 720).
                int height = (int)((ratio) * finalRenderTarget.Height);
                int topOffset = (screenHeight - height) / 2;
                dstRect = new Rectangle(0, topOffset, screenWidth, height);
            }
            else
            {
                // We will draw within the aspect ratio, there will be strips at left and right
                float ratio = (float)screenHeight / (float)finalRenderTarget.Height;
                // For example, a 1280x720 target on a 2560x1080 screen has ratio 1.5, width 1920
                // and leftOffset (2560−1920)/2 = 320, giving the rectangle (320, 0, 1920, 1080).
                int width = (int)((ratio) * finalRenderTarget.Width);
                int leftOffset = (screenWidth - width) / 2;
                dstRect = new Rectangle(leftOffset, 0, width, screenHeight);
            }

            // The clear colour is what fills the bars left around the drawn rectangle.
            Graphics.Clear(Color.Black);
            SpriteBatch.Begin();
            // The target is drawn with a vertical flip, so changing this SpriteEffects value flips
            // the whole presented frame.
            SpriteBatch.Draw(finalRenderTarget,
                             dstRect,
                             null,
                             Color.White,
                            0.0f,    //Rotation
                            Vector2.Zero,  //Origin, not used because we use no rotation
                            SpriteEffects.FlipVertically,
                            0.0f     //Z-Order (we only got coplanar images)
                        );
            SpriteBatch.End();
        }

        /// <summary>
        /// Does nothing when no target exists. Nulling the field lets CreateFinalRenderTarget run
        /// again without tripping its assert.
        /// </summary>
        protected void DestroyRenderTargets()
        {
            if (finalRenderTarget != null)
            {
                finalRenderTarget.Dispose();
                finalRenderTarget = null;
            }
        }
        #endregion
    }
}
