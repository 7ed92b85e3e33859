/*
 * Shows a panel with a short note and two buttons, one to open the site in a browser and one to go
 * back. The constructor builds both buttons at the origin, and PositionMenuItems then places them
 * relative to the screen centre. Draw takes the panel offset from DrawPanel and applies it to the
 * text and the buttons.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// The studio's other games, from the title screen: a note and a link to the studio's site
    /// (opened in the browser; the address is shown when no browser opens), and Back.
    /// </summary>
    class MoreGamesScreen : PanelScreen
    {
        const int WINDOWWIDTH = 520;
        const int WINDOWHEIGHT = 300;

        public MoreGamesScreen()
        {
            MenuButton siteButton = new MenuButton(0, 0, 400, 50, OnClickSite);
            siteButton.name = "Visit our site";
            siteButton.SetTooltip(Resources.TeltavelSite);
            MenuButton backButton = new MenuButton(0, 0, 400, 50, OnClickBack);
            backButton.name = "Back";
            backButton.SetTooltip("[Esc]");
            menuButtons = new MenuButton[] { siteButton, backButton };
            // PositionMenuItems indexes menuButtons[0] and [1], so it must run after the array is
            // set.
            PositionMenuItems();
        }

        /// <summary>
        /// Stacks the two 50-pixel-high buttons 65 pixels apart, centred 20 and 85 pixels below the
        /// screen centre.
        /// </summary>
        public override void PositionMenuItems()
        {
            Vector2 center = Helpers.GetScreenCenter();
            menuButtons[0].SetPosition((int)center.X, (int)center.Y + 20);
            menuButtons[1].SetPosition((int)center.X, (int)center.Y + 85);
        }

        void OnClickSite(object sender, EventArgs e)
        {
            // When OpenBrowser returns false, a popup shows the site address so the player can
            // enter it by hand.
            if (!Helpers.OpenBrowser(Resources.TeltavelSite, true))
                ScreenManager.AddScreen(new Popup(Resources.TeltavelSite, "Visit us at " + Resources.TeltavelSite));
        }

        public override void Draw(float elapsedTime)
        {
            // The returned offset shifts the note, drawn 50 pixels above centre, and the buttons
            // together with the panel.
            Vector2 offset = DrawPanel("MORE GAMES", WINDOWWIDTH, WINDOWHEIGHT);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, "More games from Teltavel Games are on our site.", Helpers.GetScreenCenter() + offset + new Vector2(0, -50), Color.Black, 0, TextAlign.CenterCenter, 0.6f);
            DrawButtonsAndTooltips(elapsedTime, offset);
        }
    }
}
