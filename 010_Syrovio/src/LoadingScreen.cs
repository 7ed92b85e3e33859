/*
 * Shows a loading screen made of a background image fitted to the window, a "Loading..." label,
 * and a progress bar driven by an ILoadingProgressMgr. The constructor works out the bar
 * rectangles from the window size. Update turns the manager's FinishPercentage into the width of
 * the filled part. Render draws the background, the bar and the controls in that order inside one
 * SpriteBatch block.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Shared.GUI2D;
using Shared.ResourceManagement;
using Shared.GameStateMachine;
using Shared.Utils;
using Shared.Graphics;

namespace Syrovio
{
    public class LoadingScreen : Screen
    {
        private Texture2D plainTexture;
        private float percentageLoaded = 0.0f;

        public const float LoadingBarCenterX = 0.5f;
        public const float LoadingBarCenterY = 0.8f;
        public const float LoadingBarSizeX = 0.8f;
        public const float LoadingBarSizeY = 0.04f;
       
        /// <summary>
        /// Full extent of the bar; it is not drawn and only serves to derive the other two
        /// rectangles.
        /// </summary>
        private Rectangle wholeBarRect = new Rectangle();
        /// <summary>
        /// The filled part of the bar. It starts one pixel wide at the bar's left edge, and Update
        /// widens it.
        /// </summary>
        private Rectangle currentRect = new Rectangle();
        private Rectangle shadowBarRect = new Rectangle();

        /// <summary>
        /// Must be set before the first Update, which reads it every frame.
        /// </summary>
        private ILoadingProgressMgr progressManager = null;

        public LoadingScreen(SyrovioSetupInfo.GameSetupInfo setupInfo, SpriteBatch spriteBatch, Rectangle windowRect, ILoadingProgressMgr progressManager) : 
            base(setupInfo.Content, setupInfo.Graphics, spriteBatch, setupInfo.InputManager, windowRect, "Loading Screen")
        {        
            this.progressManager = progressManager;
            
            string largeFontName = "Fonts/FrontendBigFont";
            ShadowTextLabel centerStartLabel = new ShadowTextLabel(this, largeFontName, "Loading...", Color.White, Color.Black, 2, new Vector2(0.5f, 0.7f), GUILocation.Center);
            AddControl(centerStartLabel);

            // barLeft and barBottom hold the bar's centre, and the half sizes are subtracted from
            // it. Example for a 1280x720 window: centre 640,576 and half sizes 512 and 14 give a
            // bar at 128,562 sized 1024x28.
            int barLeft = (int)(LoadingBarCenterX * windowRect.Width);
            int barBottom = (int)(LoadingBarCenterY * windowRect.Height);
            int barSizeX = (int)(0.5f * LoadingBarSizeX * windowRect.Width);
            int barSizeY = (int)(0.5f * LoadingBarSizeY * windowRect.Height);

            wholeBarRect = new Rectangle((int)(barLeft - barSizeX), (int)(barBottom - barSizeY),  2 * barSizeX, 2 * barSizeY);
            currentRect = new Rectangle(wholeBarRect.Left, wholeBarRect.Top, 1, wholeBarRect.Height);

            // The shadow is the bar grown on each side by about 0.5% of the window width and 0.6%
            // of its height. For 1280x720 that gives a shadow at 122,558 sized 1036x36.
            shadowBarRect = wholeBarRect;
            shadowBarRect.X -= (int)(windowRect.Width * 0.005f);
            shadowBarRect.Y -= (int)(windowRect.Height * 0.006f);
            shadowBarRect.Width += (int)(windowRect.Width * 0.01f);
            shadowBarRect.Height += (int)(windowRect.Height * 0.012f);
        }

        public override void Activate(Shared.Input.InputType inputType)
        {
            base.Activate(inputType);
            
            // Reset so a reactivated screen shows an empty bar until the next Update.
            percentageLoaded = 0.0f;
        }

        public float PercentageLoaded
        {
            get { return percentageLoaded; }
            // Clamped to 0..1 so the filled width never exceeds the bar.
            set { percentageLoaded = MathHelper.Clamp(value, 0.0f, 1.0f); }
        }

        public ILoadingProgressMgr ProgressManager
        {
            get { return progressManager; }
            set { progressManager = value; }
        }

        public override void LoadResources()
        {
            base.LoadResources();

            try
            {
                BackgroundImage = ContentManager.Load<Texture2D>("Frontend/LoadingScreen/LoadingScreen");

                // The plain texture is shared, so it is created only if it does not exist yet.
                if (PlainColorTexture.PlainTexture == null)
                {
                    PlainColorTexture.CreatePlainTexture(GraphicsDevice);
                }
                plainTexture = PlainColorTexture.PlainTexture;
            }
            catch (Exception e)
            {
                // Failures are logged, not rethrown. If the plain texture was not obtained,
                // plainTexture stays null and Render skips the bar.
                Log.WriteLine("Error loading assets for the Loading Screen!?");
                Log.WriteLine(e.ToString());                                
            }
        }

        public override void Update(float elapsedInSecs)
        {
            base.Update(elapsedInSecs);

            // FinishPercentage is on a 0-100 scale. Example: 50 gives 0.5, so the filled width is
            // 1 + 512 = 513 on a 1024-pixel bar. The added 1 keeps at least one pixel visible.
            PercentageLoaded = ((float)progressManager.FinishPercentage / 100.0f);
            currentRect.Width = 1 + (int)(wholeBarRect.Width * (percentageLoaded));
        }

        public override void Render(float elapsedInSecs)
        {
            SpriteBatch.Begin();
            RenderBackground(elapsedInSecs);
            if (plainTexture != null)
            {
                // Black shadow first, then the white fill on top, so the shadow shows as a border
                // around the fill and as the unfilled remainder.
                SpriteBatch.Draw(plainTexture, shadowBarRect, Color.Black);
                SpriteBatch.Draw(plainTexture, currentRect, Color.White);
            }
            foreach (IControl control in Controls)
            {
                control.Render(elapsedInSecs);
            }            
            SpriteBatch.End();
        }

        protected override void RenderBackground(float elapsedInSecs)
        {
            float aspectRatio = (float)BackgroundImage.Width / (float)BackgroundImage.Height;

            float windowAspectRatio = (float)WindowRect.Width / (float)WindowRect.Height;

            Rectangle destRect = WindowRect;

            // Within 0.01 the image stretches over the whole window. Otherwise the axis with extra
            // room is shrunk and the image is centred along it.
            if (Math.Abs(windowAspectRatio - aspectRatio) > 0.01f)
            {
                // decide which one to shrink...
                if (windowAspectRatio > aspectRatio)
                {
                    // shrink Width                    
                    destRect.Width = (int)(aspectRatio* (float)destRect.Height);
                    destRect.X = (WindowRect.Width - destRect.Width) / 2;
                }
                else
                {
                    // shrink height
                    destRect.Height = (int)(((float)destRect.Width) * (1.0f / aspectRatio));
                    // Example: a 1920x1080 image in a 1024x768 window gives height 576 and Y 96.
                    destRect.Y = (WindowRect.Height - destRect.Height) / 2;
                }
            }
            
            SpriteBatch.Draw(BackgroundImage, destRect, BackgroundImageColorMask);
        }
    }
}
