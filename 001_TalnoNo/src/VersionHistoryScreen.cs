/*
 * A modal screen that downloads a plain-text changelog over HTTP and shows it on a paper panel
 * sliding in from the right. Initialize takes the first downloaded line as the version and wraps
 * the rest to the panel width. When the download fails or yields fewer than two lines, Draw shows
 * a fallback note pointing to the website. One button opens the online changelog in a browser,
 * with a popup if that fails, and the other closes the screen, as Esc also does.
 */
using System;
using System.Net;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
    internal class VersionHistoryScreen : Screen
    {
        private MenuButton[] menuButtons;
        private string title;
        private string texts;
        
        /// <summary>
        /// Panel size in pixels. Button and text positions are derived from it and the screen
        /// center.
        /// </summary>
        private int WINDOWWIDTH = 950;
        private int WINDOWHEIGHT = 700;

        private int MARGINLEFT = 30;
        private int MARGINTOP = 20;

        public VersionHistoryScreen()
        {
            int centerX = (int)Helpers.GetScreenCenter().X;
            int centerY = (int)Helpers.GetScreenCenter().Y;
            // Buttons sit 50 pixels above the panel's bottom, but never lower than 30 pixels above
            // the window's bottom. With the center at Y 384 this gives 384 + 350 - 50 = 684, and
            // the cap of 768 - 30 = 738 leaves it unchanged.
            int buttonY= centerY + WINDOWHEIGHT / 2 - 50;
            buttonY=Math.Min(buttonY, Constants.optionsData.VideoHeight - 30);


            MenuButton viewButton = new MenuButton(centerX - 85, buttonY, 720, 50, OnClickView);
            viewButton.name = "VIEW PREVIOUS CHANGELOGS";
            MenuButton doneButton = new MenuButton(centerX + 370, buttonY, 150, 50, OnClickExit);
            doneButton.name="DONE";

            menuButtons = new MenuButton[] { viewButton, doneButton };

            // Play sound swoosh
            Assets.screenManager.audiomanager.PlaySound("whoosh");

        }

        public override void Initialize()
        {
            string[] formattedData=GetRawData();

            // With no network, a failed download or only a version line, title and texts stay null
            // and Draw shows the fallback message.
            if (formattedData == null || formattedData.Length <= 1)
                return;

            title = string.Format("Version {0} changelog", formattedData[0]);

            // Lines after the first are joined with newlines and wrapped to the panel width minus
            // the left margin, at the 0.6 scale Draw uses.
            for (int i = 1; i < formattedData.Length; i++)
            {
                texts = texts + formattedData[i]+"\n";
            }

            texts=this.ScreenManager.drawmanager.StringWrap(texts, WINDOWWIDTH - MARGINLEFT, Assets.Fonts.share018,
                0.6f);

            base.Initialize();  // base last
        }

        private string[] GetRawData()
        {
            string[] rawLines=null;
            // Any exception from the download is swallowed, so the result is null both offline and
            // on failure. Otherwise the text is split on either line ending, with empty lines
            // dropped.
            if (!Helpers.IsNetworkAvailable())
                return null;

            string url = "http://www.studio.example/atomzombiesmasher/version.txt";

            string urlData = null;

            try
            {
                WebClient client = new WebClient();
                urlData = client.DownloadString(url);

                rawLines = urlData.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch
            {

            }

            return rawLines;
        }

        private void OnClickExit(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");

            ExitScreen();
        }

        private void OnClickView(object sender, EventArgs e)
        {
            this.ScreenManager.audiomanager.PlaySound("chime");

            // If the browser cannot be opened, a popup shows the address instead.
            if (!Helpers.OpenBrowser("http://www.studio.example/atomzombiesmasher/help.htm#versions"))
            {
                Popup popup = new Popup("VIEW CHANGELOGS", "Please visit our site at:\nhttp://www.studio.example/atomzombiesmasher/help.htm");
                this.ScreenManager.AddScreen(popup);
            }
        }



        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // Esc exits the screen, but the buttons are still updated in the same frame.
            if (inputManager.PressEsc)
                OnClickExit(null, null);

            for (int x = 0; x < menuButtons.Length; x++)
                menuButtons[x].UpdateInput(elapsedTime, inputManager);
        }

        public override void Draw(float elapsedTime)
        {
            // The background darkens from transparent to alpha 192 as Transition goes from 0 to 1.
            Color fadecolor = Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 192), this.Transition);
            this.ScreenManager.drawmanager.DrawFade(fadecolor);

            // Background
            Vector2 paperPosition = Helpers.GetScreenCenter() +
                new Vector2(WINDOWWIDTH / -2, WINDOWHEIGHT / -2);


            Vector2 menuOffset = new Vector2(0, 0);
            // The horizontal slide comes from PopLerp, starting at the window's right edge,
            // passing -50 and ending at 0 as Transition rises. The paper uses it only while
            // Transition is below 1; the buttons and text always do.
            menuOffset.X = Helpers.PopLerp(Constants.optionsData.VideoWidth - paperPosition.X, -50.0f, 0.0f, this.Transition);

            if (Transition < 1)
                paperPosition += menuOffset;
            this.ScreenManager.drawmanager.DrawPaper(paperPosition.X, paperPosition.Y, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);

            for (int x = 0; x < menuButtons.Length; x++)
            {
                menuButtons[x].Draw(menuOffset, 1.0f);
                menuButtons[x].DrawTooltip();
            }

            // print changelog text
            Vector2 textPosition=Helpers.GetScreenCenter() +
                new Vector2(WINDOWWIDTH / -2, WINDOWHEIGHT / -2)+menuOffset;
            textPosition.X += MARGINLEFT;
            textPosition.Y += MARGINTOP;

            // Keeps the title at least 30 pixels from the top on small windows.
            textPosition.Y = Math.Max(textPosition.Y, 30);

            if (!string.IsNullOrEmpty(texts) && !string.IsNullOrEmpty(title))
            {
                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.fette036, title,
                    textPosition,
                    new Color(0, 0, 0,140), 0, TextAlign.leftTop, 1.2f);

                // The body starts 45 pixels below the title.
                textPosition.Y += 45;

                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, texts,
                    textPosition,
                    new Color(0, 0, 0, 160), 0, TextAlign.leftTop, 0.6f);
            }
            else
            {
                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.accid036, "See all version changelogs at:",

                    Helpers.GetScreenCenter()+menuOffset + new Vector2(0,-25),
                    new Color(0,0,0,112), 0, TextAlign.CenterCenter, 1.2f);

                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, "http://www.studio.example/atomzombiesmasher/help.htm",

                    Helpers.GetScreenCenter() + menuOffset + new Vector2(0, +10),
                    new Color(0, 0, 0,192), 0, TextAlign.CenterCenter, 0.8f);
            }
            
        }


    }
}
