/*
 * Wraps a SyrovioGame in the game-flow state machine. LoadContent creates a render target trimmed
 * to 16:9; Activate builds and loads a fresh game, applies difficulty settings and starts music;
 * Deactivate unhooks and unloads the game. Each frame, Update passes the elapsed seconds to the
 * game, and Render draws it into the render target before presenting it. Game, sign-in and
 * sign-out events only set the finish flags.
 */
using System;
using System.Diagnostics;

using Shared.GameStateMachine;
using SyrovioSetupInfo;
using Shared.Utils;

namespace SyrovioGame
{
    /// <summary>
    /// Game-flow state that creates a SyrovioGame on Activate and discards it on Deactivate. The
    /// WantToRestart and GoToNextLevel flags tell the state machine where to go once StateFinished
    /// is set.
    /// </summary>
    public class SyrovioGameState : SyrovioSetupInfo.SyrovioBaseState
    {
        private SyrovioGame game;
        /// <summary>
        /// Set at the end of Activate and cleared first in Deactivate; the sign-in and sign-out
        /// handlers act only while it is true.
        /// </summary>
        private bool active = false;
        private bool stateFinished = false;
        private bool contentReady = false;

        public SyrovioGameState(GameSetupInfo setupInfo)
        {
            this.setupInfo = setupInfo;

            SpriteBatch = new Microsoft.Xna.Framework.Graphics.SpriteBatch(Graphics);

            game = null;
        }

        public override bool Active
        {
            get
            {
                return active;
            }
        }

        public override bool StateFinished
        {
            get
            {
                return stateFinished;
            }
        }

        public override bool ContentReady
        {
            get
            {
                return contentReady;
            }
        }

        public bool WantToRestart
        {
            get;
            set;
        }

        public bool GoToNextLevel
        {
            get;
            set;
        }

        public SyrovioGame Game
        {
            get
            {
                return game;
            }
        }

        public override void LoadContent(ILoadingProgressMgr loadingProgressMgr)
        {
            Log.WriteLine("Game State LoadContent()");

            // Create the final render target to render the scene to
            Log.WriteLine("Creating final target to render to (independently of resolution)");
            CreateFinalRenderTarget();

            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 100f);

            Log.WriteLine("Successfully Finished Loading content for the Game State");
        }

        /// <summary>
        /// Only the setup reference is dropped here; the render target is not touched.
        /// </summary>
        public override void UnloadContent()
        {
            setupInfo = null;
        }

        public override void Activate(ILoadingProgressMgr loadingProgressMgr)
        {
            Log.WriteLine("Activating Game State");

            // Game construction reports into the 1 to 80 slice of the overall progress, and
            // loading reports into 80 to 95.
            ILoadingProgressMgr myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr,
                    1f, 80f);

            // The render-target size must be in setupInfo before SyrovioGame is built, so
            // LoadContent has to have created finalRenderTarget before Activate runs.
            setupInfo.RenderTargetWidth = finalRenderTarget.Width;
            setupInfo.RenderTargetHeight = finalRenderTarget.Height;

            Log.WriteLine("Create and Load game object");
            game = new SyrovioGame(setupInfo, myLoadingProgressMgr);

            myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr,
                80f, 95f);

            game.LoadContent();
            // The game's events are hooked only after its LoadContent has run.
            game.GameFinishedEvent += OnGameFinished;
            game.RestartLevelEvent += OnPlayLevelAgain;
            game.PlayNextLevelEvent += OnPlayNextLevel;

            // Resetting these clears the outcome of the previous round, so the state machine does
            // not act on a stale choice.
            stateFinished = false;
            WantToRestart = false;
            GoToNextLevel = false;

            UpdateDifficultySettings();

            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 95f);

            Log.WriteLine("Play in-game Music");
            SyrovioSetupInfo.MusicSelector.Instance.PlayInGameMusic();
            
            active = true;

            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 100f);

            Log.WriteLine("Finished activating Game State");
        }

        /// <summary>
        /// Unhooks before unloading. game is null afterwards, so Update and Render must not run
        /// again until the next Activate.
        /// </summary>
        public override void Deactivate(ILoadingProgressMgr loadingProgressMgr)
        {
            active = false;

            game.GameFinishedEvent -= OnGameFinished;
            game.RestartLevelEvent -= OnPlayLevelAgain;
            game.PlayNextLevelEvent -= OnPlayNextLevel;

            game.UnloadContent();
            game = null;

            Log.WriteLine("Game State Successfully Deactivated");
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            game.Update(deltaTime);
        }

        public override void Render(float timeElapsedInSecs)
        {
            // The scene is drawn into the fixed-aspect target, then the back buffer is restored
            // before the target is presented.
            Graphics.SetRenderTarget(finalRenderTarget);

            game.Render(timeElapsedInSecs);

            Graphics.SetRenderTarget(null);

            PresentFinalRenderTarget();
        }

        /// <summary>
        /// The difficulty enum, cast to int, indexes three tables. The results go into static
        /// fields, so they apply to all enemies and players until changed.
        /// </summary>
        private void UpdateDifficultySettings()
        {
            int difficulty = (int)setupInfo.User.Options.Difficulty;

            Logic.BaseEnemy.SpeedFactor = Logic.GameDifficultySettings.EnemiesSpeedFactor[difficulty];
            Logic.Player.PlayerRewindSpeed = Logic.GameDifficultySettings.RewindSpeedFactor[difficulty];
            Logic.EnemiesManager.RespawnTimeFactor = Logic.GameDifficultySettings.RespawnTimeFactor[difficulty];
        }

        protected override void CreateFinalRenderTarget()
        {
            // Trims the back-buffer size to 16:9 when the ratio differs by more than 0.01. For
            // 1280x1024 (ratio 1.25) the height becomes (int)(1280 × 9/16) = 720; for 2560x1080
            // (about 2.37) the width becomes (int)(1080 × 16/9) = 1920; 1920x1080 is kept as it
            // is.
            Debug.Assert(finalRenderTarget == null, "Trying to create the render target twice?!");

            Microsoft.Xna.Framework.Graphics.PresentationParameters pp = Graphics.PresentationParameters;

            int width = pp.BackBufferWidth;
            int height = pp.BackBufferHeight;

            float aspectRatio = (float)width / (float)height;

            // In case the aspect ratio is not as desired, adjust width or height
            float desiredAspectRatio = 16f / 9f;
            if (Math.Abs(desiredAspectRatio - aspectRatio) > 0.01f)
            {
                if (desiredAspectRatio > aspectRatio)
                {
                    height = (int)(width * (1f / desiredAspectRatio));
                }
                else
                {
                    width = (int)(height * desiredAspectRatio);
                }
            }

            finalRenderTarget = new Microsoft.Xna.Framework.Graphics.RenderTarget2D(Graphics, width, height, false,
                pp.BackBufferFormat, Microsoft.Xna.Framework.Graphics.DepthFormat.Depth24Stencil8);
        }

        // -------------------EVENT HANDLERS--------------------

        public void OnSignedIn(object sender, Microsoft.Xna.Framework.GamerServices.SignedInEventArgs args)
        {
            // Acts only for the gamer whose PlayerIndex equals the user's InputType cast to
            // PlayerIndex. The game then ends with LostControlOfGamepad and returns to the main
            // menu.
            if (active && args.Gamer.PlayerIndex == (Microsoft.Xna.Framework.PlayerIndex)User.InputType)
            {
                setupInfo.GameFinishedInfo.FinishReason = GameFinishReason.LostControlOfGamepad;
                setupInfo.GameFinishedInfo.ScreenAfterGame = ScreenAfterGame.MainMenu;

                OnGameFinished(this);
            }
        }

        public void OnSignedOut(object sender, Microsoft.Xna.Framework.GamerServices.SignedOutEventArgs args)
        {
            // Same check and outcome as OnSignedIn.
            if (active && args.Gamer.PlayerIndex == (Microsoft.Xna.Framework.PlayerIndex)User.InputType)
            {
                setupInfo.GameFinishedInfo.FinishReason = GameFinishReason.LostControlOfGamepad;
                setupInfo.GameFinishedInfo.ScreenAfterGame = ScreenAfterGame.MainMenu;

                OnGameFinished(this);
            }
        }

        /// <summary>
        /// Each of the three handlers sets stateFinished plus at most one of WantToRestart and
        /// GoToNextLevel; both false means neither a restart nor the next level.
        /// </summary>
        public void OnGameFinished(object sender)
        {
            WantToRestart = false;
            GoToNextLevel = false;
            stateFinished = true;
        }

        public void OnPlayLevelAgain(object sender)
        {
            WantToRestart = true;
            GoToNextLevel = false;
            stateFinished = true;
        }

        public void OnPlayNextLevel(object sender)
        {
            WantToRestart = false;
            GoToNextLevel = true;
            stateFinished = true;
        }
    }
}
