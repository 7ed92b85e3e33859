/*
 * Shows a splash image and a progress bar while game assets load, one step per update. Initialize
 * builds the sprites, lists the audio, counts the assets and prepares loading. Each UpdateInput
 * then runs one load step and raises the counter that Draw turns into bar width. When no loader
 * reports progress, DoneLoading either resets the options and shows a popup that calls DoneLoading
 * again (SHIFT held), or moves on to UpdateScreen. Exited disposes the SFML images and sprites
 * that Initialize created.
 */
using System;

using SFML;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    class LoadScreen : Screen
    {
        #region Constants

        /// <summary>
        /// Inner bar size in pixels. The back sprite adds 1 pixel on each side as a border.
        /// </summary>
        private const int BARWIDTH = 384;

        private const int BARHEIGHT = 8;

        #endregion


        #region Properties

        private Image blankTexture; // An image that is 1 pixel in size for drawing UI rectangles.

        private Sprite backSprite; // The background of the load bar.

        private Sprite frontSprite; // The foreground load bar drawn on top showing progress.

        private Image loadTexture; // Loading screen image.

        private Sprite loadSprite; // The sprite that contains the image

        private int totalassetcount;

        private int currentAssetcount = 0;

        #endregion


        #region Constructor

        public LoadScreen()
        {
        }

        #endregion


        #region Methods

        public override void Initialize()
        {
            Vector2 mid = Helpers.GetScreenCenter();


            //--------------------------------------------------------------------------------
            // Setup the loadscreen
            blankTexture = new Image(Helpers.ContentPath("content", "textures", "blank.png"));
            loadTexture = new Image(Helpers.ContentPath("content", "textures", "loading.jpg"));
            loadSprite = new Sprite(loadTexture);
            loadSprite.Position = mid + new Vector2(-200, -300);
            
            backSprite = new Sprite(blankTexture);
            backSprite.Width = BARWIDTH + 2;
            backSprite.Height = BARHEIGHT + 2;
            // The back sprite is offset by -1,-1 and is 2 larger in each direction, so it frames
            // the front bar by 1 pixel. Both sit 180 below screen centre, with the left edge at
            // centre minus 192.
            backSprite.Position = mid + new Vector2(0 - BARWIDTH / 2, 0 - BARHEIGHT / 2) + new Vector2(-1, -1) + new Vector2(0, 180);
            
            frontSprite = new Sprite(blankTexture);
            frontSprite.Width = 1;
            frontSprite.Height = BARHEIGHT;
            frontSprite.Position = mid + new Vector2(0 - BARWIDTH / 2, 0 - BARHEIGHT / 2) + new Vector2(0, 180);
            //--------------------------------------------------------------------------------
           
            
            // Generate a list of all songs and sound effects in the game.
            // We need to do this because SFML.Net's music loading is asynchronous,
            // therefore we can't use the typical Content.Load(name) paradigm to figure out which song is where.
            Assets.screenManager.audiomanager.GenerateListing();
            
            // Draw uses this total as the denominator of the progress fraction.
            totalassetcount = Assets.GetAssetCount();
            Assets.SetupAssets();
		}


		private void ShowResetPopup()
		{
			Assets.screenManager.audiomanager.PlaySound("cashbeep");
			Popup popup = new Popup("SETTINGS RESET", "Holding SHIFT during startup resets the video and audio settings.");
			// Closing this popup calls DoneLoading again.
			popup.doneEvent += DoneLoading;
			Assets.screenManager.AddScreen(popup);
		}

		
		/// <summary>
		/// Called after all assets are loaded.
		/// </summary>
		private void DoneLoading(object sender, EventArgs e)
		{
            if (Assets.screenManager.inputmanager.HoldShift)
            {
                // Holding SHIFT when loading ends restores the default video, audio and
                // player-count options and reapplies the window. It then shows a notice instead of
                // leaving the load screen.
                Constants.optionsData.VideoWidth = 1024;
                Constants.optionsData.VideoHeight = 768;
                Constants.optionsData.fullscreen = false;
                Constants.optionsData.isNetbookMode = false;
                Constants.optionsData.soundVolume = 100;
                Constants.optionsData.musicVolume = 100;
                Constants.optionsData.playerCount = 1;
				Assets.screenManager.ChangeAppWindow(false, null);
				ShowResetPopup();
            }
            else
            {
                StorageManager.CreateExampleMod();
                ExitScreen();
                this.ScreenManager.AddScreen(new UpdateScreen());
            }
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // One load step runs per frame, so currentAssetcount counts completed steps.
            if (LoadAsset())
            {
                ++ currentAssetcount;
            }
            else
            {
                DoneLoading(null, null);
            }
        }

        private bool LoadAsset()
        {
            // Loaders run in the order textures, fonts, sounds. A later loader is reached only
            // once the earlier ones return false, and the first true ends this step.
            if (Assets.LoadTextures())
            {
                return true;
            }
            if (Assets.LoadFonts())
            {
                return true;
            }
            if (Assets.LoadSounds())
            {
                return true;
            }
            return false;
        }

        public override void Exited()
        {
            blankTexture.Dispose();
            backSprite.Dispose();
            frontSprite.Dispose();
            loadTexture.Dispose();
            loadSprite.Dispose();
        }

        public override void Draw(float elapsedTime)
        {
            // Fill width is the loaded fraction of 384, minus 2, capped at 384. For example, 50 of
            // 100 steps gives 192 - 2 = 190 pixels.
            frontSprite.Width = (int)((float)currentAssetcount / (float)totalassetcount * BARWIDTH) - 2;
            frontSprite.Width = Math.Min(frontSprite.Width, BARWIDTH);
            frontSprite.Color = Helpers.fadeColor(new Color(188, 52, 52), Transition);
            backSprite.Color = Helpers.fadeColor(new Color(190, 190, 190), Transition);
            loadSprite.Color = Helpers.fadeColor(Color.White, Transition);
            // Drawn back to front: splash, bar border, then fill.
            ScreenManager.App.Draw(loadSprite);
            ScreenManager.App.Draw(backSprite);
            ScreenManager.App.Draw(frontSprite);
        }

        #endregion
    }
}
