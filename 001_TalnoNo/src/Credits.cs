using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// The credits, from the title screen and at the end of a won campaign: the lines scroll up
    /// once over a dark fade; Esc, Enter, Space or a click leaves early.
    /// </summary>
    class Credits : Screen
    {
        const float SCROLLSPEED = 40f; // pixels per second
        const int LINEHEIGHT = 30;

        static readonly string[] lines =
        {
            "CREDITS", "",
            "A game by", "TELTAVEL GAMES", "",
            "Music by", "THE VOLCANICS", "RICO MARLOWE", "",
            "Made with", "SFML LIBRARIES", "MONO LIBRARIES", "",
            "Thanks for playing!"
        };

        private float scroll;

        public Credits()
        {
            transitionOnTime = 0.5f;
            transitionOffTime = 0.5f;
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
            if (State == ScreenState.Deactivated || State == ScreenState.TransitionOff)
                return;
            scroll += SCROLLSPEED * elapsedTime;
            // Once the last line has passed the top edge the credits are over.
            if (scroll > Constants.optionsData.VideoHeight + lines.Length * LINEHEIGHT)
                ExitScreen();
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (inputManager.PressEsc || inputManager.PressEnter || inputManager.PressSpacebar || inputManager.MouseLeftClick)
                ExitScreen();
        }

        public override void Draw(float elapsedTime)
        {
            ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 240), Transition));
            float y = Constants.optionsData.VideoHeight - scroll;
            for (int i = 0; i < lines.Length; i++, y += LINEHEIGHT)
            {
                if (y < -LINEHEIGHT || y > Constants.optionsData.VideoHeight + LINEHEIGHT)
                    continue;
                bool isName = i > 0 && lines[i].ToUpper() == lines[i];
                ScreenManager.drawmanager.DrawString(isName ? Assets.Fonts.accid036 : Assets.Fonts.share018, lines[i],
                    new Vector2(Constants.optionsData.VideoWidth / 2, y), Helpers.fadeColor(isName ? Color.White : Constants.UICOLOR, Transition), 0, TextAlign.CenterCenter, isName ? 1.0f : 0.6f);
            }
        }
    }
}
