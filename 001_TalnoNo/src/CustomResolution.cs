/*
 * Shows a modal dialog where the player types a custom window width and height into two numeric
 * text boxes, then applies or cancels. Keystrokes reach only the box chosen by activefield.
 * Clicking one of two undrawn field buttons or pressing Tab switches the box. Esc cancels and
 * Enter applies. Applying trims both strings and rejects empty or out-of-range values with an
 * error sound and a popup. Otherwise it writes the size into the shared options data, rebuilds the
 * window, saves the options and closes. Draw slides a paper panel in with Transition and shows the
 * active box in white.
 */
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
    class CustomResolution : Screen
    {
        /// <summary>
        /// Panel height, which also places Cancel and Apply: with a height of 230 their Y is c.Y +
        /// 115 - 40 = c.Y + 75.
        /// </summary>
        private int WINDOWHEIGHT = 230;
        private const int WINDOWWIDTH = 500;
        private const int BUTTONWIDTH = 160;
        private const int BUTTONHEIGHT = 20;

        private MenuButton[] menuButtons;
        private MenuButton[] fieldButtons;
        private TextBox widthbox;
        private TextBox heightbox;
        /// <summary>
        /// 0 means the width box takes keystrokes and is drawn white; 1 means the height box does.
        /// UpdateInput, Tab handling and Draw all treat any value other than 0 as the height box.
        /// </summary>
        private int activefield = 0;

        public CustomResolution()
        {
            // Layout is computed once from the video size current at construction. The width box
            // sits 220 px left of centre, the height box 40 px right, and both sit 35 px above
            // centre.
            Point c = new Point(Constants.optionsData.VideoWidth / 2,Constants.optionsData.VideoHeight / 2);
            widthbox = new TextBox(new Vector2(c.X - 220, c.Y - 35), Assets.Fonts.fette036, 1.2f);
            widthbox.onlyNumbers = true;
            heightbox = new TextBox(new Vector2(c.X + 40, c.Y - 35), Assets.Fonts.fette036, 1.2f);
            heightbox.onlyNumbers = true;

            MenuButton cancelButton = new MenuButton(c.X - 150, c.Y + WINDOWHEIGHT / 2 - 40, BUTTONWIDTH, 50, OnClickCancel);
            cancelButton.name = "CANCEL";
            MenuButton applyButton = new MenuButton(c.X + 90, c.Y + WINDOWHEIGHT / 2 - 40, 290, 50, OnClickResolution);
            applyButton.name = "APPLY";

            menuButtons = new MenuButton[] { cancelButton, applyButton };


            // These are click targets for the text boxes. A 200x48 button centred at Position.X -
            // 10 + 100 and Position.Y + 24 covers Position.X - 10 to Position.X + 190, which
            // matches the 200x48 background drawn in Draw at Position + (-10, 0). They take input
            // but are never drawn.
            MenuButton width = new MenuButton((int)widthbox.Position.X - 10 + 100, (int)widthbox.Position.Y + 24, 200, 48, OnClickWidth);
            MenuButton height = new MenuButton((int)heightbox.Position.X - 10 + 100, (int)heightbox.Position.Y + 24, 200, 48, OnClickHeight);

            fieldButtons = new MenuButton[] { width, height };

        }

        private void OnClickWidth(object sender, System.EventArgs e)
        {
            activefield = 0;
        }

        private void OnClickHeight(object sender, System.EventArgs e)
        {
            activefield = 1;

        }
        private void OnClickResolution(object sender, System.EventArgs e)
        {
            // The trimmed text is written back into the boxes, so the emptiness check, the parse
            // and later display all see the same string.
            this.widthbox.SetFinalString(widthbox.FinalString.Trim());
            this.heightbox.SetFinalString(heightbox.FinalString.Trim());
            // Whitespace-only input lands here too, because it is empty after the trim above.
            if (string.IsNullOrEmpty(widthbox.FinalString) || string.IsNullOrEmpty(heightbox.FinalString))
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("EMPTY FIELDS", "You need to enter a width and height."));
                return;
            }
            short parsedWidth, parsedHeight;
            // Parsing into short caps each side at 32767, so for example 40000 fails here and
            // shows the size popup.
            if (!short.TryParse(widthbox.FinalString, out parsedWidth) || !short.TryParse(heightbox.FinalString, out parsedHeight))
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("INVALID SIZE", "The entered width or height is too large."));
                return;
            }
            // The new size is stored in the shared options before the rebuild and save. It stays
            // stored even if the try block below throws.
            Constants.optionsData.VideoWidth = parsedWidth;
            Constants.optionsData.VideoHeight = parsedHeight;
            // An exception from rebuilding the window or saving is swallowed, and the screen
            // closes either way.
            try
            {
                this.ScreenManager.ChangeAppWindow(false,null) ;
                StorageManager.SaveOptions(Constants.optionsData);
            }
            catch
            {

            }
            ExitScreen();
        }

        private void OnClickCancel(object sender, System.EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            ExitScreen();

        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // Esc and Enter are checked before typing is processed, so Enter applies whatever the
            // boxes held at the start of this frame.
            if (inputManager.PressEsc)
            {
                OnClickCancel(null, null);
            }
            if (inputManager.PressEnter)
            {
                OnClickResolution(null, null);
            }
            if (activefield == 0)
            {
                widthbox.Update(elapsedTime, inputManager);
            }
            else
            {
                heightbox.Update(elapsedTime, inputManager);
            }

            // Tab is handled after the active box has been updated, so the other box only starts
            // receiving keys on the next frame.
            if (inputManager.PressTab)
            {
                if (activefield == 0)
                {
                    activefield = 1;
                }
                else
                {
                    activefield = 0;
                }
            }

            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].UpdateInput(elapsedTime, inputManager);
            }
            for (int i = 0; i < fieldButtons.Length; i++)
            {
                fieldButtons[i].UpdateInput(elapsedTime, inputManager);
            }
        }

        public override void Draw(float elapsedTime)
        {
            // The backdrop darkens from fully transparent to alpha 192 as Transition goes from 0
            // to 1.
            Color black = Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 192), Transition);
            this.ScreenManager.drawmanager.DrawFade(black);
            Vector2 offset = Helpers.GetScreenCenter() + new Vector2(-WINDOWWIDTH / 2, -WINDOWHEIGHT / 2);
            Vector2 offset2 = new Vector2(0, 0);
            // The horizontal slide offset is driven by Transition with the arguments VideoWidth -
            // offset.X, -30 and 0. Every panel element adds offset2, so the whole panel moves as
            // one.
            offset2.X = Helpers.PopLerp(Constants.optionsData.VideoWidth - offset.X, -30, 0, Transition);
            offset += offset2;
            this.ScreenManager.drawmanager.DrawPaper(offset.X, offset.Y, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.fette036, "CUSTOM VIDEO RESOLUTION", Helpers.GetScreenCenter() + new Vector2(0, -WINDOWHEIGHT / 2 + 25) + offset2, new Color(0, 0, 0, 210), 0f, TextAlign.CenterCenter, 0.6f);
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din027, string.Format("Current resolution: {0}x{1}", Constants.optionsData.VideoWidth, Constants.optionsData.VideoHeight), Helpers.GetScreenCenter() + new Vector2(0, -WINDOWHEIGHT / 2 + 50) + offset2, new Color(0, 0, 0, BUTTONWIDTH), 0f, TextAlign.CenterCenter, 0.6f);
            // These black rectangles are one pixel larger on each side than the field backgrounds
            // drawn next, so they show as borders.
            this.ScreenManager.drawmanager.Draw(Sprites.blank, widthbox.Position + new Vector2(-11, -1) + offset2, Color.Black, 0, new Vector2(0, 0), new Vector2(200 + 2, 48 + 2));
            this.ScreenManager.drawmanager.Draw(Sprites.blank, heightbox.Position + new Vector2(-11, -1) + offset2, Color.Black, 0f, new Vector2(0, 0), new Vector2(200 + 2, 48 + 2));
            // Inactive boxes use a colour halfway between the paper colour and white; the active
            // box is pure white.
            Color textboxbackground = Helpers.Lerp(Constants.PAPERCOLOR, Color.White, 0.5f);
            this.ScreenManager.drawmanager.Draw(Sprites.blank, widthbox.Position + new Vector2(-10, 0) + offset2, activefield != 0 ? textboxbackground : Color.White, 0f, new Vector2(0, 0), new Vector2(200, 48));
            this.ScreenManager.drawmanager.Draw(Sprites.blank, heightbox.Position + new Vector2(-10, 0) + offset2, activefield == 0 ? textboxbackground : Color.White, 0f, new Vector2(0, 0), new Vector2(200, 48));
            widthbox.Draw(elapsedTime, offset2, Transition);
            heightbox.Draw(elapsedTime, offset2, Transition);
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din027, "X", Helpers.GetScreenCenter() + offset2 + new Vector2(0, -16), Color.Black, 0, TextAlign.CenterCenter, 0.9f);
            // Only Cancel and Apply are drawn here; the field buttons show only through the
            // rectangles above.
            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].Draw(offset2, 1f);
            }

        }
    }

}
