/*
 * Popup variant that draws a scientist icon by its title and its text in half-transparent black,
 * both at 1.2 scale.
 */
using SFML.Graphics;

namespace TalnoNo {
    class ResearchPopup : Popup {
        public ResearchPopup(string title, string text)
            : base(title, text) { }
        public override void DrawLogo(Vector2 titlePos) {
            ScreenManager.drawmanager.Draw(Sprites.scientistIcon, titlePos, Color.Black, 0, 1.2f);
        }
        public override void DrawText(Vector2 centerPos) {
            // Text is centred 13 pixels below the top-half offset; for a textBoxHeight of 100 it
            // lands at centerPos.Y minus 37.
            ScreenManager.drawmanager.DrawString(Assets.Fonts.accid036, DisplayString,
                new Vector2(centerPos.X, centerPos.Y + 23f-10 - textBoxHeight / 2), new Color(0, 0, 0, 128), 0, TextAlign.CenterCenter, 1.2f);
        }
    }
}
