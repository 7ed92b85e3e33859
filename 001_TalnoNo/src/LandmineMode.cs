/*
 * Keeps laid mines as tiles in the inherited points list and blows them up during the city's
 * action state. On each Update in that state, every mine is checked against the world's zombietile
 * grid. A mine whose entry has a maxIndex above zero detonates: it is removed, the effects play,
 * and the kill count from World.Detonate is added to missionKills. GetXP reports that same kill
 * count.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Landmine squad: in planning mines are laid on free tiles, up to the squad's count; in
    /// action a mine goes off under the first Zed that steps on it, killing everyone next to it.
    /// </summary>
    class LandmineMode : PlacementMode
    {
        /// <summary>
        /// Raises the inherited maxCount cap on how many mines can be laid; a negative amount
        /// lowers it.
        /// </summary>
        public void AddMaxMines(int amount)
        {
            maxCount += amount;
        }

        public LandmineMode()
            : base()
        {
            name = Resources.landmine;
            modeColor = new Color(255, 200, 0);
            buttonColor = modeColor;
            modeType = ModeType.Fortification;
            associatedGoodie = new GdLandmine();
            hovertipDescription = "Explosive unit. Left-click on streets to lay mines.\n\nA mine goes off when Zed step on it.";
            readyName = "Landmines";
            helpline = "Left-click to lay a mine ({0} left)";
            InitializeHovertip();
            upgradeables = new Upgradeable[] {
                new Upgradeable("Mine Count", 1f, new string[] { "Extra mines per", "mission." }, null, new string[] { "Left-click to upgrade", "mine count." }, "x"),
            };
        }

        public override int GetXP(GenericArgs e) { return missionKills; }
        public override string GetXPString() { return Resources.xpKills; }

        public override void Update(float elapsedTime, float gameTime, World world)
        {
            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
            {
                // Walks the list backwards because RemoveAt shifts later items down, and a forward
                // loop would skip the mine after each one that goes off.
                for (int i = points.Count - 1; i >= 0; i--)
                {
                    // Mines on tiles whose zombietile entry has a maxIndex of zero or less stay
                    // armed for later updates.
                    if (world.zombietile[points[i].X, points[i].Y].maxIndex <= 0)
                        continue;
                    Point mine = points[i];
                    points.RemoveAt(i);
                    Assets.screenManager.particlemanager.DoBombExplosion(mine.X * Constants.TILESIZE, mine.Y * Constants.TILESIZE, 2);
                    Assets.screenManager.audiomanager.PlaySound("explosion");
                    // Detonate clears a 5x5 circle centred on the mine tile and returns its kills,
                    // which feed GetXP.
                    missionKills += world.Detonate(mine.X, mine.Y, Helpers.Get5x5Circle, 10);
                    world.decalmanager.AddCrater(mine.X, mine.Y);
                }
            }
            // The base update runs every frame, whatever the city state.
            base.Update(elapsedTime, gameTime, world);
        }

        public override void Draw3D()
        {
            for (int i = 0; i < points.Count; i++)
                Assets.screenManager.drawmanager.DrawPerson(4, points[i].X * Constants.TILESIZE, points[i].Y * Constants.TILESIZE, 0, 1, modeColor.R, modeColor.G, modeColor.B);
        }
    }
}
