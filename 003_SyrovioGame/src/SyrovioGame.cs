/*
 * Runs one level of the game. The constructor builds the camera, canvas, particle systems, player
 * and enemy managers and in-game UI in dependency order; LoadContent loads them and hooks UI and
 * player events, and UnloadContent unhooks and drops them in turn. Each frame, Update scales the
 * delta, checks the time-trial limit, then advances every subsystem either in sequence or by
 * handing three jobs to worker tasks and spinning until volatile flags show they are done. Render
 * draws canvas, players, enemies and particles between the HUD's off-screen pass and its
 * presentation. UI choices are passed outward through three events, and player time bonuses extend
 * the time-trial budget.
 */
using System.Diagnostics;
using Content = Microsoft.Xna.Framework.Content;

using Input = Shared.Input;

using Shared.GameStateMachine;

using Shared.Graphics;
using Shared.Particles;

namespace SyrovioGame
{
    public class SyrovioGame
    {
        private SyrovioSetupInfo.GameSetupInfo setupInfo;
        private Graphics.AlviTraCamera camera;
        private Graphics.ParticleSystemManager particleSystemManager = null;
        private Logic.Canvas canvas;
        private Logic.PlayerManager playerManager;
        private Logic.EnemiesManager enemiesManager;
        private InGameUI inGameUI;

        /// <summary>
        /// Time budget for a time-trial level, seeded from the level's TargetTime and raised by
        /// OnIncreaseTimeLeft; TimeLeft compares it against the canvas clock.
        /// </summary>
        private float timeTrialTime = 0f;

        public event GameEventDelegate GameFinishedEvent;

        public event GameEventDelegate RestartLevelEvent;

        public event GameEventDelegate PlayNextLevelEvent;

        public bool EnableDebugRender
        {
            get;
            set;
        }

        public bool DebugRenderProfiler
        {
            get;
            set;
        }

        public SyrovioSetupInfo.GameSetupInfo SetupInfo
        {
            get
            {
                return setupInfo;
            }
        }

        public Microsoft.Xna.Framework.Graphics.GraphicsDevice Graphics
        {
            get
            {
                return setupInfo.Graphics;
            }
        }

        public Microsoft.Xna.Framework.Content.ContentManager Content
        {
            get
            {
                return setupInfo.Content;
            }
        }

        public SyrovioSetupInfo.UserInfo UserInfo
        {
            get
            {
                return setupInfo.User;
            }
        }

        public Shared.Graphics.DrawHelper Drawer
        {
            get
            {
                return setupInfo.Drawer;
            }
        }

        public Shared.Input.InputManager InputManager
        {
            get
            {
                return setupInfo.InputManager;
            }
        }

        public Shared.Graphics.BaseCamera Camera
        {
            get
            {
                return camera;
            }
        }

        public Graphics.ParticleSystemManager ParticleSystemManager
        {
            get
            {
                return particleSystemManager;
            }
        }

        public Graphics.MatrixFX Matrix
        {
            get
            {
                return canvas.Matrix;
            }
        }

        public Graphics.Pond Pond
        {
            get
            {
                return canvas.Pond;
            }
        }

        public Logic.Canvas Canvas
        {
            get
            {
                return canvas;
            }
        }

        public Logic.PlayerManager PlayerManager
        {
            get
            {
                return playerManager;
            }
        }

        public Logic.EnemiesManager EnemiesManager
        {
            get
            {
                return enemiesManager;
            }
        }

        public InGameUI InGameUI
        {
            get
            {
                return inGameUI;
            }
        }

        public SyrovioSetupInfo.GameType GameType
        {
            get
            {
                return setupInfo.GameType;
            }
        }

        public float TimeElapsed
        {
            get
            {
                return canvas.Time;
            }
        }

        /// <summary>
        /// Only time-trial games count down: a 60 s target with 45 s elapsed gives 15, and after 70
        /// s it gives -10, which CheckGameFinishingConditions treats as out of time. Other game
        /// types always report 0.
        /// </summary>
        public float TimeLeft
        {
            get
            {
                if (GameType == SyrovioSetupInfo.GameType.TimeTrial)
                {
                    return timeTrialTime - TimeElapsed;
                }

                return 0f;
            }
        }

        /// <summary>
        /// Read on every Update to choose between MultiThreadUpdate and SingleThreadUpdate.
        /// </summary>
        private bool runInMultithread = false;
        public bool RunInMultithread
        {
            get
            {
                return runInMultithread;
            }
            set
            {
                runInMultithread = value;
            }
        }

        /// <summary>
        /// Construction follows dependencies: the canvas must exist before the particle manager
        /// because it supplies the CanvasInfo, and the player and enemy managers take both. The
        /// numbers passed to StartRange mark each phase's share of the reported progress.
        /// </summary>
        public SyrovioGame(SyrovioSetupInfo.GameSetupInfo setupInfo, ILoadingProgressMgr loadingProgressMgr)
        {
            Debug.Assert(setupInfo != null, "You can't initialize the game class with a null setup info!");

            this.setupInfo = setupInfo;

            ILoadingProgressMgr myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr, 0f, 10f);

            // Initialize Camera
			Microsoft.Xna.Framework.Rectangle worldRect = new Microsoft.Xna.Framework.Rectangle((int)(-0.5f * setupInfo.Level.Width),
				(int)(-0.5f * setupInfo.Level.Height), setupInfo.Level.Width, setupInfo.Level.Height);
			// The world rectangle is centred on the origin, so a level 800 wide and 600 high spans
			// x from -400 to 400 and y from -300 to 300.
			camera = new Graphics.AlviTraCamera(worldRect, setupInfo.Level.CameraZoom);

            timeTrialTime = setupInfo.Level.TargetTime;

            myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr, 10f, 30f);

            // Initialize Canvas before ParticleSystemManager
            canvas = new Logic.Canvas(setupInfo, camera);
            Graphics.CanvasInfo canvasInfo = canvas.CreateCanvasInfo();

            myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr, 30f, 50f);

            particleSystemManager = new Graphics.ParticleSystemManager(Graphics, Content, Camera, canvasInfo);

            myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr, 50f, 65f);

            playerManager = new Logic.PlayerManager(setupInfo, canvas, camera, particleSystemManager);

            myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr, 65f, 80f);

            enemiesManager = new Logic.EnemiesManager(setupInfo, canvas, camera, particleSystemManager, myLoadingProgressMgr);

            // The canvas and the managers refer to each other, so these back-references are set
            // only after both managers exist.
            canvas.PlayerManager = playerManager;
            canvas.EnemiesManager = enemiesManager;

            // The camera follows player 0, who is also the player recorded in the start metrics
            // event below.
            camera.Player = playerManager.GetPlayer(0);

            myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr, 80f, 95f);

            inGameUI = new InGameUI(this);

            myLoadingProgressMgr = NestedLoadingProgressMgr.StartRange(loadingProgressMgr, 95f, 100f);

            // The metrics singleton is created per game here and destroyed in UnloadContent.
            Logic.Metrics.MetricsManager.Create();
            Logic.Metrics.MetricsManager.Instance.AddMetricsEvent(new Logic.Metrics.StartGameEvent(setupInfo,
                playerManager.GetPlayer(0)));

            EnableDebugRender = false;
            DebugRenderProfiler = false;

            // Copies the game type into the finish info so code reading that info after the game
            // knows which mode was played.
            setupInfo.GameFinishedInfo.GameType = setupInfo.GameType;

            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 100f);
        }

        /// <summary>
        /// Canvas content loads first, and pond actors are added only after players and enemies
        /// have loaded theirs. Callbacks are hooked last, so no UI or player event reaches this
        /// object before everything is loaded. The frame counter is then reset, so frame statistics
        /// start from this point.
        /// </summary>
        public void LoadContent()
        {
            canvas.LoadContent(particleSystemManager);

            playerManager.LoadContent();

            enemiesManager.LoadContent();

            canvas.AddPondActors();

            inGameUI.LoadContent();

            RegisterCallbacks(true);

            Shared.Utils.FrameCounter.Instance.Reset();
        }

        /// <summary>
        /// Callbacks are removed first, while inGameUI and playerManager are still set, because
        /// RegisterCallbacks(false) dereferences both. Each subsystem is then unloaded and its
        /// reference cleared, so the instance cannot be used again afterwards.
        /// </summary>
        public void UnloadContent()
        {
            RegisterCallbacks(false);

            inGameUI.UnloadContent();
            inGameUI = null;

            canvas.UnloadContent();
            canvas = null;

            playerManager.UnloadContent();
            playerManager = null;

            enemiesManager.UnloadContent();
            enemiesManager = null;

            particleSystemManager.UnloadContent();
            particleSystemManager = null;

            camera.UnloadContent();
            camera = null;

            profilerRenderer = null;

            setupInfo = null;

            Logic.Metrics.MetricsManager.Destroy();
        }

        /// <summary>
        /// The same handlers are added when register is true and removed otherwise. The per-player
        /// loop relies on NumPlayers being the same at both calls, so that every player's handler
        /// is removed.
        /// </summary>
        private void RegisterCallbacks(bool register)
        {
            if (register)
            {
                inGameUI.GoBackToMenu += OnGoBackToMenu;
                inGameUI.RestartLevel += OnRestartLevel;
                inGameUI.PlayNexttLevel += OnPlayNextLevel;

                for (int i = 0; i != playerManager.NumPlayers; ++i)
                {
                    playerManager.GetPlayer(i).TimeIncreasedEvent += OnIncreaseTimeLeft;
                }
            }
            else
            {
                inGameUI.GoBackToMenu -= OnGoBackToMenu;
                inGameUI.RestartLevel -= OnRestartLevel;
                inGameUI.PlayNexttLevel -= OnPlayNextLevel;

                for (int i = 0; i != playerManager.NumPlayers; ++i)
                {
                    playerManager.GetPlayer(i).TimeIncreasedEvent -= OnIncreaseTimeLeft;
                }
            }
        }

        public void Update(float deltaTime)
        {
            // Game time runs 1.2 times faster than real time: a 1/60 s frame (about 0.0167 s)
            // becomes 0.02 s before any other scaling.
            deltaTime *= 1.2f;
            
            Shared.Utils.Profiler.Instance.StartProfiling("SyrovioGame Update()");

            // The limit is checked before the step, using the elapsed time from the previous
            // frame.
            CheckGameFinishingConditions();

            if (runInMultithread)
            {
                MultiThreadUpdate(deltaTime);
            }
            else
            {
                SingleThreadUpdate(deltaTime);
            }
            
            Shared.Utils.Profiler.Instance.EndProfiling("SyrovioGame Update()");
        }

        public void Render(float deltaTime)
        {
            Shared.Utils.Profiler.Instance.StartProfiling("SyrovioGame Render()");

            // Render HUD
            inGameUI.RenderToRenderTarget(deltaTime);

            // The HUD is drawn to its own target first. The screen is then cleared to the canvas
            // background, and the canvas, players, enemies and particles are drawn in that order,
            // so later layers cover earlier ones.
            Graphics.Clear(canvas.BackgroundColor);

            // Render entire game
            canvas.Render(deltaTime);
            playerManager.Render(deltaTime);
            // Enemies draw their power-up icons only while the UI waits for the player to start.
            bool renderPowerupIcon = inGameUI.CurrentState == global::SyrovioGame.InGameUI.State.WaitingToStart;
            enemiesManager.Render(deltaTime, renderPowerupIcon);
            particleSystemManager.Render(deltaTime);

            // Render HUD
            inGameUI.PresentHUDRenderTarget();

            Shared.Utils.Profiler.Instance.EndProfiling("SyrovioGame Render()");
        }

        /// <summary>
        /// The frame-rate line is always drawn, and the profiler overlay depends only on
        /// DebugRenderProfiler; EnableDebugRender gates just the per-subsystem debug drawing.
        /// </summary>
        public void DebugRender()
        {
            // Debug render ( framerate )
            Drawer.DrawTextLine("Frame rate = " + Shared.Utils.FrameCounter.Instance.AvgFrameRate +
                ", missed frames = " + Shared.Utils.FrameCounter.Instance.MissedFrames);

            if (DebugRenderProfiler)
            {
                profilerRenderer.Parameters.Metrics = Shared.Graphics.ProfilerMetrics.LastTime;
                profilerRenderer.Parameters.YOffset = -0.1f;
                profilerRenderer.Render(Drawer);
            }

            if (!EnableDebugRender)
            {
                return;
            }

            playerManager.DebugRender();
            enemiesManager.DebugRender();
            canvas.DebugRender();
            particleSystemManager.DebugRender(Drawer);
            inGameUI.DebugRender();
        }

        protected void CheckGameFinishingConditions()
        {
            if (GameType == SyrovioSetupInfo.GameType.TimeTrial)
            {
                // The Finished check keeps LoseGame from being called again on every later frame
                // once the game has ended.
                if (TimeLeft <= 0f && inGameUI.CurrentState != global::SyrovioGame.InGameUI.State.Finished)
                {
                    inGameUI.LoseGame();
                }
            }
        }

        /// <summary>
        /// inGameUI is updated with the raw delta, then its DeltaTimeMultiplier scales the delta
        /// used by everything else. Players only take input and move while the game is neither
        /// paused nor finished, but their AsyncUpdate always runs. Enemies and particles use the
        /// delta further scaled by the slow-down power-up multiplier: with a multiplier of 0.5,
        /// 0.02 s becomes 0.01 s. Canvas and camera use the unslowed delta.
        /// </summary>
        protected void SingleThreadUpdate(float deltaTime)
    {
            inGameUI.Update(deltaTime);

            deltaTime *= inGameUI.DeltaTimeMultiplier;

            // Stored so the worker methods of the multithreaded path read the same delta.
            lastTickDeltaTime = deltaTime;

            Shared.Utils.Profiler.Instance.StartProfiling("Update Players");
            if (!inGameUI.Paused && !inGameUI.GameFinished)
            {
                playerManager.UpdateInputs(deltaTime);
                playerManager.Update(deltaTime);
            }

            playerManager.AsyncUpdate(deltaTime);
            Shared.Utils.Profiler.Instance.EndProfiling("Update Players");

            float enemiesDeltaTime = deltaTime * enemiesManager.SlowDownPowerUpTimeMultiplier;

            enemiesManager.Update(enemiesDeltaTime);
            enemiesManager.AsyncUpdate(enemiesDeltaTime);

            canvas.Update(deltaTime);
            canvas.AsyncUpdate(deltaTime);

            camera.Update(deltaTime);

            particleSystemManager.Update(enemiesDeltaTime);
        }

        /// <summary>
        /// Mirrors the steps of SingleThreadUpdate, but the player/enemy, canvas and particle
        /// updates are queued on ParallelUtils as tasks 0 to 2 while the camera updates on the
        /// calling thread. The flags are cleared before the tasks are queued, so the wait loop
        /// cannot see a true value left from the previous frame.
        /// </summary>
        protected void MultiThreadUpdate(float deltaTime)
        {
            inGameUI.Update(deltaTime);

            deltaTime *= inGameUI.DeltaTimeMultiplier;

            lastTickDeltaTime = deltaTime;
            
            finishedUpdatingEnemies = false;
            finishedUpdatingCanvas = false;
            finishedUpdatingParticles = false;

            Shared.Utils.ParallelUtils.AddTask(UpdatePlayerAndEnemies, 0);
            Shared.Utils.ParallelUtils.AddTask(UpdateCanvas, 1);
            Shared.Utils.ParallelUtils.AddTask(UpdateParticles, 2);

            camera.Update(deltaTime);

            // Yields with Sleep(0) until all three workers have set their flags, so the
            // AsyncUpdate calls below run only after every Update has finished.
            while (!finishedUpdatingEnemies || !finishedUpdatingCanvas || !finishedUpdatingParticles)
            {
                System.Threading.Thread.Sleep(0);
            }

            playerManager.AsyncUpdate(deltaTime);
            // As in the sequential path, enemies' AsyncUpdate gets the delta with the
            // slow-down multiplier.
            enemiesManager.AsyncUpdate(deltaTime * enemiesManager.SlowDownPowerUpTimeMultiplier);
            canvas.AsyncUpdate(deltaTime);
        }

        /// <summary>
        /// Runs as task 0. It reads the delta from lastTickDeltaTime because the task takes no
        /// parameters, and it sets its flag last, so the wait covers both the player and the enemy
        /// update.
        /// </summary>
        protected void UpdatePlayerAndEnemies()
        {
            if (!inGameUI.Paused && !inGameUI.GameFinished)
            {
                playerManager.UpdateInputs(lastTickDeltaTime);
                playerManager.Update(lastTickDeltaTime);
            }
            
            float enemiesDeltaTime = lastTickDeltaTime * enemiesManager.SlowDownPowerUpTimeMultiplier;
            enemiesManager.Update(enemiesDeltaTime);
            
            finishedUpdatingEnemies = true;
        }

        protected void UpdateCanvas()
        {
            canvas.Update(lastTickDeltaTime);

            finishedUpdatingCanvas = true;
        }

        /// <summary>
        /// Particles use the same slowed delta as enemies.
        /// </summary>
        protected void UpdateParticles()
        {
            float enemiesDeltaTime = lastTickDeltaTime * enemiesManager.SlowDownPowerUpTimeMultiplier;

            particleSystemManager.Update(enemiesDeltaTime);

            finishedUpdatingParticles = true;
        }

        /// <summary>
        /// The three On handlers are hooked to inGameUI in RegisterCallbacks. Each passes the UI's
        /// request on to the subscribers of this object and does nothing when there are none.
        /// </summary>
        public void OnGoBackToMenu()
        {
            if (GameFinishedEvent != null)
            {
                GameFinishedEvent(this);
            }
        }

        public void OnRestartLevel()
        {
            if (RestartLevelEvent != null)
            {
                RestartLevelEvent(this);
            }
        }

        public void OnPlayNextLevel()
        {
            if (PlayNextLevelEvent != null)
            {
                PlayNextLevelEvent(this);
            }
        }

        /// <summary>
        /// Hooked to every player's TimeIncreasedEvent. In a time trial the bonus raises the budget
        /// directly, so 15 s left plus a 5 s bonus gives 20 s left; in other modes the bonus is
        /// ignored.
        /// </summary>
        public void OnIncreaseTimeLeft(object sender, float timeInc)
        {
            if (setupInfo.GameType == SyrovioSetupInfo.GameType.TimeTrial)
            {
                timeTrialTime += timeInc;
            }
        }

        /// <summary>
        /// These fields are shared between the calling thread and the worker tasks, hence volatile:
        /// the caller writes the delta and clears the flags, and each worker sets its own flag when
        /// done.
        /// </summary>
        private volatile float lastTickDeltaTime = 0f;
        private volatile bool finishedUpdatingEnemies = false;
        private volatile bool finishedUpdatingCanvas = false;
        private volatile bool finishedUpdatingParticles = false;

        private Shared.Graphics.ProfilerRenderer profilerRenderer = new Shared.Graphics.ProfilerRenderer();
    }
}
