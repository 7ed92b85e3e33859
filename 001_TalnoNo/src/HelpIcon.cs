/*
 * Each frame a caller passes the same column index to Update and then to Draw; the index sets the
 * icon's slot, and Update fills the hover flag and the two fades that Draw then reads. Update runs
 * the hit test and click, and Draw only paints the icon and its tooltip.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// One tip of the HelpSystem: a question-mark icon in a column down the right edge, which
    /// names an encyclopedia page new to the player. Clicking it opens that Zedpedia page and
    /// the icon goes dormant, so the HelpSystem drops it.
    /// </summary>
    public class HelpIcon
    {
        /// <summary>
        /// ICONSIZE is the side of the square hit box centred on the icon; ICONGAP is the vertical
        /// step between slots, so index 2 sits at y = 150 + 2 * 60 = 270.
        /// </summary>
        private const int ICONSIZE = 48;
        private const int ICONGAP = 60;

        private string properName;
        private string entryName;
        private bool isHovering;
        private bool isDormant;
        private float transition;
        private float hoverTransition;

        public HelpIcon(string properName, string entryName)
        {
            this.properName = properName;
            this.entryName = entryName;
        }

        public bool IsHovering { get { return isHovering; } }
        public bool IsDormant { get { return isDormant; } }

        Vector2 GetPosition(int index)
        {
            // Icons slide in from the right edge as they appear.
            float x = Constants.optionsData.VideoWidth - 50 + Helpers.Lerp(100, 0, transition);
            // At transition 0, x = VideoWidth - 50 + 100, which is off the right edge; at 1, x =
            // VideoWidth - 50.
            return new Vector2(x, 150 + index * ICONGAP);
        }

        public void Update(float elapsedTime, InputManager inputManager, int index, Player player)
        {
            // Reaches 1 after 0.3 seconds of updates and stays there.
            transition = Helpers.Clamp(transition + Helpers.GetDelta(elapsedTime, 0.3f));

            Vector2 pos = GetPosition(index);
            // The comparisons are strict, so the box's edges don't count. The box follows the icon
            // while it slides in.
            isHovering = inputManager.MousePos.X > pos.X - ICONSIZE / 2 && inputManager.MousePos.X < pos.X + ICONSIZE / 2 &&
                inputManager.MousePos.Y > pos.Y - ICONSIZE / 2 && inputManager.MousePos.Y < pos.Y + ICONSIZE / 2;
            // The hover fade rises over 0.15 seconds and falls over 0.2 seconds.
            if (isHovering)
                hoverTransition = Helpers.Clamp(hoverTransition + Helpers.GetDelta(elapsedTime, 0.15f));
            else
                hoverTransition = Helpers.Clamp(hoverTransition - Helpers.GetDelta(elapsedTime, 0.2f));

            if (isHovering && inputManager.MouseLeftClick)
            {
                Assets.screenManager.audiomanager.PlaySound("clickselect");
                Assets.screenManager.AddScreen(new Zedpedia(player.zedpedia_Pages, entryName));
                isDormant = true;
            }
        }

        public void Draw(int index)
        {
            Vector2 pos = GetPosition(index);
            Color color = Helpers.Lerp(Constants.UICOLOR, Color.White, hoverTransition);
            float size = Helpers.Lerp(1.0f, 1.2f, hoverTransition) + Helpers.Pulse(0.05f, 6);
            // The shadow, offset by 2 pixels, is drawn first so the icon covers it.
            Assets.screenManager.drawmanager.Draw(Sprites.question, pos + new Vector2(2, 2), new Color(0, 0, 0, 128), 0, size);
            Assets.screenManager.drawmanager.Draw(Sprites.question, pos, color, 0, size);

            if (isHovering)
            {
                Assets.screenManager.drawmanager.DrawTooltip(new string[] { properName, "Click to read more." });
            }
        }
    }
}
