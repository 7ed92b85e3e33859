/*
 * Builds and runs a game scene of its own, the level "FrontendScene" with zero players, and draws
 * it into a private off-screen target that callers can composite as a backdrop. The constructor
 * creates the camera, canvas, particle, player and enemy managers in dependency order while
 * reporting loading progress. LoadContent must run before Update or Render, because it creates the
 * render target and loads every subsystem. Update steps the subsystems either one after another or
 * as three worker tasks that it waits on, then runs the AsyncUpdate calls on the caller's thread.
 * Render restores whichever targets were bound before it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using SyrovioSetupInfo;
using Logic;
using Graphics;
using Shared.Graphics;
using Shared.Utils;
using Shared.Input;
using Shared.GameStateMachine;

namespace SyrovioFrontend
{
	public class BackgroundScene
	{
		#region Static data

        /// <summary>
        /// Static switches read by DebugRender and shared by every instance.
        /// </summary>
        public static bool RenderDebugInfo = false;
        public static bool RenderParticlesDebugInfo = false;
        public static bool RenderEnemiesdebugInfo = false;
        public const float BlurRadius = 1.0f;

		#endregion

		#region Instance data

		private GraphicsDevice graphics = null;

		private RenderTarget2D renderTarget;
		private AlviTraCamera camera;
		private GameSetupInfo setupInfo;
		private DrawHelper drawer;

		private Canvas canvas;
		private PlayerManager playerManager;
        private EnemiesManager enemiesManager;
        private ParticleSystemManager particlesManager;

		/// <summary>
		/// Chooses the update path in Update and is exposed read-only through UseMultithread.
		/// </summary>
		private bool useMultithread = false;
		/// <summary>
		/// Carries the frame's scaled delta to the worker-task methods, which take no arguments, so
		/// it is written before any task is queued.
		/// </summary>
		private volatile float lastDeltaTime = 0.0f;
        // we don't need to use a mutex here, we just need the worker thread to 
        // set this to true when finished

        private volatile bool finishedEnemiesUpdate = false;
        private volatile bool finishedCanvasUpdate = false;
        private volatile bool finishedParticlesUpdate = false;

        /// <summary>
        /// Used only by DebugRender when RenderDebugInfo is set, and its metrics are set to
        /// averages on each such call.
        /// </summary>
        private ProfilerRenderer renderer = new ProfilerRenderer();

		#endregion

		#region Instance Properties

		public GraphicsDevice Graphics
		{
			get { return graphics; }
		}

		public RenderTarget2D RenderTarget
		{
			get { return renderTarget; }
		}

		public AlviTraCamera Camera
		{
			get { return camera; }
		}

		public GameSetupInfo SetupInfo
		{
			get { return setupInfo; }
		}

		public Canvas Canvas
		{
			get { return canvas; }
		}

		public PlayerManager PlayerManager
		{
			get { return playerManager; }
		}
        public EnemiesManager EnemiesManager
        {
            get { return enemiesManager; }
        }

		public bool UseMultithread
		{
			get { return useMultithread; }
		}

		#endregion

        #region Constructors

        public BackgroundScene(GraphicsDevice graphics, ContentManager content, InputManager inputManager, ILoadingProgressMgr progressMgr)
        {
            this.graphics = graphics;
            drawer = new DrawHelper();

            setupInfo = new GameSetupInfo();
            setupInfo.Content = content;
            setupInfo.Graphics = graphics;
            setupInfo.InputManager = inputManager;
            setupInfo.Drawer = drawer;
            setupInfo.LevelName = "FrontendScene";
            setupInfo.NumPlayers = 0;

            // The world rectangle is centred on the origin, so a 1000 by 600 level gives bounds
            // starting at (-500, -300) with size 1000 by 600.
            float width = (float)setupInfo.Level.Width;
            float height = (float)setupInfo.Level.Height;

            Rectangle worldBounds = new Rectangle((int)(-width * 0.5f), (int)(-height * 0.5f), (int)width, (int)height);
            camera = new AlviTraCamera(worldBounds, 1);

            // Each construction step is wrapped in profiler start and end calls with matching
            // labels, and progress reaches 20, 30 and 40 percent before the first three steps.
            Profiler.Instance.StartProfiling("BackgroundScene.Canvas Creation", Color.LightBlue);
            NestedLoadingProgressMgr.ReportPercentage(progressMgr, 20);
            canvas = new Canvas(setupInfo, camera);
            Profiler.Instance.EndProfiling("BackgroundScene.Canvas Creation");
            Profiler.Instance.StartProfiling("BackgroundScene.ParticleSystemManager Creation", Color.LightBlue);
            NestedLoadingProgressMgr.ReportPercentage(progressMgr, 30);
            // The particle manager needs canvas.CreateCanvasInfo, and both actor managers take the
            // particle manager, so these constructions cannot be reordered.
            particlesManager = new ParticleSystemManager(graphics, setupInfo.Content, camera, canvas.CreateCanvasInfo());
            Profiler.Instance.EndProfiling("BackgroundScene.ParticleSystemManager Creation");
            Profiler.Instance.StartProfiling("BackgroundScene.PlayerManager Creation", Color.LightBlue);
            NestedLoadingProgressMgr.ReportPercentage(progressMgr, 40);
            playerManager = new PlayerManager(setupInfo, canvas, camera, particlesManager);
            Profiler.Instance.EndProfiling("BackgroundScene.PlayerManager Creation");
            Profiler.Instance.StartProfiling("BackgroundScene.EnemiesManager Creation", Color.LightBlue);
            // The enemy manager reports its own progress through a nested object mapped onto the
            // 50 to 100 percent range.
            ILoadingProgressMgr subManager = NestedLoadingProgressMgr.StartRange(progressMgr, 50, 100);
            enemiesManager = new EnemiesManager(setupInfo, canvas, camera, particlesManager, subManager);
            Profiler.Instance.EndProfiling("BackgroundScene.EnemiesManager Creation");

            // The canvas is built before either manager exists, so its links to them can only be
            // set here, after both are created.
            canvas.PlayerManager = playerManager;
            canvas.EnemiesManager = enemiesManager;
        }
        #endregion  

		#region Instance Methods

		public void LoadContent()
		{
			// The target matches the native game resolution rather than the back buffer size.
			int renderTargetWidth = GameConstants.NativeGameWidth;
            int renderTargetHeight = GameConstants.NativeGameHeight;

            renderTarget = new RenderTarget2D(graphics, renderTargetWidth, renderTargetHeight);
            
			drawer.LoadContent(graphics, setupInfo.Content);
            canvas.LoadContent(particlesManager);
            playerManager.LoadContent();
            enemiesManager.LoadContent();

            // Pond actors are added only after the canvas and both managers have loaded their
            // content.
            canvas.AddPondActors();
        }

		public void UnloadContent()
		{
			// This clears every subsystem reference, so any later Update, Render or DebugRender
			// call on this instance would dereference null. LoadContent cannot restore the
			// instance, because the managers are created only in the constructor.
			canvas.UnloadContent();
			canvas = null;
            enemiesManager.UnloadContent();
            enemiesManager = null;
			playerManager.UnloadContent();
			playerManager = null;
			setupInfo = null;
			particlesManager.UnloadContent();
			particlesManager = null;
			renderTarget = null;
			drawer = null;

			camera.UnloadContent();
			camera = null;
		}

		public void Update(float deltaTime)
		{
            // A 0.016 s frame, for example, advances the scene by 0.0192 s.
            deltaTime *= 1.2f; // Speed up to show progress to user

			if (!useMultithread)
			{
				SingleThreadUpdate(deltaTime);
			}
			else
			{
				MultiThreadUpdate(deltaTime);
			}
		}

		public void Render(float deltaTime)
		{
			// Saving and restoring the bound targets leaves the device as the caller had it, so
			// the scene can be drawn in the middle of another render pass.
			RenderTargetBinding[] previousTargets = graphics.GetRenderTargets();

			// first render the background scene to a render target
			graphics.SetRenderTarget(renderTarget);
			Color color = canvas.BackgroundColor;
			// Alpha is forced to opaque, so the cleared target has no transparent pixels whatever
			// alpha the canvas colour carries.
			color.A = 255;
			graphics.Clear(color);

			// Drawn in the order canvas, enemies, particles, with the enemies' flag passed as
			// false.
			canvas.Render(deltaTime);
            enemiesManager.Render(deltaTime, false);
			particlesManager.Render(deltaTime);

			graphics.SetRenderTargets(previousTargets);
		}

		public void DebugRender()
		{
			Profiler.Instance.StartProfiling("BackgroundScene.DebugRender()");

			// The frame-rate line is written on every call, and the sections below it depend on
			// the static switches.
			drawer.DrawTextLine("fps = " + FrameCounter.Instance.AvgFrameRate + " Missed frames = " + FrameCounter.Instance.MissedFrames);

			if (RenderDebugInfo)
			{
                renderer.Parameters.Metrics = ProfilerMetrics.Average;
				renderer.Render(drawer);
			}

			if (RenderParticlesDebugInfo)
			{
				particlesManager.DebugRender(drawer);
			}

			if (RenderEnemiesdebugInfo)
			{
				enemiesManager.DebugRender();
			}

			// Runs after the conditional sections, even when all three are off, and draws through
			// the scene camera.
			drawer.Render(graphics, camera);
			Profiler.Instance.EndProfiling("BackgroundScene.DebugRender()");
		}

		protected void SingleThreadUpdate(float deltaTime)
		{
			// Stored on this path too, so lastDeltaTime always holds the most recent scaled delta.
			lastDeltaTime = deltaTime;
            
            // Each subsystem's Update is followed at once by its AsyncUpdate: players, then
            // enemies, then canvas, then the camera and particles, which get no AsyncUpdate call
            // here.
            playerManager.Update(deltaTime);
            playerManager.AsyncUpdate(deltaTime);
            enemiesManager.Update(deltaTime);
            enemiesManager.AsyncUpdate(deltaTime);
			canvas.Update(deltaTime);
			canvas.AsyncUpdate(deltaTime);
			camera.Update(deltaTime);
			particlesManager.Update(deltaTime);
		}

		protected void MultiThreadUpdate(float deltaTime)
		{
			lastDeltaTime = deltaTime;

			// The flags must be cleared before queuing, otherwise the wait loop below could see
			// values left from the previous frame and return before the workers run.
			finishedEnemiesUpdate = false;
            finishedCanvasUpdate = false;
			finishedParticlesUpdate = false;

			// Players and enemies share one task, so they stay serial relative to each other. The
			// canvas with the camera forms the second task and particles the third.
			ParallelUtils.AddTask(UpdateEnemies, 0);
			ParallelUtils.AddTask(UpdateCanvas, 1);
			ParallelUtils.AddTask(UpdateParticles, 2);

            // Busy-waits on the volatile flags, and Sleep(0) gives up the rest of the time slice
            // to other ready threads without adding a fixed delay.
            while (!finishedEnemiesUpdate || !finishedCanvasUpdate || !finishedParticlesUpdate)
			{
				System.Threading.Thread.Sleep(0);
			}

			// These calls run on the calling thread only after all three workers have finished, in
			// the same relative order as on the single-thread path.
			playerManager.AsyncUpdate(deltaTime);
			enemiesManager.AsyncUpdate(deltaTime);
            canvas.AsyncUpdate(deltaTime);
		}

		protected void UpdateEnemies()
		{
			playerManager.Update(lastDeltaTime);
			enemiesManager.Update(lastDeltaTime);
            // Set last, so the waiting thread proceeds only after both updates have returned.
            finishedEnemiesUpdate = true;
		}

        protected void UpdateCanvas()
        {
            canvas.Update(lastDeltaTime);
            camera.Update(lastDeltaTime);
            finishedCanvasUpdate = true;
        }

		protected void UpdateParticles()
		{
			particlesManager.Update(lastDeltaTime);
			finishedParticlesUpdate = true;
		}
		#endregion
	}
}
