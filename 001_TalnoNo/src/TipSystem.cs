/*
 * Keeps a fixed list of tips and an index into it that starts at a random tip. Activate stores the
 * box rectangle and switches the system on; until then UpdateInput and Draw return at once. Each
 * frame UpdateInput tests the mouse against the rectangle and advances the index on a left click
 * inside it, and Draw paints a translucent panel, a heading and the current tip, all faded by the
 * transition value.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// The gameplay tip box on the mission results screen, placed by Activate with its pointer
    /// side: it shows one tip at a time; a click on the box shows the next.
    /// </summary>
    public class TipSystem
    {
        /// <summary>
        /// The order here is the cycling order. The constructor and NextTip use tips.Length, so
        /// entries can be added or removed without other changes.
        /// </summary>
        static readonly string[] tips = {
            "Zed infect the civilians they touch. Every infection makes another Zed.",
            "Artillery shells take a few seconds to land. Aim where the Zed will be.",
            "The helicopter only takes civilians near its landing zone.",
            "Barricades block streets. Zed walk around them, or get stuck.",
            "Landmines go off when Zed step on them.",
            "Zed Bait draws every Zed nearby to one spot.",
            "Snipers on rooftops pick off Zed in the streets around them.",
            "Infantry shoot any Zed they can see, but Zed that reach them kill them.",
            "Night falls when the timer runs out. Get the civilians out before then."
        };

        private int x, y, width, height;
        private Cardinal direction;
        private bool isActive;
        private int tipIndex;
        private bool isHovering;

        public TipSystem()
        {
            // Random.Next(n) gives 0 to n - 1, so any of the nine tips can be shown first. Without
            // a shared generator the first tip is used.
            tipIndex = Helpers.random != null ? Helpers.random.Next(tips.Length) : 0;
        }

        public void Activate(int x, int y, int width, int height, Cardinal direction)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.direction = direction;
            isActive = true;
        }

        public void NextTip()
        {
            // Wraps to the start: with nine tips, index 8 goes to 0.
            tipIndex = (tipIndex + 1) % tips.Length;
        }

        public void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (!isActive)
                return;
            isHovering = Helpers.IsPointInBox(x, x + width, y, y + height, inputManager.MousePos.X, inputManager.MousePos.Y);
            if (isHovering && inputManager.MouseLeftClick)
            {
                NextTip();
                Assets.screenManager.audiomanager.PlaySound("pageturn");
            }
        }

        public void Draw(float transition)
        {
            if (!isActive || transition <= 0)
                return;
            Color bg = Helpers.fadeColor(new Color(0, 0, 0, 192), transition);
            Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(x, y), bg, 0, new Vector2(0, 0), new Vector2(width, height));
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, "TIP", new Vector2(x + 10, y + 8), Helpers.fadeColor(Constants.UICOLOR, transition), 0, TextAlign.leftTop, 0.6f);
            // The wrap width leaves the 10-pixel inset on both sides. The text starts 30 pixels
            // down, below the heading drawn at y + 8.
            string text = Assets.screenManager.drawmanager.StringWrap(tips[tipIndex], width - 20, Assets.Fonts.share018, 0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, text, new Vector2(x + 10, y + 30), Helpers.fadeColor(Color.White, transition), 0, TextAlign.leftTop, 0.6f);
        }
    }
}
