/*
 * Lists the display modes the platform reports as selectable resolutions, plus a custom-size
 * button and a done button. The constructor makes one button per distinct valid mode of at least
 * 1024x720, then appends the custom and done buttons, so the last two array slots always hold
 * those two. PositionMenuItems arranges the resolution buttons in columns and sizes the window.
 * Draw renders the resolution buttons as plain text labels through DrawResolutionButton. Picking a
 * resolution writes the size into the shared options and asks the screen manager to rebuild the
 * window, and leaving saves the options.
 */
using System;
using SFML.Graphics;
using SFML.Window;
using System.Collections.Generic;

namespace TalnoNo
{
	/// <summary>
	/// An options screen with resolutions
	/// </summary>
	class ResolutionMenu : Screen
	{
		private const int WINDOWWIDTH = 400;
		/// <summary>
		/// Modes narrower than 1024 or shorter than 720 get no button.
		/// </summary>
		private const int MINWIDTH = 1024;
		private const int MINHEIGHT = 720;
		private const int BUTTONWIDTH = 160;
		private const int BUTTONHEIGHT = 20;
		private MenuButton[] menuButtons;

		/// <summary>Time left before the user can change resolutions again</summary>
		private float changeTimer;

		/// <summary>Current window height based on screen layout</summary>
		private int windowHeight = 700;

		/// <summary>
		/// Constructor
		/// </summary>
		public ResolutionMenu()
		{
			// Options
			List<MenuButton> menuItems = new List<MenuButton>();

			#region Supported video modes
			// Sound
			Assets.screenManager.audiomanager.PlaySound("whoosh");

			// Resolution buttons
			uint modesCount = VideoMode.ModesCount;
			// Mode indices run from 0 to ModesCount - 1.
			for(int i = 0; i < modesCount; i++)
			{
				VideoMode mode = VideoMode.GetMode((uint)i);
				VideoMode mode2 = VideoMode.GetMode((uint)i);
				if(!mode2.IsValid())
					continue;

				// Ignore certain sizes
				int width = (int)mode.Width;
				int height = (int)mode.Height;
				if(width < MINWIDTH)
					continue;
				if(height < MINHEIGHT)
					continue;

				// Ignore duplicates
				bool duplicate = false;
				// Linear search over the buttons made so far: a width and height already present
				// gets no second button.
				for(int j = 0; j < menuItems.Count; j++)
				{
					if(width == menuItems[j].parameter1 && height == menuItems[j].parameter2)
					{
						duplicate = true;
						break;
					}
				}
				if(duplicate)
					continue;

				// Create a menu item for it
				MenuButton button = new MenuButton(0, 0, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickResolution));
				button.name = string.Format("{0}x{1}", width, height);
				// A height-to-width ratio below 0.7 counts as widescreen. For example, 1280x720
				// gives 0.5625 and gets " w", while 1280x1024 gives 0.8 and does not.
				if(((float)height / (float)width) < 0.7f)
					button.name += " w";
				// These carry the size to OnClickResolution, to the duplicate check above and to
				// the current-mode marker in DrawResolutionButton.
				button.parameter1 = width;
				button.parameter2 = height;

				menuItems.Add(button);
			}

			// These two must stay last, because PositionMenuItems and Draw address them as Length
			// - 2 and Length - 1.
			MenuButton customButton = new MenuButton(0, 0, 155, 50, new EventHandler<EventArgs>(OnClickCustom));
			customButton.name = "CUSTOM";
			MenuButton exitButton = new MenuButton(0, 0, 155, 50, new EventHandler<EventArgs>(OnClickExit));
			exitButton.name = "DONE";

			menuItems.Add(customButton);
			menuItems.Add(exitButton);

			menuButtons = menuItems.ToArray();
			PositionMenuItems();

			#endregion
		}

		/// <summary>
		/// Position menu items accordingly
		/// </summary>
		public override void PositionMenuItems()
		{
			int optionsWide = menuButtons.Length;
			// Each column holds half the total button count, at least 1 since the custom and done
			// buttons always exist. For example, 12 buttons give 6 rows.
			int optionsHigh = optionsWide / 2;
			int buttonsVert = 0;

			// Resolutions, below title
			Vector2 upperLeft;
			// The grid starts 80 left of center and is raised by half its height using integer
			// division: 6 rows give (-6/2)*20 = -60.
			upperLeft = Helpers.GetScreenCenter() + new Vector2(-80, -optionsHigh / 2 * BUTTONHEIGHT);
			int itemRow = 0;
			// The loop also places the custom button, which is then moved to the bottom row below.
			for(int i = 0; i < (menuButtons.Length - 1); i++)
			{
				buttonsVert++;
				menuButtons[i].SetPosition((int)upperLeft.X, ((int)upperLeft.Y + itemRow * BUTTONHEIGHT));
				itemRow++;
				// After optionsHigh buttons the row resets and the next column starts BUTTONWIDTH
				// to the right.
				if(buttonsVert >= optionsHigh)
				{
					buttonsVert = 0;
					itemRow = 0;
					upperLeft.X += BUTTONWIDTH;
				}
			}
			// Adds 200 pixels to the rows for the titles and the bottom buttons, capped at the
			// current video height; 6 rows give 320.
			windowHeight = optionsHigh * BUTTONHEIGHT + 200;
			windowHeight = Math.Min(windowHeight, Constants.optionsData.VideoHeight);

			// Buttons at the bottom
			menuButtons[menuButtons.Length - 2].SetPosition((int)Helpers.GetScreenCenter().X - 85,
				(int)Helpers.GetScreenCenter().Y + windowHeight / 2 - 40);
			// The custom button, placed just above, and this done button sit 85 pixels either side
			// of center, 40 above the window's bottom edge.
			menuButtons[menuButtons.Length - 1].SetPosition((int)Helpers.GetScreenCenter().X + 85,
				(int)Helpers.GetScreenCenter().Y + windowHeight / 2 - 40);
		}

		/// <summary>
		/// Event when user clicks a resolution
		/// </summary>
		private void OnClickResolution(object sender, EventArgs e)
		{
			// HACK: Ignore this message when we transition back from windowed size setting mode
			if(changeTimer > 0)
				return;

			// The clicked button arrives as sender, and its parameters hold the mode size.
			MenuButton button = (MenuButton)sender;
			this.ScreenManager.audiomanager.PlaySound("clickselect");
			// Starts the short lockout checked at the top of this method.
			changeTimer = 0.2f;
			Constants.optionsData.VideoWidth = (short)button.parameter1;
			Constants.optionsData.VideoHeight = (short)button.parameter2;
			// Rebuilds the application window from the options just written.
			this.ScreenManager.ChangeAppWindow(false, null);
		}

		/// <summary>
		/// Event when user clicks the custom resolution button
		/// </summary>
		private void OnClickCustom(object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("whoosh");
			// The custom screen is stacked on top, and this menu stays open beneath it.
			Assets.screenManager.AddScreen(new CustomResolution());
		}

		/// <summary>
		/// When the user clicks the back button
		/// </summary>
		private void OnClickExit(object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("whoosh");
			// Resolution picks only change the options in memory, so they are saved here on
			// leaving.
			ExitScreen();

			// This might be the last time we'll update the values, do the save now.
			StorageManager.SaveOptions(Constants.optionsData);
		}

		#region Input

		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			// Keeps falling below zero while idle; only whether it is above zero is ever tested.
			changeTimer -= elapsedTime;

			// Escape behaves like the done button.
			if(inputManager.PressEsc)
				OnClickExit(null, null);

			for(int i = 0; i < menuButtons.Length; i++)
				menuButtons[i].UpdateInput(elapsedTime, inputManager);
		}

		#endregion

		#region Drawing

		public override void Draw(float elapsedTime)
		{
			Color fadeColor = Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 192), Transition);
			ScreenManager.drawmanager.DrawFade(fadeColor);

			// Upper-left corner of the window
			Vector2 upperLeft = Helpers.GetScreenCenter() + new Vector2(-WINDOWWIDTH / 2, -windowHeight / 2);
			Vector2 adjust = new Vector2();
			// The same adjust offset is added to every element drawn below, so the whole window
			// slides in together.
			adjust.X = Helpers.PopLerp(Constants.optionsData.VideoWidth - upperLeft.X, -30, 0, Transition);
			upperLeft += adjust;

			// Paper
			this.ScreenManager.drawmanager.DrawPaper(upperLeft.X, upperLeft.Y,
				WINDOWWIDTH, windowHeight, Constants.PAPERCOLOR);

			// Title
			this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, "SELECT VIDEO RESOLUTION",
				new Vector2(Helpers.GetScreenCenter().X, Helpers.GetScreenCenter().Y - windowHeight / 2 + 25) + adjust,
				new Color(0,0,0,BUTTONWIDTH), 0, TextAlign.CenterCenter, 0.6f);
			// The second line explains the " w" suffix, and the third shows the current options
			// size, which the list marks with ">".
			this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, "w = widescreen",
				new Vector2(Helpers.GetScreenCenter().X, Helpers.GetScreenCenter().Y - windowHeight / 2 + 45) + adjust,
				new Color(0,0,0,96), 0, TextAlign.CenterCenter, 0.6f);
			this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, "" + Constants.optionsData.VideoWidth + "x" + Constants.optionsData.VideoHeight,
				new Vector2(Helpers.GetScreenCenter().X, Helpers.GetScreenCenter().Y - windowHeight / 2 + 65) + adjust,
				new Color(0, 0, 0, 96), 0, TextAlign.CenterCenter, 0.6f);

			// Resolutions
			for(int i = 0; i < menuButtons.Length - 2; i++)
				DrawResolutionButton(menuButtons[i], adjust);
			// Only these last two are drawn as real buttons; the rest appear only as text labels.
			menuButtons[menuButtons.Length - 2].Draw(adjust, 1.0f);	// custom
			menuButtons[menuButtons.Length - 1].Draw(adjust, 1.0f);	// done
		}

		/// <summary>
		/// Draw resolution button
		/// </summary>
		private void DrawResolutionButton(MenuButton button, Vector2 offset)
		{
			// Hovered labels are black, and the others are translucent at alpha 96.
			Color drawColor = (button.IsHovering ? Color.Black : new Color(0,0,0,96));
			
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, button.name,
				new Vector2(button.PositionX - 80, button.PositionY - 3) + offset, drawColor, 0, TextAlign.leftCenter, 0.6f);
			// The button whose size matches the current options gets a ">" 10 pixels left of its
			// label.
			if(button.parameter1 == Constants.optionsData.VideoWidth &&
				button.parameter2 == Constants.optionsData.VideoHeight)
			{
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, ">",
					new Vector2(button.PositionX - 10 - 80, button.PositionY - 3) + offset,
					drawColor, 0, TextAlign.leftCenter, 0.6f);
			}
		}

		#endregion

	}
}
