#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Shared.Graphics;

using Shared.Input;
using System.Diagnostics;
#endregion

namespace SyrovioSetupInfo 
{
	public class GameConstants
	{
		// The native game width and height
		public const int NativeGameWidth = 1280;
		public const int NativeGameHeight = 720;

		// The time factor scale for MAC computers
		public const float MacTimeFactor = 1.2f;

		/// <summary>
		/// Maps a rating to three star flags: A gives three stars, B two, C one, and D or any other
		/// value none.
		/// </summary>
		public static bool[] ConvertRatingToStars(GameRating rating)
		{
			// Always three entries, one for each star slot.
			bool[] res = new bool[3];
			switch (rating)
			{
				case GameRating.A:
					{
						res[0] = true;
						res[1] = true;
						res[2] = true;
					} break;
				case GameRating.B:
					{
						res[0] = true;
						res[1] = true;
						res[2] = false;
					} break;
				case GameRating.C:
					{
						res[0] = true;
						res[1] = false;
						res[2] = false;
					} break;
				default:
					{
						res[0] = false;
						res[1] = false;
						res[2] = false;
					} break;
			}

			return res;
		}
	}

	public class GameFinishedInfo
	{
		/// <summary>
		/// Defaults describe a game left through the menu with no score (-1) and the lowest rating.
		/// </summary>
		public GameFinishedInfo()
		{
			FinishReason = GameFinishReason.QuitThroughMenu;
			PlayerScore = -1;
			Rating = GameRating.D;
			ScreenAfterGame = ScreenAfterGame.CompanyLogo;
		}

		public GameFinishReason FinishReason { get; set; }
		public GameType GameType { get; set; }
		public int PlayerScore { get; set; }
		public GameRating Rating { get; set; }
		public ScreenAfterGame ScreenAfterGame { get; set; }
	}

	/// <summary>
	/// Holds all the different info to setup the game: Content manager, graphics device, game mode, stuff like that
	/// </summary>
	public class GameSetupInfo
	{
		public GameSetupInfo()
		{
			PlayerSetupInfo = new PlayerSetupInfo();
			GameFinishedInfo = new GameFinishedInfo();
			// LevelSet starts at 0; NumPlayers starts at 1 through its backing field.
			LevelSet = 0;
		}

		// The maximum number of players
		public const int MaxPlayers = 2;

		/// <summary>
		/// The graphics device to use
		/// </summary>
		public GraphicsDevice Graphics { get; set; }
		/// <summary>
		/// The content manager to use to load all resources
		/// </summary>
		public ContentManager Content { get; set; }
		/// <summary>
		/// User info
		/// </summary>
		public UserInfo User { get; set; }
		/// <summary>
		/// The drawer
		/// </summary>
		public DrawHelper Drawer { get; set; }
		/// <summary>
		/// The input manager to use
		/// </summary>
		public InputManager InputManager { get; set; }

		/// <summary>
		/// The render target width
		/// </summary>
		public int RenderTargetWidth { get; set; }
		/// <summary>
		/// The render target height
		/// </summary>
		public int RenderTargetHeight { get; set; }

		/// <summary>
		/// Info on the player setup
		/// </summary>
		public PlayerSetupInfo PlayerSetupInfo { get; set; }

		int numPlayers = 1;
		/// <summary>
		/// The number of players
		/// </summary>
		public int NumPlayers 
		{
			get { return numPlayers; }
			set
			{
				// The assert allows 0 although its message says 1. Out of range values are ignored
				// in release builds and the old count is kept.
				Debug.Assert(value >= 0 && value <= MaxPlayers, "Invalid number of players. For this platform you can only have between 1 and " + MaxPlayers + " players");
				if(value >= 0 && value <= MaxPlayers)
					numPlayers = value; 
			}
		}
		/// <summary>
		/// The game mode to use
		/// </summary>
		public GameType GameType { get; set; }
		/// <summary>
		/// The level set to use
		/// </summary>
		public int LevelSet { get; set; }
		public string LevelName { get; set; }
		/// <summary>
		/// The level info
		/// </summary>
		public virtual LevelDesc Level 
		{
			// Looked up by name every time it is read, so LevelManager must already be created and
			// loaded. Returns null when no level has that name.
			get { return LevelManager.Instance.GetLevel(LevelName); }
			// Setting this on the base class does nothing apart from the debug assert; derived
			// classes override it to store a level.
			set { Debug.Assert(false, "Not a valid operation with this class! This is here for derived classes only"); }
		}
		/// <summary>
		/// The game "result" info
		/// </summary>
		public GameFinishedInfo GameFinishedInfo
		{
			get;
			private set;
		}
	}
}
