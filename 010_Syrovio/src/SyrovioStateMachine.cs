/*
 * Runs the game's two top-level states, the in-game state and the frontend menu, and the loading
 * screen shown between them. LoadContent builds both states and the loading screen and sets the
 * machine into loading mode; Update waits for a couple of rendered frames, then loads every shared
 * descriptor and both states' content in one blocking call and switches to the menu. From then on
 * each state change deactivates the old state, disposes graphics resources, activates the new one
 * and tells the achievements manager when a game starts or ends. The loading flag decides whether
 * Update and Render drive the active state or only the loading screen, and Syrovio reads it
 * through Loading.
 */
#region Using Statements

using System;
using System.Linq;
using System.ComponentModel;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;

using Shared.Input;
using Shared.GameStateMachine;
using Shared.Utils;

using SyrovioFrontend;
using SyrovioGame;

using SyrovioSetupInfo;

using Graphics;

using Shared.Graphics;
using Shared.Particles;

#endregion

namespace Syrovio
{
    public class SyrovioStateMachine : GameStateMachine
    {
        private Syrovio game;

		private GameSetupInfo gameSetupInfo;

		/// <summary>
		/// Handlers are attached to and detached from this worker, but the handler methods are also
		/// called directly with null arguments, so the loading work shown here runs on the calling
		/// thread.
		/// </summary>
		private BackgroundWorker worker;

		private LoadingScreen loadingScreen;
		/// <summary>
		/// True while the loading screen replaces the active state in Update and Render; Syrovio
		/// also reads it to avoid quitting and to skip profiler ticks during loading.
		/// </summary>
		private bool loading = false;

		private SyrovioGameState gameState = null;
		private SyrovioFrontendState menuState = null;
		private ILoadingProgressMgr loadingProgressMgr = null;

        private SpriteBatch loadingScreenSpriteBatch = null;
        /// <summary>
        /// Set to false once the first full resource load has run, so that load happens only once.
        /// </summary>
        private bool doingInitialLoading = true;
        /// <summary>
        /// Counts Render calls; Update holds the initial load until it exceeds 1.
        /// </summary>
        private int renderCount = 0;

        public SyrovioStateMachine(Syrovio game)
        {
            this.game = game;
        }

		public GameSetupInfo GameSetupInfo
		{
			get
			{
				return gameSetupInfo;
			}
		}

        public bool Loading
        {
            get
            {
                return loading;
            }
        }

        /// <summary>
        /// Adding gameState first and menuState second matters: LoadStatesResources addresses them
        /// as states[0] and states[1]. This must run after Syrovio.Initialize, because
        /// CreateGameSetupInfo reads the game's Drawer and InputManager.
        /// </summary>
        public override void LoadContent(ILoadingProgressMgr progressMgr)
        {            
            gameSetupInfo = CreateGameSetupInfo();                        
	    
			gameState = new SyrovioGameState(gameSetupInfo);
			menuState = new SyrovioFrontendState(gameSetupInfo);


			AddState(gameState);
			AddState(menuState);

            // Setup Loading Screen
            Rectangle loadingScreenViewport = new Rectangle(0, 0, game.GraphicsDevice.PresentationParameters.BackBufferWidth, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            loadingProgressMgr = new NestedLoadingProgressMgr();
            loadingScreen = new LoadingScreen(gameSetupInfo, new SpriteBatch(gameSetupInfo.Graphics), loadingScreenViewport, loadingProgressMgr);

			loadingScreen.LoadResources();

            loadingScreenSpriteBatch = new SpriteBatch(gameSetupInfo.Graphics);

            loading = true;
            loadingScreen.Activate(Shared.Input.InputType.Mouse);

            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(LoadStatesResources);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FinishedLoadingStatesResources);
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (!loading)
            {
                base.Update(gameTime);

                CheckActiveStateFinished();
            }
            else
            {
                loadingScreen.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

                // Requiring renderCount > 1 means Render has run at least twice in loading mode
                // before the blocking load starts, so the loading screen has a chance to reach the
                // screen first. The finishing call switches to the menu through ChangeState, which
                // already clears loading; the assignments below also stop this branch from running
                // again.
                if (doingInitialLoading && renderCount > 1)
                {
                    System.Console.WriteLine("Loading State Machine Resources...");
                    LoadStatesResources(null, null);
                    FinishedLoadingStatesResources(null, null);
                    doingInitialLoading = false;
                    loading = false;
                    System.Console.WriteLine("Finished Loading State Machine Resources!");
                }
                else
                {
                    loading = true;
                }
            }
        }

        public override void Render(float elapsedTimeInSecs)
        {
            if (!loading)
            {                
                base.Render(elapsedTimeInSecs);
            }
            else 
            {
                RenderLoadingScreenInMac();
            }
            renderCount++;
        }

        /// <summary>
        /// Lazily creates the sprite batch and loads the background texture on first use; a failed
        /// load is only printed, and the screen is drawn only when both the batch and the image
        /// exist, so frames stay blank until the image loads.
        /// </summary>
        private void RenderLoadingScreenInMac()
        {
            try
            {
                if (loadingScreenSpriteBatch == null)
                {
                    loadingScreenSpriteBatch = new SpriteBatch(gameSetupInfo.Graphics);
                }

                if (loadingScreen.BackgroundImage == null)
                {
                    // Add bg image
                    System.Console.WriteLine("Loading Background image for Loading Screen");
                    Texture2D backgroundImage = gameSetupInfo.Content.Load<Texture2D>("Frontend/LoadingScreen/LoadingScreen");
                    loadingScreen.BackgroundImage = backgroundImage;
                    System.Console.Write("Finished loading background image");
                }
            }
            catch (Exception e)
            {
                System.Console.Write("Exception!!!\n" + e.ToString());
            }
            if (loadingScreenSpriteBatch != null && loadingScreen != null && loadingScreen.BackgroundImage != null)
            {                
                loadingScreen.Render(0.0f);         
            }
            else
            {
                if (loadingScreenSpriteBatch == null)
                {
                    System.Console.WriteLine("loadingScreenSpriteBatch == null\n");
                }

                if (loadingScreen == null)
                {
                    System.Console.WriteLine("loadingScreen == null\n");
                }

                if (loadingScreen.BackgroundImage == null)
                {
                    System.Console.WriteLine("loadingScreen.BackgroundImage == null\n");
                }
            }
        }

        /// <summary>
        /// Only two states exist, so any branch after the menu check handles the game state
        /// finishing: restart takes priority over next level, and the menu is the fallback.
        /// </summary>
        protected virtual void CheckActiveStateFinished()
        {
			if (activeState.StateFinished)
			{
				if (activeState == menuState)
				{
					if (!menuState.QuitGame)
					{
						ChangeState(gameState, loadingProgressMgr);
					}
					else
					{
						game.Quit();
					}
				}
				else if (gameState.WantToRestart)
				{
					RestartCurrentState();
				}
                else if (gameState.GoToNextLevel)
                {
                    GoToNextLevel();
                }
				else
				{
					ChangeState(menuState, loadingProgressMgr);
				}
			}
        }

        /// <summary>
        /// Render target size comes from the native game constants rather than the back buffer.
        /// LevelName starts empty and is replaced by GoToNextLevel.
        /// </summary>
        public GameSetupInfo CreateGameSetupInfo()
        {
            GameSetupInfo info = new GameSetupInfo();

            info.Graphics = game.GraphicsDevice;
            info.Content  = game.Content;
            info.Drawer = game.Drawer;
            info.InputManager = game.InputManager;
            info.RenderTargetWidth = GameConstants.NativeGameWidth;
            info.RenderTargetHeight = GameConstants.NativeGameHeight;

            info.NumPlayers = 1;

            info.LevelName = "";

            return info;
        }

        /// <summary>
        /// Passing the active state to ChangeState deactivates and reactivates it; for the game
        /// state this also reports a finished game and then a new one to the achievements manager.
        /// </summary>
        protected void RestartCurrentState()
        {
            ChangeState(activeState, loadingProgressMgr);
        }

        protected void GoToNextLevel()
        {
            LevelManager levelManager = LevelManager.Instance;

            int currentLevelIndex = levelManager.GameLevels.IndexOf(this.gameSetupInfo.Level);
            // Despite its name this holds the last valid index. With 5 levels it is 4: index 3
            // moves to level 4, while index 4 (the last) or -1 (current level not found) returns
            // to the menu.
            int numLevels = levelManager.GameLevels.Count - 1;

            if (currentLevelIndex < 0 || currentLevelIndex >= numLevels)
            {
                ChangeState(menuState, loadingProgressMgr);
            }
            else
            {
                this.gameSetupInfo.LevelName = levelManager.GameLevels[currentLevelIndex + 1].Name;
                ChangeState(gameState, loadingProgressMgr);
            }
        }

		public override void ChangeState(IGameState newActiveState, ILoadingProgressMgr loadingProgressMgr)
		{
			// Load achievements only once
			if (!AchievementsManager.Instance.AchievementsReady)
			{
				AchievementsManager.Instance.Load();
			}

			// Reported before Deactivate runs, while gameState.Game still belongs to the game that
			// just ended.
			if (activeState == gameState)
			{				
				AchievementsManager.Instance.NotifyGameFinished(gameState.Game);
			}

            if (activeState != null)
            {
                activeState.Deactivate(loadingProgressMgr);
            }

			System.Diagnostics.Debug.Assert((newActiveState == null || states.Contains(newActiveState)), "The new state doesn't belong to the state machine!");

			activeState = newActiveState;

			// Runs on every switch, including a switch to null, so the incoming state must create
			// its graphics resources again in Activate.
			gameSetupInfo.Graphics.DisposeAllResrouces();

            // With a null target nothing is activated and activeState stays null, which makes
            // Syrovio quit on its next Update once loading is false.
            if (activeState != null)
            {
                loading = true;
                loadingScreen.Activate(Shared.Input.InputType.Mouse);

                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(ActivateNewState);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(NewStateFinishedActivating);
                ActivateNewState(null, null);
                NewStateFinishedActivating(null, null);
            }
		}        


        public void ActivateNewState(object sender, DoWorkEventArgs e)
        {
            activeState.Activate(loadingProgressMgr);
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegates compare equal by target and
        /// method. Achievements are told a game is starting only after the game state has finished
        /// activating.
        /// </summary>
        public void NewStateFinishedActivating(object sender, RunWorkerCompletedEventArgs e)
        {
            loadingScreen.Deactivate();

            worker.DoWork -= new DoWorkEventHandler(ActivateNewState);
            worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(NewStateFinishedActivating);
            loading = false;

			// Report Achievements	
			if (activeState == gameState)
			{
				AchievementsManager.Instance.NotifyGameStarting(gameState.Game);
			}
        }

        /// <summary>
        /// Progress is split into fixed bands: LoadDescManagers reports up to 35 percent,
        /// gameState's content gets the 40 to 45 range, menuState's content gets 45 to 100, and 100
        /// is reported at the end.
        /// </summary>
        public void LoadStatesResources(object sender, DoWorkEventArgs e)
        {
            LoadDescManagers();

            // Call LoadAssets for each State
			
			// Load resources separately according to loading time in each state	
			ILoadingProgressMgr levelLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr,
				40.0f, 45.0f);
			states[0].LoadContent(levelLoadingProgressMgr);

			levelLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr,
				45.0f, 100.0f);
            states[1].LoadContent(levelLoadingProgressMgr);

			NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 100.0f);
        }

        /// <summary>
        /// Ends the initial load by switching to the menu, then closes the profiler tick that
        /// covered all the loading and prints the profiler results.
        /// </summary>
        public void FinishedLoadingStatesResources(object sender, RunWorkerCompletedEventArgs e)
        {
            loadingScreen.Deactivate();

            worker.DoWork -= new DoWorkEventHandler(LoadStatesResources);
            worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(FinishedLoadingStatesResources);

			ChangeState(menuState, loadingProgressMgr);

            Profiler.Instance.TickFinished();

            Profiler.Instance.LogProfilerToTTY();
        }

        private void LoadDescManagers()
        {
            Profiler.Instance.StartProfiling("Load Logic Desc Managers", Color.LightBlue);

			// PondDesc is the only type passed to the particle descriptor manager.
			Type[] graphicsTypes = { typeof(PondDesc) };
			ParticleSystemDescManager.Instance.Load(graphicsTypes);
            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 5.0f);

            EnemyDescManager.Instance.LoadEnemyDescs();
            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 10.0f);

            LevelManager.Instance.LoadLevels();
            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 15.0f);
            
            LevelManager.Instance.LoadLevelImages(game.Content);

			NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 20.0f);

            PlainColorTexture.CreatePlainTexture(game.GraphicsDevice);

			NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 25.0f);

            SharedMegaTextures.GenerateSharedMegaTextures(game.GraphicsDevice);

            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 35.0f);

            // Player setup is loaded last and stored on the shared setup info that both states
            // were built with.
            gameSetupInfo.PlayerSetupInfo = PlayerSetupInfo.LoadPlayerInfo();

            Profiler.Instance.EndProfiling("Load Logic Desc Managers");
        }
    }
}
