using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Extras from the title screen: the version history and the developer's notes (both read
    /// from the studio's server), and Back.
    /// </summary>
    class ExtrasScreen : MenuScreen
    {
        const int WINDOWWIDTH = 460;
        const int WINDOWHEIGHT = 300;

        public ExtrasScreen()
        {
            transitionOffTime = 0.1f;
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
            Assets.screenManager.audiomanager.PlaySound("whoosh");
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
            ScreenManager.AddScreen(new VersionHistoryScreen());
        }

        void OnClickDevnotes(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new DevnotesScreen());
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
            ScreenManager.drawmanager.DrawPaper(center.X - WINDOWWIDTH / 2 + offset.X, center.Y - WINDOWHEIGHT / 2 - 20, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.din036, "EXTRAS", center + offset + new Vector2(0, -WINDOWHEIGHT / 2 + 10), new Color(0, 0, 0, 72), 0, TextAlign.CenterCenter, 1.2f);
            DrawButtons(elapsedTime, offset);
            if (ScreenManager.IsTopScreen(this))
                for (int i = 0; i < menuButtons.Length; i++)
                    menuButtons[i].DrawTooltip();
        }
    }
}
