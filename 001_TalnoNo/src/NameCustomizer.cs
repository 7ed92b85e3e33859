/*
 * Shows a modal text-entry dialog with a title, a text box and Cancel and OK buttons. The caller
 * passes a callback that receives the trimmed text in GenericArgs.string01 when OK succeeds;
 * Cancel closes without calling it. UpdateInput first lets the base class handle button clicks,
 * then updates the text box, then maps Enter to OK and Esc to Cancel.
 */
using System;

using SFML;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    /// <summary>
    /// This menu allows the player to enter a name of his/her liking.
    /// </summary>
    class NameCustomizer : MenuScreen
    {
        #region Properties

        string menuTitle;

        TextBox textBox;

        /// <summary>
        /// Callback supplied by the caller. If it is null, OK just closes the dialog.
        /// </summary>
        private event EventHandler<GenericArgs> onDone;
        #endregion


        #region Constructors

		public NameCustomizer(string title, EventHandler<GenericArgs> doneEvent, string defaultString)
		{
			onDone = doneEvent;
			menuTitle = title;

			Vector2 center = Helpers.GetScreenCenter();
			int windowWidth = 500;
			//--------------------------------------------------------------------------------
			// Setup the textbox.
			textBox = new TextBox(center + new Vector2(windowWidth / -2, -30), Assets.Fonts.accid036, 1.2f);
			// Input is capped at 30 characters, and a non-null default string is filled in at the
			// start.
			textBox.maxLength = 30;
			if (defaultString != null)
			{
				textBox.SetFinalString(defaultString);
			}
			
			//--------------------------------------------------------------------------------
			// Setup the OK and Cancel buttons.
			int posX = (int)center.X;
			int posY = (int)center.Y + 60;
			int buttonWidth = 100;
			int buttonHeight = 40;
			
			// Cancel is 100 left of centre and OK is 100 right of centre, both 60 below centre.
			MenuButton button01 = new MenuButton(posX - 100, posY, buttonWidth, buttonHeight, OnCancel);
			button01.name = "Cancel";
			
			MenuButton button02 = new MenuButton(posX + 100, posY, buttonWidth, buttonHeight, OnOK);
			button02.name = "OK";
			
			menuButtons = new MenuButton[]
			{
				button01, button02
			};
		}

		#endregion
		

		#region Methods

		private void OnOK(object sender, EventArgs e)
		{
			string strFinal = textBox.FinalString;
			// Input made only of whitespace trims to empty and is rejected with an error sound,
			// leaving the dialog open.
			strFinal = strFinal.Trim();
			
			if(strFinal.Length > 0)
			{
				GenericArgs GArgs = new GenericArgs();
				GArgs.string01 = strFinal;
				
				if (onDone != null)
				{
					onDone(this, GArgs);
				}
				
				ExitScreen();
				return;
			}
			else
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				return;
			}
		}

		private void OnCancel(object sender, EventArgs e)
		{
			// Cancel never raises onDone, so the caller gets no callback when the user cancels.
			Assets.screenManager.audiomanager.PlaySound("minedelete");
			ExitScreen();
        }
        
        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
			base.UpdateInput(elapsedTime, inputManager);

            textBox.Update(elapsedTime, inputManager);
			
			if (inputManager.PressEnter)
			{
                // Enter goes through the same trim and empty check as clicking OK.
                OnOK(this, null);
			}
            else if (inputManager.PressEsc)
            {
                OnCancel(this, null);
            }
        }
        
        public override void Draw(float elapsedTime)
        {
			ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 192), Transition));
			
			Vector2 center = Helpers.GetScreenCenter();
            int width = 640;
            int height = 200;
            int textBoxWidth = 520;
            int textBoxHeight = 50;
            // The starting offset puts the window's top edge at the bottom of the screen. The
            // window pops in past -40 and settles at 0.
            float offscreen = Constants.optionsData.VideoHeight - (center.Y - (height / 2));
            
            Vector2 windowOffset = new Vector2(0, 0);
			windowOffset.Y = Helpers.PopLerp(offscreen, -40, 0, Transition);
			center += windowOffset;
		
            Vector2 topLeft = center + new Vector2(width / -2, height / -2);

            ScreenManager.drawmanager.DrawPaper(topLeft.X, topLeft.Y, width, height, Constants.PAPERCOLOR);

            Vector2 middle = center + new Vector2(textBoxWidth / -2, textBoxHeight / -2) + windowOffset;
            middle.Y = middle.Y - 5;

            // Draw the textbox.
            ScreenManager.drawmanager.Draw(
                Sprites.blank,
                middle,
                new Color(255, 255, 255, 64),
                0, new Vector2(0, 0), new Vector2(textBoxWidth, textBoxHeight));
            textBox.Draw(elapsedTime, windowOffset, Transition);

            Vector2 pos = topLeft + new Vector2(width / 2, 30);
			string buffer = string.Format(menuTitle, new object[0]);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, buffer, pos, Color.Black, 0, TextAlign.CenterCenter, 0.6f);

            // [OK][Cancel]
            // These buttons are black.
            for (int i = 0; i < menubuttons.Length; ++i)
            {
                Vector2 pos2 = new Vector2(menuButtons[i].PositionX, menuButtons[i].PositionY);
				pos2 = pos2 + windowOffset;
                // Button labels follow the window offset and turn RESEARCHCOLOR while hovered.
                Color color = menuButtons[i].IsHovering ? Constants.RESEARCHCOLOR : Color.Black;
                
                ScreenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, menubuttons[i].name, pos2, color, 0, TextAlign.CenterCenter, 0.6f);
            }
        }

        #endregion
    }
}
