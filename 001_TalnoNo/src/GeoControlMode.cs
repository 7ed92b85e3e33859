using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Base of the campaign map's phases (supplies, research, mercs, zeppelins, outbreaks,
    /// cards, llamas, scoring): each opens with a fanfare title and then gives orders
    /// (StartOrders), and may darken the territories it does not concern.
    /// </summary>
    public class GeoControlMode : ControlMode
    {
        const float FANFARETIME = 1.6f;
        const float FANFAREFADETIME = 0.3f;
        const float DARKTIME = 0.5f;

        /// <summary>
        /// Size of the fanfare title.
        /// </summary>
        protected float fanfareFontSize = 3f;

        /// <summary>
        /// Runs from 0 to 1 while the title shows; the orders start when it reaches 1.
        /// </summary>
        float fanfareTransition = 1f;
        bool fanfareActive;
        float darkTransition;
        List<Point> darkTiles = new List<Point>();

        public GeoControlMode()
            : base()
        {
        }

        /// <summary>
        /// Starts the fanfare; the orders follow once it is over.
        /// </summary>
        public override void Activate(int playerIndex, GenericArgs e)
        {
            base.Activate(playerIndex, e);
            fanfareTransition = 0f;
            fanfareActive = true;
        }

        /// <summary>
        /// Called when the fanfare is over and the phase takes orders.
        /// </summary>
        public virtual void StartOrders()
        {
        }

        /// <summary>
        /// Times the fanfare; a click or Enter cuts it short. StartOrders runs once at its end.
        /// </summary>
        protected void UpdateFanfare(float elapsedTime, InputManager inputManager)
        {
            if (darkTiles.Count > 0)
                darkTransition = Helpers.Clamp(darkTransition + Helpers.GetDelta(elapsedTime, DARKTIME));
            if (!fanfareActive)
                return;
            fanfareTransition = Helpers.Clamp(fanfareTransition + Helpers.GetDelta(elapsedTime, FANFARETIME));
            if (inputManager.MouseLeftClick || inputManager.PressEnter)
                fanfareTransition = 1f;
            if (fanfareTransition >= 1f)
            {
                fanfareActive = false;
                StartOrders();
            }
        }

        /// <summary>
        /// The phase's title and motto in the middle of the screen while the fanfare runs, popping
        /// in and fading out at its end.
        /// </summary>
        protected void DrawFanfare(string title, string subtitle, Color color)
        {
            if (!fanfareActive)
                return;
            float fade = Helpers.Clamp(Math.Min(fanfareTransition / FANFAREFADETIME * FANFARETIME, (1f - fanfareTransition) / FANFAREFADETIME * FANFARETIME));
            Vector2 center = Helpers.GetScreenCenter();
            float size = Helpers.PopLerp(0f, fanfareFontSize * 1.2f, fanfareFontSize, Helpers.Clamp(fanfareTransition * 4f));
            Assets.screenManager.drawmanager.Draw(Sprites.menu.glowRectangle, center, Helpers.fadeColor(new Color(0, 0, 0, 128), fade), 0, 4f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid063, title, center + new Vector2(3, 3), Helpers.fadeColor(Color.Black, fade), 0, TextAlign.CenterCenter, size);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid063, title, center, Helpers.fadeColor(color, fade), Helpers.fadeColor(Color.Black, fade), 0, TextAlign.CenterCenter, size);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi027, subtitle, center + new Vector2(0, 60), Helpers.fadeColor(Color.White, fade), 0, TextAlign.CenterCenter, 1f);
        }

        /// <summary>
        /// Marks every map tile that is not the player's for darkening.
        /// </summary>
        protected void GenerateDarkTiles_Friendly(GeoScape geoscape)
        {
            darkTiles.Clear();
            darkTransition = 0f;
            for (int x = 0; x < geoscape.Width; x++)
            {
                for (int y = 0; y < geoscape.Height; y++)
                {
                    int t = geoscape.Regions[x, y];
                    if (t < 0 || t >= geoscape.Territories.Length || geoscape.Territories[t].Owner != Faction.human)
                        darkTiles.Add(new Point(x, y));
                }
            }
        }

        /// <summary>
        /// Shades the marked tiles; called inside the map's quad batch.
        /// </summary>
        protected void DrawDarkenedTiles()
        {
            Color shade = Helpers.fadeColor(new Color(0, 0, 0, 160), darkTransition);
            for (int i = 0; i < darkTiles.Count; i++)
                Assets.screenManager.drawmanager.DrawTile(darkTiles[i].X * Constants.TILESIZE, darkTiles[i].Y * Constants.TILESIZE, 1f, Sprites.blank, Cardinal.north, shade);
        }

        public void ClearDarkTiles()
        {
            darkTiles.Clear();
            darkTransition = 0f;
        }
    }
}
