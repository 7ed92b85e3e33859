using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// The studio's other games, from the title screen: a note and a link to the studio's site
    /// (opened in the browser; the address is shown when no browser opens), and Back.
    /// </summary>
    class MoreGamesScreen : MenuScreen
    {
        const int WINDOWWIDTH = 520;
        const int WINDOWHEIGHT = 300;

        public MoreGamesScreen()
        {
            transitionOffTime = 0.1f;
            MenuButton siteButton = new MenuButton(0, 0, 400, 50, OnClickSite);
            siteButton.name = "Visit our site";
            siteButton.SetTooltip(Resources.TeltavelSite);
            MenuButton backButton = new MenuButton(0, 0, 400, 50, OnClickBack);
            backButton.name = "Back";
            backButton.SetTooltip("[Esc]");
            menuButtons = new MenuButton[] { siteButton, backButton };
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            PositionMenuItems();
        }

        public override void PositionMenuItems()
        {
            Vector2 center = Helpers.GetScreenCenter();
            menuButtons[0].SetPosition((int)center.X, (int)center.Y + 20);
            menuButtons[1].SetPosition((int)center.X, (int)center.Y + 85);
        }

        void OnClickSite(object sender, EventArgs e)
        {
            if (!Helpers.OpenBrowser(Resources.TeltavelSite, true))
                ScreenManager.AddScreen(new Popup(Resources.TeltavelSite, "Visit us at " + Resources.TeltavelSite));
        }

        void OnClickBack(object sender, EventArgs e)
        {
            ScreenManager.audiomanager.PlaySound("whoosh");
            ExitScreen();
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (inputManager.PressEsc)
            {
                OnClickBack(null, null);
                return;
            }
            base.UpdateInput(elapsedTime, inputManager);
        }

        public override void Draw(float elapsedTime)
        {
            ScreenManager.drawmanager.DrawFade(Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 192), Transition));
            Vector2 center = Helpers.GetScreenCenter();
            Vector2 offset = new Vector2(Helpers.PopLerp(Constants.optionsData.VideoWidth - (center.X - WINDOWWIDTH / 2), -30, 0, Transition), 0);
            ScreenManager.drawmanager.DrawPaper(center.X - WINDOWWIDTH / 2 + offset.X, center.Y - WINDOWHEIGHT / 2, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.din036, "MORE GAMES", center + offset + new Vector2(0, -WINDOWHEIGHT / 2 + 30), new Color(0, 0, 0, 72), 0, TextAlign.CenterCenter, 1.2f);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, "More games from Teltavel Games are on our site.", center + offset + new Vector2(0, -50), Color.Black, 0, TextAlign.CenterCenter, 0.6f);
            DrawButtons(elapsedTime, offset);
            if (ScreenManager.IsTopScreen(this))
                for (int i = 0; i < menuButtons.Length; i++)
                    menuButtons[i].DrawTooltip();
        }
    }
}
