/*
 * Builds and drives a leaderboard screen that fills a score table and raises an event to return to
 * map selection. The constructor creates every label once: a title, the level name, the hints,
 * three column headers and ten empty rows of position, player and score labels that later code
 * only retitles. Activate sets hint text for the active input type and then clears the table
 * through FillLeaderboardList. The input handlers are hooked and unhooked as matching pairs, and
 * each handler first checks that the event comes from the active input device.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Shared.GUI2D;
using Shared.Utils;
using Shared.Input;

using SyrovioSetupInfo;

namespace SyrovioFrontend
{
	// defines a LeaderboardScreen that shows the top scores for each level
	public class LeaderboardScreen : SyrovioScreen
	{
		/// <summary>
		/// Sets the number of rows the constructor builds and FillLeaderboardList clears; each of
		/// the three label arrays has this length.
		/// </summary>
		public const int NumPlayersPerLeaderboard = 10;
		/// <summary>
		/// Horizontal positions of the three columns and the vertical position of their headers, as
		/// fractions of the window size.
		/// </summary>
		public const float LeaderboardPosX = 0.175f;
		public const float LeaderboardPlayerNameX = 0.325f;
		public const float LeaderboardScoreX = 0.65f;
		public const float LeaderboardTitlesY = 0.213f;
		
		/// <summary>
		/// Raised by the Escape key or the gamepad B or Back buttons; it is not raised when no
		/// handler is attached.
		/// </summary>
		public event ScreenEventDelegate GoBackToMapSelect;
		
		public LeaderboardScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, 
					Shared.Input.InputManager inputManager, Rectangle windowRect, GameSetupInfo setupInfo, BackgroundScene backgroundScene)
			: base(content, graphics, spriteBatch, inputManager, windowRect, "Map Selection", backgroundScene)
		{
			this.setupInfo = setupInfo;

			ShadowTextLabel leaderboardTitle = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Leaderboards", Color.White, Color.Black, 2, new Vector2(0.5f, 0.075f), GUILocation.RatioCenter);
			AddControl(leaderboardTitle);
			 
			levelName = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Level Name", Color.White, Color.Black, 2, new Vector2(0.5f, 0.15f), GUILocation.RatioCenter);
			AddControl(levelName);

			backLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "Press B to Go Back to Menu", Color.White, Color.Black, 2, new Vector2(0.25f, 0.9f), GUILocation.RatioCenter);
			upDownLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "Use the Left Thumbstick to Change the Leaderboard", Color.White, Color.Black, 2, new Vector2(0.5f, 0.85f), GUILocation.RatioCenter);
			AddControl(backLabel);
			
			ShadowTextLabel positionLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "Position", Color.White, Color.Black, 2, new Vector2(LeaderboardPosX, LeaderboardTitlesY));
			ShadowTextLabel playerNameLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "Player Name", Color.White, Color.Black, 2, new Vector2(LeaderboardPlayerNameX, LeaderboardTitlesY));
			ShadowTextLabel scoreLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "Score", Color.White, Color.Black, 2, new Vector2(LeaderboardScoreX, LeaderboardTitlesY));
			AddControl(positionLabel);
			AddControl(playerNameLabel);
			AddControl(scoreLabel);
			
			// Each row sits 0.05 below the one before it, so the first row is at 0.263 and the
			// tenth at 0.713.
			float currYPos = LeaderboardTitlesY;
			for (int i = 0; i < NumPlayersPerLeaderboard; i++)
			{
				currYPos += 0.05f;
				positionLabels[i] = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "", Color.White, Color.Black, 2, new Vector2(LeaderboardPosX, currYPos));
				playerLabels[i] = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "", Color.White, Color.Black, 2, new Vector2(LeaderboardPlayerNameX, currYPos));
				scoreLabels[i] = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "", Color.White, Color.Black, 2, new Vector2(LeaderboardScoreX, currYPos));
				AddControl(positionLabels[i]);
				AddControl(playerLabels[i]);
				AddControl(scoreLabels[i]);
			}
		}
	
		public string LevelName
		{
			get { return level == null ? "" : level.Name; }
			// Looks the level up by name and then shows the name read back through the getter, so
			// the label goes blank when no level is found.
			set { level = LevelManager.Instance.GetLevel(value); levelName.Text = LevelName; }
		}
		
		/// <summary>
		/// Picks the back and navigation hint text for the input type, then clears the table and
		/// shows the download message.
		/// </summary>
		public override void Activate(Shared.Input.InputType inputType)
		{
			base.Activate(inputType);
			if (inputType == Shared.Input.InputType.Keyboard)
			{
				backLabel.Text = "Press Escape to Go Back to Menu";
				upDownLabel.Text = "Use the Keys to Change the Leaderboard";
			}
			else if (inputType == Shared.Input.InputType.WebPlayer) {
				backLabel.Text = "Press Here to go Back to Menu";
				upDownLabel.Text = "???";
			}
			else
			{
				backLabel.Text = "Press B to Go Back to Menu";
				upDownLabel.Text = "Use the Left Thumbstick to Change the Leaderboard";
			}
			
			FillLeaderboardList();
		}
		
		public override void Deactivate()
		{
			base.Deactivate();
		}

		protected override void RegisterCallbacks()
		{		
			InputManager.KeyReleasedEvent += OnKeyReleased;
			InputManager.BGamePadButtonReleasedEvent += OnGamePadGoBackEvent;
			// The B and Back buttons share one handler, so either button leaves the screen.
			InputManager.BackGamePadButtonReleasedEvent += OnGamePadGoBackEvent;
			InputManager.GamePadUpdateEvent += OnGamePadUpdateEvent;
		}

		protected override void UnregisterCallbacks()
		{
			InputManager.KeyReleasedEvent -= OnKeyReleased;
			InputManager.BGamePadButtonReleasedEvent -= OnGamePadGoBackEvent;
			InputManager.BackGamePadButtonReleasedEvent -= OnGamePadGoBackEvent;
			InputManager.GamePadUpdateEvent -= OnGamePadUpdateEvent;
		}
		
		public override void LoadResources()
		{
			base.LoadResources();

			// When the background fails to load, the error is logged and the screen keeps loading
			// without it.
			try
			{
				leaderboardBackground = ContentManager.Load<Texture2D>("Frontend/Leaderboards/LeaderboardBackground");

			}
			catch (Exception e)
			{
				Log.WriteLine("Error loading leaderboards background image:");
				Log.WriteLine(e.ToString());
			}
		}
		
		protected override void RenderBackground(float elapsedInSecs)
		{
			base.RenderBackground(elapsedInSecs);
            SpriteBatch.Draw(leaderboardBackground, WindowRect, Color.White);
		}
		
		/// <summary>
		/// Empties all ten rows and then writes a single status line in the fifth row, at index 4,
		/// near the middle of the table.
		/// </summary>
		protected void FillLeaderboardList()
		{
			for (int i = 0; i < NumPlayersPerLeaderboard; i++)
			{
				positionLabels[i].Text = "";
				playerLabels[i].Text = "";
				scoreLabels[i].Text = "";
			}

			playerLabels[4].Text = "Downloading scores...";

			LevelDesc curLevel = setupInfo.Level;
			if (curLevel == null)
				return;
		}
		
		public void OnKeyReleased(object sender, KeyEventArgs args)
		{
			// Keys are ignored unless the keyboard is the active input, so other devices cannot
			// trigger this screen.
			if (activeInputType != InputType.Keyboard)
				return;
			
			if (args.key == Keys.Escape)
			{
				if (GoBackToMapSelect != null)
					GoBackToMapSelect(this);
			}
			else if (args.key == Keys.Up)
			{

			}
			else if (args.key == Keys.Down)
			{

			}
		}

		public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
		{
			// Reacts only when the integer value of the active input type equals the pad's player
			// index, so only the active pad can go back.
			if ((int)activeInputType != (int)args.playerIndex)
				return;

			if (GoBackToMapSelect != null)
				GoBackToMapSelect(this);
		}

		public override void OnGamePadUpdateEvent(object sender, GamePadEventArgs args)
		{

		}

		private GameSetupInfo setupInfo;

		private Texture2D leaderboardBackground;
		private LevelDesc level;
		private ShadowTextLabel[] positionLabels = new ShadowTextLabel[NumPlayersPerLeaderboard];
		private ShadowTextLabel[] playerLabels = new ShadowTextLabel[NumPlayersPerLeaderboard];
		private ShadowTextLabel[] scoreLabels = new ShadowTextLabel[NumPlayersPerLeaderboard];
		
		private ShadowTextLabel levelName;
		private ShadowTextLabel backLabel;
		private ShadowTextLabel upDownLabel;
	}
}
