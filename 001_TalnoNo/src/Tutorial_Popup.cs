/*
 * Points at one spot on the city map with a pulsing arrow and a titled text box. Each DoTut_
 * method searches territories, buildings or persons for the first match of its kind. If a match
 * exists, it passes the tile to Initialize, which stores the text, activates the popup and
 * measures the box from the description. Draw converts the tile to screen coordinates each frame,
 * skips drawing while the map view is up or tips are turned off, and dims the box and text when
 * the mouse is over it. A later DoTut_ call replaces the current popup, since only one set of
 * fields exists.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Universal tutorial popup system, which consists of labeled arrows that point out certain key attributes of the game
    /// </summary>
    public class Tutorial_Popup : TutorialSystem
    {
        /// <summary>
        /// Target tile; Draw multiplies it by TILESIZE to get world coordinates.
        /// </summary>
        int tileX;
        int tileY;
        Color textColor;
        string textTitle;
        string textDescription;

        /// <summary>
        /// Set by Initialize from the measured description and used to size the background box.
        /// </summary>
        int bgWidth;
        int bgHeight;

        public Tutorial_Popup(CityScape city) : base(city) { }

        /// <summary>
        /// Create a popup on the first available city
        /// </summary>
        public void DoTut_FirstCity(Territory[] territories)
        {
            Point point = GetFirstCityPoint(territories);
            // If no territory has any zombies, it returns without changes and an earlier popup
            // stays.
            if (point == null) return;

            Initialize(point.X, point.Y, "Zed infestation", "Click here evacuate this city!", Constants.UICOLOR);
        }

        /// <summary>
        /// Creates a popup on a city, that is scaling up in difficulty.
        /// </summary>
        public bool DoTut_Level2City(Territory[] territories)
        {
            int zombieLevel = 0;
            // zombieLevel is filled only for the chosen city and appears in the description, so a
            // level 2 city reads "Level-2 outbreaks".
            Point point = this.GetHeavyInfestationCity(territories, out zombieLevel);
            if (point == null) return false;

            string textDescription = String.Format("Level-{0} outbreaks are much more difficult,\nbut reward more victory points.", zombieLevel);
            Initialize(point.X, point.Y, "Major outbreak", textDescription, Constants.UICOLOR);

            return true;
        }

        /// <summary>
        /// Do the assault tutorial
        /// </summary>
        public bool DoTut_Assault(Territory[] territories)
        {
            Point point = this.GetAssaultCityPoint(territories);
            if (point == null) return false;

            Initialize(point.X, point.Y, "Full-blown Epidemic", "To clear this city, destroy\nall Zed before nightfall.", Constants.UICOLOR);
            return true;
        }

        private Point GetAssaultCityPoint(Territory[] territories)
        {
            for (int i = 0; i < territories.Length; i++)
            {
                // Picks the first territory at or above the maximum zombie level, the same
                // threshold SpawnManager uses for the epidemic amount.
                if (territories[i].ZombieLevel >= Constants.GAME_MAXZOMBIELEVEL)
                {
                    return territories[i].CapitalPosition;
                }
            }
            return null;
        }

        private Point GetHeavyInfestationCity(Territory[] territories, out int zombieLevel)
        {
            for (int i = 0; i < territories.Length; i++)
            {
                // Strictly between 1 and the maximum, so both level 1 cities and epidemic cities
                // are skipped.
                if (territories[i].ZombieLevel > 1 && territories[i].ZombieLevel < Constants.GAME_MAXZOMBIELEVEL)
                {
                    zombieLevel = territories[i].ZombieLevel;
                    return territories[i].CapitalPosition;
                }
            }
            zombieLevel = 0;
            return null;
        }

        private Point GetFirstCityPoint(Territory[] territories)
        {
            for (int i = 0; i < territories.Length; i++)
            {
                // "First" means first in array order with any infestation.
                if (territories[i].ZombieLevel >= 1)
                {
                    return territories[i].CapitalPosition;
                }
            }
            return null;
        }

        /// <summary>
        /// Create a popup on a scientist
        /// </summary>
        public void DoTut_Scientists()
        {
            // get a scientist position
            Point point = GetRandomScientist();
            if (point == null)
            {
                return;
            }

            Initialize(point.X, point.Y, "Scientist!", "Rescue scientists to\nunlock new technology.", Constants.RESEARCHCOLOR);
        }

        public void DoTut_ExplosiveBldgs()
        {
            // get an explosive bldg center point
            Point point = GetRandomExploBldg();
            if (point == null)
            {
                return;
            }

            Initialize(point.X, point.Y, "Explosive Gas Line", "When these buildings are destroyed,\nthey trigger massive explosions.", new Color((byte)240, (byte)80, (byte)80));
        }

        private Point GetRandomExploBldg()
        {
            for (int i = 0; i < cityscape.gameworld.Buildings.Count; i++)
            {
                if (cityscape.gameworld.Buildings[i].isExplosive == true)
                {
                    // Building centers are in world units, so dividing by TILESIZE gives the tile
                    // that Initialize expects; the division truncates.
                    return new Point(cityscape.gameworld.Buildings[i].CenterPoint.X / Constants.TILESIZE, cityscape.gameworld.Buildings[i].CenterPoint.Y / Constants.TILESIZE);
                }
            }
            return null;
        }

        private Point GetRandomScientist()
        {
            for (int i = 0; i < cityscape.gameworld.persons.Count; i++)
            {
                if (cityscape.gameworld.persons[i].IsScientist == true)
                {
                    // Returns the scientist's position already in tile units.
                    return cityscape.gameworld.persons[i].TilePosition;
                }
            }
            return null;
        }

        private void Initialize(int tilex, int tiley, string texttitle, string textdescription, Color textcolor)
        {
            // set data
            tileX = tilex;
            tileY = tiley;
            textTitle = texttitle;
            textDescription = textdescription;
            textColor = textcolor;

            // isActive comes from TutorialSystem; setting it here is what lets Draw render.
            this.isActive = true;

            // set background size
            string[] textRows = this.textDescription.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // The box is as wide as the widest description row at scale 0.6, with a minimum of 10;
            // rows come from splitting on Environment.NewLine.
            int bgwidth = 10;
            for (int i = 0; i < textRows.Length; i++)
            {
                int width = (int)Assets.screenManager.drawmanager.GetStringWidth(textRows[i], Assets.Fonts.share018, 0.6f);
                if (width > bgwidth)
                {
                    bgwidth = width;
                }
            }
            bgWidth = bgwidth;
            // Draw adds 15 plus the edge margin to this height when it builds the box.
            bgHeight = (int)Assets.screenManager.drawmanager.GetStringHeight(textDescription, Assets.Fonts.share018, 0.6f);
        }

        public override void Draw()
        {
            // The popup stays active while hidden by the map view or the zedtips option, so it
            // reappears when either changes.
            if (this.isActive == false) { return; }
            if (cityscape != null)
            {
                if (cityscape.cityState == CityState.viewingMap) { return; }
            }
            if (Constants.optionsData.zedtips == false) return;

            // The tile is converted to screen coordinates each frame before the fixed offsets are
            // applied.
            Vector2 point = Helpers.GetCoordsFromWorld(tileX * Constants.TILESIZE, tileY * Constants.TILESIZE);

            // origin 
            point += new Vector2(18.0f, -18.0f);

            // draw arrow
            Vector2 arrowPos = point + new Vector2(Helpers.Pulse(3, 8), Helpers.Pulse(-3, 8));
            // The black copy 2 units down and right gives the arrow a shadow.
            Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, new Vector2(arrowPos.X + 2.0f, arrowPos.Y + 2.0f), Color.Black, 0.75f, 1.0f);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, arrowPos, Color.White, 0.75f, 1.0f);

            // shift for text
            point.X += 18.0f;
            point.Y -= 23.0f;

            // bg
            int edge = 3;
            Vector2 bgOrigin = point + new Vector2(0, 5) + new Vector2(-edge, -edge);
            // The origin is the text point shifted by (-3, 2) and the size is (bgWidth + 6,
            // bgHeight + 18), so the box extends 3 units left of the text.
            Vector2 bgSize = new Vector2(bgWidth + (3) + edge, bgHeight + 15 + edge);

            bool mouseIsOver = false;
            // The box is passed as left, right, top, bottom, then the mouse point. Hovering drops
            // the box alpha from 192 to 48 and dims both texts.
            if (Helpers.IsPointInBox((int)bgOrigin.X, (int)bgOrigin.X + (int)bgSize.X, (int)bgOrigin.Y, (int)bgOrigin.Y + (int)bgSize.Y, Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y))
            {
                mouseIsOver = true;
            }
            Assets.screenManager.drawmanager.Draw(Sprites.blank, bgOrigin, (mouseIsOver == false) ? new Color(0, 0, 0, 192) : new Color(0, 0, 0, 48), 0, new Vector2(0, 0), bgSize);

            Vector2 textPos = new Vector2((int)point.X, (int)point.Y);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, textTitle, textPos, (mouseIsOver == false) ? Color.White : new Color(255, 255, 255, 48), 0.0f, TextAlign.leftTop, 0.6f);
            // The description starts 17 units below the title.
            point.Y += (18.0f - 1.0f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, textDescription, new Vector2((int)point.X, (int)point.Y), (mouseIsOver == false) ? textColor : Helpers.fadeColor(textColor, 0.3f), 0.0f, TextAlign.leftTop, 0.6f);
        }
    }
}
