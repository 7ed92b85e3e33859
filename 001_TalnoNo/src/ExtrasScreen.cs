/*
 * Builds the Extras panel and the PanelScreen base it shares with other panels. ExtrasScreen makes
 * three equal buttons, stacks them from the screen center, and opens the version history or
 * developer notes screen on top of itself; Back exits. PanelScreen plays a whoosh on opening and
 * on every exit, maps Esc to exit, and draws the fading backdrop and the sliding paper panel. It
 * returns the panel's horizontal offset so that buttons drawn with it move along.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Extras from the title screen: the version history and the developer's notes (both read
    /// from the studio's server), and Back.
    /// </summary>
    class ExtrasScreen : PanelScreen
    {
        const int WINDOWWIDTH = 460;
        const int WINDOWHEIGHT = 300;

        public ExtrasScreen()
        {
            MenuButton versionButton = new MenuButton(0, 0, 360, 50, OnClickVersionHistory);
            versionButton.name = "Version history";
            versionButton.SetTooltip("What changed in", "each version.");
            MenuButton devnotesButton = new MenuButton(0, 0, 360, 50, OnClickDevnotes);
            devnotesButton.name = "Developer's notes";
            devnotesButton.SetTooltip("Notes from the", "developers.");
            MenuButton backButton = new MenuButton(0, 0, 360, 50, OnClickBack);
            backButton.name = "Back";
            backButton.SetTooltip("[Esc]");
            menuButtons = new MenuButton[] { versionButton, devnotesButton, backButton };
            PositionMenuItems();
        }

        public override void PositionMenuItems()
        {
            Vector2 center = Helpers.GetScreenCenter();
            for (int i = 0; i < menuButtons.Length; i++)
                menuButtons[i].SetPosition((int)center.X, (int)center.Y - 60 + i * 65);
        }

        void OnClickVersionHistory(object sender, EventArgs e)
        {
            // AddScreen stacks the new screen over this one, which stays beneath it.
            ScreenManager.AddScreen(new VersionHistoryScreen());
        }

        void OnClickDevnotes(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new DevnotesScreen());
        }

        public override void Draw(float elapsedTime)
        {
            // The panel's slide offset goes straight to the buttons, so they travel with the
            // paper.
            DrawButtonsAndTooltips(elapsedTime, DrawPanel("EXTRAS", WINDOWWIDTH, WINDOWHEIGHT));
        }
    }

    /// <summary>
    /// A paper panel over the title screen (extras, more games, profiles): it slides in from the
    /// right over a fade and closes with a whoosh on Back or Esc.
    /// </summary>
    class PanelScreen : MenuScreen
    {
        public PanelScreen()
        {
            transitionOffTime = 0.1f;
            Assets.screenManager.audiomanager.PlaySound("whoosh");
        }

        protected void OnClickBack(object sender, EventArgs e)
        {
            ExitScreen();
        }

        public override void ExitScreen()
        {
            // Putting the sound here plays it on every close, whether from Back, Esc or a
            // subclass.
            ScreenManager.audiomanager.PlaySound("whoosh");
            base.ExitScreen();
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (inputManager.PressEsc)
            {
                ExitScreen();
                // Returns early so the base menu input does not also act on the frame the panel
                // closes.
                return;
            }
            base.UpdateInput(elapsedTime, inputManager);
        }

        /// <summary>
        /// Draws the fade, the panel and its title; returns the panel's slide offset.
        /// </summary>
        protected Vector2 DrawPanel(string title, int width, int height)
        {
            ScreenManager.drawmanager.DrawFade(Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 192), Transition));
            Vector2 center = Helpers.GetScreenCenter();
            // The start value puts the panel's left edge at the screen's right edge. With
            // VideoWidth 1280, center X 640 and width 460, the left edge is 410 and the start
            // offset is 870, and 410 + 870 = 1280.
            Vector2 offset = new Vector2(Helpers.PopLerp(Constants.optionsData.VideoWidth - (center.X - width / 2), -30, 0, Transition), 0);
            ScreenManager.drawmanager.DrawPaper(center.X - width / 2 + offset.X, center.Y - height / 2, width, height, Constants.PAPERCOLOR);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.din036, title, center + offset + new Vector2(0, -height / 2 + 30), new Color(0, 0, 0, 72), 0, TextAlign.CenterCenter, 1.2f);
            return offset;
        }

        protected void DrawButtonsAndTooltips(float elapsedTime, Vector2 offset)
        {
            DrawButtons(elapsedTime, offset);
            // Tooltips are drawn only while this panel is the top screen, so a panel covered by a
            // child screen shows none.
            if (ScreenManager.IsTopScreen(this))
                for (int i = 0; i < menuButtons.Length; i++)
                    menuButtons[i].DrawTooltip();
        }
    }
}
