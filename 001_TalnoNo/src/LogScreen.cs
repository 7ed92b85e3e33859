/*
 * Shows the player's campaign log on a scrollable paper page with EXPORT and DONE buttons. The
 * constructor measures the log text once so ClampScrollPos knows how long the page is. UpdateInput
 * turns keys, the wheel and dragging into a scroll target and eases listOffset toward it. Draw
 * shifts the whole page by listOffset, which is 0 at the top and negative further down. Export
 * writes the log to the first of three folders that accepts it and reports the result in a popup.
 */
using System;

using SFML;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    class LogScreen : Screen
    {
        #region Constants

        private const int WINDOWWIDTH = 650;

        private const int LEFTMARGIN = 70;

        private const int HEADERHEIGHT = 130;

        private const int FOOTERHEIGHT = 80;

        private const int BUTTONWIDTH = 150;

        #endregion


        #region Properties

        /// <summary>
        /// Measured height of the log text alone. The header and footer heights are added where
        /// needed.
        /// </summary>
        private int pageHeight;

        private string logText;

        /// <summary>
        /// Current vertical shift of the page: 0 shows the top, and negative values scroll down.
        /// </summary>
        private float listOffset;

        /// <summary>
        /// Progress from 0 to 1 of the ease from listOffsetOrigin to listOffsetTarget. ScrollList
        /// resets it to 0.
        /// </summary>
        private float listTransition;

        private float listOffsetOrigin;

        private float listOffsetTarget;

        /// <summary>
        /// Mouse Y from the previous drag frame, used to turn drag movement into a scroll delta.
        /// </summary>
        private int mouseClickPos;

        private MenuButton[] menuButtons;

        #endregion


        #region Constructor

        public LogScreen(Player player)
        {
            logText = player.CampaignLog;
            // Measured with the same font and 0.6 scale that Draw uses for the log, so the scroll
            // limits match the drawn text.
            int textheight = (int)Assets.screenManager.drawmanager.GetStringHeight(logText, Assets.Fonts.share018, 0.6f);
            pageHeight = textheight;

            // The buttons sit 90 pixels right of the page's right edge. At width 1024 that is 512
            // + 325 + 90 = 927, with DONE 36 below EXPORT.
            int posX = Constants.optionsData.VideoWidth / 2 + WINDOWWIDTH / 2 + 90;
            int posY = Constants.optionsData.VideoHeight - 110;

            MenuButton button01 = new MenuButton(posX, posY, BUTTONWIDTH, 30, OnClickExport);
            button01.name = "EXPORT";

            MenuButton button02 = new MenuButton(posX, posY + 36, BUTTONWIDTH, 30, OnClickDone);
            button02.name = "DONE";

            menuButtons = new MenuButton[2]
            {
                button01, button02
            };

            Assets.screenManager.audiomanager.PlaySound("pageturn");
        }

        #endregion


        #region Methods

        private void OnClickExport(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            int month = now.Month;
            int day = now.Day;
            int hour = now.Hour;
            int minute = now.Minute;

            // The file name is built from the short month name, day, hour and minute, so two
            // exports in the same minute get the same name.
            string filename = string.Format("AtomZombieLog_{0}{1}_{2}-{3}.txt",
                Helpers.GetMonthNameShort(month), day, hour, minute);

            string desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string desktopPath = System.IO.Path.Combine(desktopFolder, filename);

            string appdataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string appdataPath = System.IO.Path.Combine(appdataFolder, filename);

            string currentFolder = Environment.CurrentDirectory;
            string currentPath = System.IO.Path.Combine(currentFolder, filename);

            // Folders are tried in the order desktop, working directory, application data. The
            // first write that succeeds reports its path and stops the search.
            if (Helpers.WriteTextFile(logText, desktopPath))
            {
                Assets.screenManager.audiomanager.PlaySound("signature");
                string message = string.Format("Campaign Log has been saved to desktop.\n\n{0}", desktopPath);
                Assets.screenManager.AddScreen(new Popup("EXPORT SUCCESSFUL", message));
            } 
            else if (Helpers.WriteTextFile(logText, currentPath))
            {
                Assets.screenManager.audiomanager.PlaySound("signature");
                string message = string.Format("Campaign Log has been saved.\n\n{0}", currentPath);
                Assets.screenManager.AddScreen(new Popup("EXPORT SUCCESSFUL", message));
            } 
            else if (Helpers.WriteTextFile(logText, appdataPath))
            {
                Assets.screenManager.audiomanager.PlaySound("signature");
                string message = string.Format("Campaign Log has been saved.\n\n{0}", appdataPath);
                Assets.screenManager.AddScreen(new Popup("EXPORT SUCCESSFUL", message));
            } 
            else 
            {
                Assets.screenManager.audiomanager.PlaySound("clickError");
                Assets.screenManager.AddScreen(new Popup("EXPORT ERROR", "Failed to export campaign log to .txt file."));
            }
        }

		private void OnClickDone (object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("pageturn");
			ExitScreen();
		}
        
        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
			// Closing is requested here, but the rest of the input is still processed this frame.
			if (inputManager.PressEnter || inputManager.PressF2 || inputManager.PressEsc)
            {
                OnClickDone(null, null);
            }

            for (int i = 0; i < menuButtons.Length; ++i)
            {
                menuButtons[i].UpdateInput(elapsedTime, inputManager);
            }
            
            // Scrolling functionality.
			if (listTransition < 1)
			{
                // Eases listOffset toward the target. GetDelta with 0.2 sets how fast the
                // transition advances toward 1.
                listTransition = Helpers.Clamp(listTransition + Helpers.GetDelta(elapsedTime, 0.2f));
				listOffset = Helpers.Lerp(listOffsetOrigin, listOffsetTarget, listTransition);
            }
            
            if (inputManager.PressHome)
            {
				// int.MaxValue clamps to 0, the top, and int.MinValue clamps to the lowest allowed
				// offset. The page-turn sound plays only if the position changes.
				if (ScrollList(int.MaxValue))
				{
					Assets.screenManager.audiomanager.PlaySound("pageturn");
				}
            }
            else if (inputManager.PressEnd)
            {
				if (ScrollList(int.MinValue))
				{
					Assets.screenManager.audiomanager.PlaySound("pageturn");
				}
            }
			if (inputManager.PressPgup)
			{
				// Page Up moves the page down by a full screen height, toward the top, and the
				// clamp stops it at 0.
				ScrollList(listOffset + Constants.optionsData.VideoHeight);
			}
			else if (inputManager.PressPgdn)
			{
				ScrollList(listOffset + -Constants.optionsData.VideoHeight);
			}
			if (inputManager.MouseWheelDown || inputManager.PressDown)
			{
				// The mouse wheel and arrow keys scroll in steps of 200 pixels.
				ScrollList(listOffset + -200);
			}
			else if (inputManager.MouseWheelUp || inputManager.PressUp)
			{
				ScrollList(listOffset + 200);
			}
            
            if (inputManager.MouseLeftClick)
            {
                mouseClickPos = inputManager.MousePos.Y;
			}
            // We should be able to drag anywhere in the window rather than just the top.
            if (inputManager.MouseLeftHeld)
            {
                // Adds the mouse movement since the last frame, then resets mouseClickPos so each
                // frame counts only new movement.
                listOffset += inputManager.MousePos.Y - mouseClickPos;
                listOffset = ClampScrollPos(listOffset);
                mouseClickPos = inputManager.MousePos.Y;
            }
        }

        /// <summary>
        /// Returns true if the menu successfully scrolled. Returns false if the bounds were reached.
		/// </summary>
		private bool ScrollList(float desiredPos)
		{
            // Starts a fresh ease from the current offset to the clamped target. It returns false
            // when the page is already there, for example Home while already at the top.
            desiredPos = ClampScrollPos(desiredPos);

            bool trigger = (desiredPos != listOffset);
			listOffsetTarget = desiredPos;
			listOffsetOrigin = listOffset;
			listTransition = 0;
			return trigger;
		}

        private float ClampScrollPos(float desiredPos)
        {
            if (desiredPos > 0)
            {
                desiredPos = 0;
            }
            else
            {
                int halfScreenHeight = Constants.optionsData.VideoHeight / 2;
                int pageHeightFull = pageHeight + HEADERHEIGHT;
                // The lowest offset keeps the page bottom at half the screen height. With
                // pageHeight 1000 and VideoHeight 768 it is -1130 + 384 = -746.
                if (desiredPos < -pageHeightFull + halfScreenHeight)
                {
                    desiredPos = -pageHeightFull + halfScreenHeight;
                }
            }

            // Needed for short logs: with pageHeight 100 the lower bound is -230 + 384 = 154,
            // which is positive. The result is forced back to 0, so the page cannot scroll.
            if (desiredPos > 0)
            {
                desiredPos = 0;
            }
            return desiredPos;
        }
        
        public override void Draw(float elapsedTime)
        {
			Color fadecolor = Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 192), Transition);
			Assets.screenManager.drawmanager.DrawFade(fadecolor);

            int screenWidth = Constants.optionsData.VideoWidth;

			Vector2 pos = new Vector2(screenWidth / 2 - WINDOWWIDTH / 2, 40);
			
			// Do a fancy transition when the screen gets added.
			if (Transition < 1)
			{
				// The page pops up from the bottom of the screen, overshooting 30 above its
				// resting Y of 40.
				pos.Y = Helpers.PopLerp(Constants.optionsData.VideoHeight, pos.Y - 30, pos.Y, Transition);
			}
			
			// Add the list offset in at the end so that the list opens much faster during the transition.
			pos.Y = pos.Y + listOffset;

            int pageHeightCheck = pageHeight + HEADERHEIGHT + FOOTERHEIGHT;
			// The paper covers the header, text and footer, and is never shorter than the screen
			// height minus 100.
			pageHeightCheck = Math.Max(pageHeightCheck, Constants.optionsData.VideoHeight - 100);
			
            Assets.screenManager.drawmanager.DrawPaper(pos.X, pos.Y, WINDOWWIDTH, pageHeightCheck, Constants.PAPERCOLOR);

            Vector2 coordinates = new Vector2(pos.X + WINDOWWIDTH / 2, pos.Y);

            // Header

            coordinates.Y = coordinates.Y + 50;

            Assets.screenManager.drawmanager.Draw(
                Sprites.menu.nuevosCrest56x56,
                coordinates,
                Color.White,
                0, 1.0f);

            coordinates.Y = coordinates.Y + 45;
            Assets.screenManager.drawmanager.DrawString(
                Assets.Fonts.din027,
                "CAMPAIGN LOG",
                coordinates,
                new Color(0, 0, 0, 160),
                0, TextAlign.CenterBottom, 1.0f);

            coordinates.Y = coordinates.Y + 20;
            Assets.screenManager.drawmanager.DrawString(
                Assets.Fonts.din015,
                "NUEVOS AIRES DEPT. OF TRUTH",
                coordinates,
                new Color(0, 0, 0, 160),
                0, TextAlign.CenterBottom, 0.4f);


            

            Assets.screenManager.drawmanager.DrawString(
                Assets.Fonts.share018,
                logText,
                new Vector2(pos.X + LEFTMARGIN, pos.Y + HEADERHEIGHT),
                new Color(0, 0, 0, 192),
                0, TextAlign.leftTop, 0.6f
            );

            // Draw click areas
            for (int i = 0; i < menuButtons.Length; ++i)
            {
                DrawMenuButtons(i);
            }
        }

        private void DrawMenuButtons(int index)
        {
            if (!menuButtons[index].active)
            {
                return;
            }

            Vector2 pos = new Vector2(menuButtons[index].PositionX, menuButtons[index].PositionY);

            // Buttons slide in from the right during the transition. The rectangle always adds
            // offset, while the label adds it only while Transition is below 1.
            float offset = Helpers.PopLerp(200, -30, 0, Transition);
            if (Transition < 1)
            {
                pos.X = pos.X + offset;
            }

            // Hovering swaps the text and border colours.
            Color textColor = menuButtons[index].IsHovering ? new Color(0, 0, 0) : Constants.UICOLOR;
            Color borderColor = menuButtons[index].IsHovering ? Constants.UICOLOR : new Color(0, 0, 0);

            ScreenManager.drawmanager.DrawRoundRectangle(new Vector2(menuButtons[index].PositionX + offset, menuButtons[index].PositionY), menuButtons[index].Width, borderColor, 30);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, menuButtons[index].name, pos + new Vector2(0, -4), textColor, 0, TextAlign.CenterCenter, 0.6f);
        }

        #endregion
    }
}
