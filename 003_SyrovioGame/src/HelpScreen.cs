/*
 * Builds a help overlay for the current level: an image with a frame around it, five text lines
 * from the level's help description, and a continue prompt worded for the player's input device.
 * The constructor only lays out controls at window-relative positions. LoadResources then sets a
 * translucent black background, and RenderBackground draws a lavender frame sized from the image
 * texture. When the screen is active, Enter or the gamepad A button raises LeaveScreenEvent. Input
 * handlers are attached in RegisterCallbacks and detached with the same handlers in
 * UnregisterCallbacks.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Shared.GameStateMachine;
using Shared.GUI2D;
using Shared.Utils;
using Shared.Graphics;
using Shared.ResourceManagement;
using Shared.Particles;

using SyrovioSetupInfo;

namespace SyrovioGame
{
	public class HelpScreen : Screen
	{
		#region Registery Methods
		/// <summary>
		/// Raised with no arguments when the player asks to continue; nothing happens if no handler
		/// is subscribed.
		/// </summary>
		public event InGameScreensDelegate LeaveScreenEvent;
		#endregion

		#region Constructor
		public HelpScreen(GameSetupInfo setupInfo, SpriteBatch spriteBatch, Rectangle windowRect)
			: base(setupInfo.Content, setupInfo.Graphics, spriteBatch, setupInfo.InputManager, windowRect,
					"Help Screen")
		{
			string continuePrompt;
			// Keyboard and touch get their own wording; every other input type falls back to the
			// gamepad prompt.
			if (setupInfo.User.InputType == Shared.Input.InputType.Keyboard)
				continuePrompt = "Enter to Continue";
			else if (setupInfo.User.InputType == Shared.Input.InputType.Touch)
				continuePrompt = "Touch the Screen to Continue";
			else
				continuePrompt = "A to Continue";

			LevelHelpScreenDesc helpDesc = setupInfo.Level.HelpScreenDesc;
			string smallFont = "Fonts/FrontendMediumFont";

			// The "Press A to Continue" Label
			pressAToContinueLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", 
				continuePrompt, Color.White, Color.Black, 2, new Vector2(0.5f, 0.85f), GUILocation.CENTER);
			AddControl(pressAToContinueLabel);

			// The image
			string texturePath = (string)helpDesc.Image;
			image = new Label(this, texturePath, new Vector2(0.5f, 0.3f), GUILocation.CENTER);
			AddControl(image);

			// The text below
			ShadowTextLabel line1Label = new ShadowTextLabel(this, smallFont, helpDesc.Line1,
				Color.White, Color.Black, 2, new Vector2(0.5f, 0.55f), GUILocation.CENTER);
			AddControl(line1Label);

			ShadowTextLabel line2Label = new ShadowTextLabel(this, smallFont, helpDesc.Line2,
				Color.White, Color.Black, 2, new Vector2(0.5f, 0.6f), GUILocation.CENTER);
			AddControl(line2Label);

			ShadowTextLabel line3Label = new ShadowTextLabel(this, smallFont, helpDesc.Line3,
				Color.White, Color.Black, 2, new Vector2(0.5f, 0.65f), GUILocation.CENTER);
			AddControl(line3Label);

			ShadowTextLabel line4Label = new ShadowTextLabel(this, smallFont, helpDesc.Line4,
				Color.White, Color.Black, 2, new Vector2(0.5f, 0.7f), GUILocation.CENTER);
			AddControl(line4Label);

			ShadowTextLabel line5Label = new ShadowTextLabel(this, smallFont, helpDesc.Line5,
				Color.White, Color.Black, 2, new Vector2(0.5f, 0.75f), GUILocation.CENTER);
			AddControl(line5Label);
		}
		#endregion

		#region Overridden Methods
		public override void LoadResources()
		{
			base.LoadResources();

			BackgroundImage = BlankTexture.CreateBlankTexture(GraphicsDevice);
			// A blank texture tinted black at 0.75 alpha gives a mostly opaque dark backdrop.
			BackgroundImageColorMask = new Color(0.0f, 0.0f, 0.0f, 0.75f);
		}

		protected override void RegisterCallbacks()
		{
			base.RegisterCallbacks();
			InputManager.KeyReleasedEvent += OnKeyReleasedEvent;
			InputManager.AGamePadButtonReleasedEvent += new Shared.Input.OnGamePadEvent(OnStartGame);
		}

		protected override void UnregisterCallbacks()
		{
			base.UnregisterCallbacks();
			InputManager.KeyReleasedEvent -= OnKeyReleasedEvent;
			InputManager.AGamePadButtonReleasedEvent -= OnStartGame;
		}

		protected override void RenderBackground(float elapsedInSecs)
		{
			base.RenderBackground(elapsedInSecs);

			// Draw a rectangle around the image
			int imageWidth = image.Texture.Width;
			int imageHeight = image.Texture.Height;
			// The label position is the image centre as a window fraction, so half the texture
			// size is subtracted to get the top-left corner. For example, take an 800x600 window
			// at the origin and a 200x100 texture at (0.5, 0.3): left is 400-100=300 and top is
			// 180-50=130. After the 5-pixel margin, the frame sits at 295,125 and measures
			// 210x110.
			int imageLeft = WindowRect.X + (int)(WindowRect.Width * image.Pos.X) - imageWidth/2;
			int imageTop = WindowRect.Y + (int)(WindowRect.Height * image.Pos.Y) - imageHeight/2;
			const int textureSpaceFromImage = 5;
			imageLeft -= textureSpaceFromImage;
			imageTop -= textureSpaceFromImage;
			imageWidth += (textureSpaceFromImage * 2);
			imageHeight += (textureSpaceFromImage * 2);
			SpriteBatch.Draw(PlainColorTexture.PlainTexture,
				new Rectangle(imageLeft, imageTop, imageWidth, imageHeight), Color.Lavender);
		}
		#endregion

		#region Callbacks
		public void OnKeyReleasedEvent(object sender, Shared.Input.KeyEventArgs args)
		{
			Keys key = args.key;

			if (key == Keys.Enter)
			{
				// Enter reuses the gamepad path; the null args are not read there.
				OnStartGame(sender, null);
			}
		}

		public void OnStartGame(object sender, Shared.Input.GamePadEventArgs args)
		{
			// Input events can arrive while the screen is not active; this guard ignores them
			// then.
			if (!Active)
				return;

			if (LeaveScreenEvent != null)
			{
				LeaveScreenEvent();
			}
		}

		public void OnContinueButtonPressed(object sender, EventArgs args)
		{
			// Same leave logic as OnStartGame, with a signature that takes plain EventArgs.
			if (!Active)
				return;

			if (LeaveScreenEvent != null)
			{
				LeaveScreenEvent();
			}
		}
		#endregion

		#region Variables
		private ShadowTextLabel pressAToContinueLabel;
		private Button continueButton;

		/// <summary>
		/// Read by RenderBackground for its texture size and relative position.
		/// </summary>
		private Label image;
		#endregion
	}
}
