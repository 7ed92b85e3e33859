/*
 * Holds the shared setup data, canvas, camera, particle manager and one sprite batch for all
 * players, and creates one Player per configured player. The game loop calls LoadContent,
 * UpdateInputs, Update, AsyncUpdate, Render and DebugRender here, and each call is passed to every
 * player in array order. Players get this manager in their constructor and read the shared objects
 * through its properties. After UnloadContent the player array and setup info are null, so any
 * later call that loops over players throws.
 */
using Microsoft.Xna.Framework;
using Shared.Utils;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Shared.Graphics;
using Shared.ResourceManagement;
using Shared.Input;
using Graphics;
using Shared.GameStateMachine;

namespace Logic
{
	/// <summary>
	/// The Player Manager deals with global player options/data and data that affects all players,
	/// like rendering and level data.
	/// </summary>
	public class PlayerManager
	{
		#region Public Constants

		/// <summary>
		/// The maximum number of players possible.
		/// </summary>
		public const int MaxTotalPlayersEver = 4;

		#endregion

		#region Private Members

		private SyrovioSetupInfo.GameSetupInfo setupInfo;

		// The canvas the players move on.
		private Canvas canvas;

		// The camera.
		private BaseCamera camera;

		// The particle system manager.
		private ParticleSystemManager particleSystemManager;

		// The super batch and mega texture for rendering all sprites in only one draw call.
		private MegaTextureBatch batchRender;
		private MegaTexture megaTexture;

		// The actual players
		private Player[] players;

		#endregion

		#region Constructor

		public PlayerManager(
			SyrovioSetupInfo.GameSetupInfo setupInfo,
			Canvas canvas,
			BaseCamera camera,
			ParticleSystemManager particleSystemManager)
		{
			this.setupInfo = setupInfo;
			this.canvas = canvas;
			this.camera = camera;
			this.particleSystemManager = particleSystemManager;

			// One mega texture and batch are created per manager and shared by every player, so
			// all player sprites go into one batch.
			this.megaTexture = new MegaTexture(setupInfo.Graphics, 512, 256, 32);
			this.batchRender = new MegaTextureBatch(setupInfo.Graphics, null, megaTexture);

			// The canvas, camera and particle manager fields are set first, so each Player
			// constructor can already read them through this manager.
			this.players = new Player[setupInfo.NumPlayers];
			for (int i = 0; i < setupInfo.NumPlayers; ++i)
			{
				// Player i starts at ValidInitialPoints[i], so the canvas must list at least
				// NumPlayers initial points or this indexing throws.
				this.players[i] = new Player(this, canvas.ValidInitialPoints[i]);
			}
		}

		#endregion

		public GraphicsDevice Graphics { get { return this.setupInfo.Graphics; } }

		public ContentManager Content { get { return this.setupInfo.Content; } }

		public InputManager InputManager { get { return this.setupInfo.InputManager; } }

		public DrawHelper Drawer { get { return this.setupInfo.Drawer; } }

		public SyrovioSetupInfo.PlayerSetupInfo PlayerSetupInfo { get { return this.setupInfo.PlayerSetupInfo; } }

		public SyrovioSetupInfo.UserInfo UserInfo { get { return this.setupInfo.User; } }

		public Canvas Canvas { get { return this.canvas; } }

		public BaseCamera Camera { get { return this.camera; } set { this.camera = value; } }

		/// <summary>
		/// Reads the array length, so it matches the players actually created rather than
		/// re-reading setup info.
		/// </summary>
		public int NumPlayers { get { return players.Length; } }

		public ParticleSystemManager ParticleSystemManager { get { return this.particleSystemManager; } }

		public MegaTexture MegaTexture { get { return this.megaTexture; } }

		public MegaTextureBatch BatchRender { get { return this.batchRender; } }

		#region Public Methods

		public void LoadContent()
		{
			foreach (Player player in players)
			{
				player.LoadContent();
			}
		}

		public void UnloadContent()
		{
			foreach (Player player in players)
			{
				player.UnloadContent();
			}
			// Dropping these references makes the manager unusable until it is rebuilt.
			this.players = null;
			this.setupInfo = null;
		}

		public void UpdateInputs(float deltaTime)
		{
			foreach (Player player in players)
			{
				player.UpdateInputs(deltaTime);
			}
		}

		public void Update(float deltaTime)
		{
			// The start and end labels must match for the profiler section to pair up.
			Profiler.Instance.StartProfiling("Players Update");
			foreach (Player player in players)
			{
				player.Update(deltaTime);
			}
			Profiler.Instance.EndProfiling("Players Update");
		}

		public void AsyncUpdate(float deltaTime)
		{
			Profiler.Instance.StartProfiling("Players AsyncUpdate");
			foreach (Player player in players)
			{
				player.AsyncUpdate(deltaTime);
			}
			Profiler.Instance.EndProfiling("Players AsyncUpdate");
		}

		public void Render(float deltaTime)
		{
			Profiler.Instance.StartProfiling("Players Render");

			// The device states are saved so that player rendering leaves the rest of the frame's
			// drawing unchanged.
			var oldBlendState = this.Graphics.BlendState;
			var oldRasterizerState = this.Graphics.RasterizerState;
			var oldDepthState = this.Graphics.DepthStencilState;

			this.Graphics.BlendState = BlendState.Additive;
			this.Graphics.RasterizerState = RasterizerState.CullNone;
			this.Graphics.DepthStencilState = DepthStencilState.None;

			BasicEffect effect = this.batchRender.Effect as BasicEffect;
			// The camera writes its matrices into the batch effect before any player queues
			// sprites that use it.
			this.camera.SetBasicEffect(effect);

			foreach (Player player in this.players)
			{
				player.Render(deltaTime);
			}

			// A single flush draws everything the players queued. It must come after every player
			// renders and before the saved states are restored.
			this.batchRender.Flush();

			this.Graphics.BlendState = oldBlendState;
			this.Graphics.RasterizerState = oldRasterizerState;
			this.Graphics.DepthStencilState = oldDepthState;

			Profiler.Instance.EndProfiling("Players Render");
		}

		public void DebugRender()
		{
			foreach (Player player in players)
			{
				player.DebugRender();
			}
		}

		#endregion

		/// <summary>
		/// An out-of-range index returns null instead of throwing. For example, index 4 with 4
		/// players gives null.
		/// </summary>
		public Player GetPlayer(int index)
		{
			if (index >= 0 && index < this.players.Length)
			{
				return this.players[index];
			}
			else
			{
				return null;
			}
		}
	}

}
