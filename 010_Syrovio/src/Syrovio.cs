#region Using Statements
using System.IO;
using System.Linq;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


using Shared.Input;
using Shared.Utils;
using Shared.GameStateMachine;
using Shared.Graphics;
using Shared.GUI2D;
using Shared.ResourceManagement;

using Graphics;

using SyrovioGame;

using SyrovioFrontend;

using SyrovioSetupInfo;

#endregion

namespace Syrovio
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Syrovio : Microsoft.Xna.Framework.Game
    {
		GraphicsDeviceManager graphics;
		SpriteBatch spriteBatch;
        DrawHelper drawer;

        FrameCounter frameCounter;

        InputManager inputManager;

		SyrovioStateMachine stateMachine;

		public Syrovio()
            : base("AlviTra", GraphicsSettings.ScreenResolutionX, GraphicsSettings.ScreenResolutionY)
		{
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferWidth = GraphicsSettings.ScreenResolutionX;
			graphics.PreferredBackBufferHeight = GraphicsSettings.ScreenResolutionY;
			graphics.IsFullScreen = GraphicsSettings.Fullscreen;

			// The frame step follows real elapsed time instead of a fixed tick, so update code
			// must scale by the elapsed seconds it is given.
			IsFixedTimeStep = false;

			Content.RootDirectory = "Content";

			// These singletons are created before any graphics or content exist; their data is
			// loaded later by the state machine's loading step.
			AchievementsManager.Create();
            Graphics.FXSystemDescManager.Create();
            SyrovioSetupInfo.EnemyDescManager.Create();
            SyrovioSetupInfo.LevelManager.Create();

			frameCounter = FrameCounter.Create();

            // Runs in the constructor so the particle detail level is set before any particle
            // system is built.
            SetUpLevelOfDetail();
		}

        public DrawHelper Drawer        { get { return this.drawer; } }
        public InputManager InputManager{ get { return this.inputManager; } }
	    public SyrovioStateMachine StateMachine { get { return this.stateMachine; } }
		/// <summary>
		/// Allows the game to perform any initialization it needs to before starting to run.
		/// This is where it can query for any required services and load any non-graphic
		/// related content.  Calling base.Initialize will enumerate through any components
		/// and initialize them as well.
		/// </summary>
		protected override void Initialize()
		{
            Log.WriteLine("Creating Draw Helper");
            drawer = new DrawHelper();

            Log.WriteLine("Creating Input Manager");
            inputManager = new InputManager(new Rectangle(0, 0, graphics.PreferredBackBufferWidth, 
                                                          graphics.PreferredBackBufferHeight));

            inputManager.MouseEnabled = true;

			// Created before base.Initialize, which calls LoadContent, because LoadContent hands
			// work straight to the state machine.
			stateMachine = new SyrovioStateMachine(this);

			base.Initialize();

            // Reset after base.Initialize so the counter starts from the target frame time rather
            // than counting startup work.
            frameCounter.Reset((float)TargetElapsedTime.TotalSeconds);
		}

		/// <summary>
		/// LoadContent will be called once per game and is the place to load
		/// all of your content.
		/// </summary>
		protected override void LoadContent()
		{
			// Create a new SpriteBatch, which can be used to draw textures.
			spriteBatch = new SpriteBatch(GraphicsDevice);

            MusicSelector.Create(Content);
            MusicSelector.Instance.LoadResources();

            TexturesManager.Create(Content);
            // Filename checks against the managers are turned off here, after each manager is
            // created and before its files are loaded.
            TextureFilename.CheckWithTextureManager = false;
            LoadTextures();

            SoundFXManager.Create(Content);
            SoundFXFilename.CheckWithSoundFXManager = false;
            LoadSoundEffects();

            // The draw helper needs the graphics device, so it loads here rather than in
            // Initialize where it was constructed.
            drawer.LoadContent(GraphicsDevice, Content);

			// Must come last: the state machine's setup reads the drawer, input manager and device
			// prepared above.
			stateMachine.LoadContent(null);
		}

        protected override void UnloadContent()
        {
			// The state machine is unloaded and cleared first, before the shared managers it may
			// still use are destroyed.
			stateMachine.UnloadContent();
			stateMachine = null;
            
            spriteBatch = null;
            drawer = null;
            inputManager = null;

            MusicSelector.Destroy();

            ParallelUtils.RemoveWorkerThreads();

			AchievementsManager.Destroy();
        }

        ///////////////////////////////
        // Loads from the same thread
        protected void LoadTextures()
        {
            Shared.ResourceManagement.TexturesManager.Instance.LoadTextures("Characters");
            Shared.ResourceManagement.TexturesManager.Instance.LoadTextures("Effects");
        }

        ///////////////////////////////
        // Loads from the same thread
        protected void LoadSoundEffects()
        {
            Shared.ResourceManagement.SoundFXManager.Instance.LoadSounds("Sounds");
        }

        ////////////////////////////////
        private void SetUpLevelOfDetail()
        {
            // Any detail level not listed here leaves the particle system at its existing level.
            switch(GraphicsSettings.GraphicsDetailLevel)
            {
                case GraphicsDetail.high:   Shared.Particles.ParticleSystemManager.ParticlesLevelOfDetail = Shared.Particles.ParticleSystemManager.LevelOfDetail.High;
                    break;

                case GraphicsDetail.medium: Shared.Particles.ParticleSystemManager.ParticlesLevelOfDetail = Shared.Particles.ParticleSystemManager.LevelOfDetail.Medium;
                    break;

                case GraphicsDetail.low:    Shared.Particles.ParticleSystemManager.ParticlesLevelOfDetail = Shared.Particles.ParticleSystemManager.LevelOfDetail.Low;
                    break;
            }
        }

		/// <summary>
		/// Allows the game to run logic such as updating the world,
		/// checking for collisions, gathering input, and playing audio.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Update(GameTime gameTime)
		{
            Profiler.Instance.StartProfiling("Game Update", Color.White);

            frameCounter.UpdateCall();

			base.Update(gameTime);

            float elapsedTimeInSecs = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Input is updated before the state machine so states read this frame's input.
            inputManager.Update(elapsedTimeInSecs);

			stateMachine.Update(gameTime);

			// The game exits once no state is active and nothing is loading, for example after
			// ChangeState(null).
			if ((stateMachine == null) || (stateMachine.ActiveState == null && !stateMachine.Loading))
			{
				Quit();
			}

            Profiler.Instance.EndProfiling("Game Update");
		}

        protected override bool BeginDraw()
        {
            bool ret = base.BeginDraw();
            // Profiling starts only when base.BeginDraw allows the frame to draw, so the matching
            // end in EndDraw stays paired.
            if(ret)
                Profiler.Instance.StartProfiling("Render");
            return ret;
        }

		/// <summary>
		/// This is called when the game should draw itself.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);

            float elapsedTimeInSecs = (float)gameTime.ElapsedGameTime.TotalSeconds;

            stateMachine.Render(elapsedTimeInSecs);

            base.Draw(gameTime);
        }

        protected override void EndDraw()
        {
            Profiler.Instance.StartProfiling("EndDraw");            
            base.EndDraw();
            Profiler.Instance.EndProfiling("EndDraw");            

            Profiler.Instance.EndProfiling("Render");

            // While loading, frames are not counted as finished profiler ticks, so loading time is
            // not mixed into frame statistics.
            if (!stateMachine.Loading)
            {
                Profiler.Instance.TickFinished();
            }

            frameCounter.RenderCall();
        }

        public void Quit()
        {
            Exit();
        }
    }
}
