/*
 * Wall placement for a PlacementMode squad: each placed point marks its world tile as blocked
 * through OnPlaced. ClearMode unmarks the tiles only during planning. OnRestorePositions lets the
 * base class put the saved points back and then marks each one again. Each wall is drawn as a
 * tinted figure on its tile.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Barricade squad: in planning walls are put on free tiles, up to the squad's count. A wall
    /// blocks its tile for everyone, so Zed have to go round it.
    /// </summary>
    class BarricadeMode : PlacementMode
    {
        /// <summary>
        /// This adds to the current cap rather than replacing it: a cap of 3 followed by
        /// AddMaxBarricade(2) gives 5.
        /// </summary>
        public void AddMaxBarricade(int amount)
        {
            maxCount += amount;
        }

        public BarricadeMode()
            : base()
        {
            name = Resources.barricadeName;
            modeColor = new Color(160, 120, 80);
            buttonColor = modeColor;
            modeType = ModeType.Fortification;
            associatedGoodie = new GdBarricade();
            hovertipDescription = "Defensive unit. Left-click on streets to build walls.\n\nNobody gets through a wall.";
            readyName = "Barricades";
            helpline = "Left-click to build a wall ({0} left)";
            InitializeHovertip();
            upgradeables = new Upgradeable[] {
                new Upgradeable("Wall Count", 1f, new string[] { "Extra walls per", "mission." }, null, new string[] { "Left-click to upgrade", "wall count." }, "x"),
            };
        }

        /// <summary>
        /// Takes the walls down again (a planning-phase clear of the squad).
        /// </summary>
        public override void ClearMode()
        {
            // Tiles are unmarked only in the planning phase. In any other state, the base class
            // clears the points without touching the world.
            if (OwnerBox != null && OwnerBox.OwnerCity != null && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
            {
                for (int i = 0; i < points.Count; i++)
                    OwnerBox.OwnerCity.gameworld.MarkPosition(points[i].X, points[i].Y, false);
            }
            base.ClearMode();
        }

        public override void OnRestorePositions()
        {
            // If nothing was saved, nothing is restored or marked. Otherwise the base restores the
            // points first, so the loop below marks the restored set.
            if (savedPoints == null) return;
            base.OnRestorePositions();
            for (int i = 0; i < points.Count; i++)
                OwnerBox.OwnerCity.gameworld.MarkPosition(points[i].X, points[i].Y, true);
        }

        /// <summary>
        /// XP is a tenth of int01 with integer division, so 25 gives 2 and 9 gives 0. Null
        /// arguments give 0.
        /// </summary>
        public override int GetXP(GenericArgs e) { return e == null ? 0 : e.int01 / 10; }
        public override string GetXPString() { return Resources.xpGeneric; }

        protected override void OnPlaced(World world, int x, int y) { world.MarkPosition(x, y, true); }

        public override void Draw3D()
        {
            // Tile coordinates are scaled by TILESIZE to reach the world position of the tile's
            // corner.
            for (int i = 0; i < points.Count; i++)
                Assets.screenManager.drawmanager.DrawPerson(Constants.TILESIZE, points[i].X * Constants.TILESIZE, points[i].Y * Constants.TILESIZE, 0, 8, modeColor.R, modeColor.G, modeColor.B);
        }

        public override void DrawButtonIcon(float offset)
        {
            base.DrawButtonIcon(offset);
            Assets.screenManager.drawmanager.Draw(Sprites.Barricade.icon, new Vector2(PositionX, PositionY + offset), IsActive ? Color.White : Color.Black, 0, 1);
        }
    }
}
