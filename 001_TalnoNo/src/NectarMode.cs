/*
 * Lets a player drop up to BAITS baits on free tiles during the action state. Each bait counts
 * down by gameTime from the upgraded lure time. While its timer is positive, every Zed within
 * LURERADIUS is summoned to it on each Update. Once the timer runs out, the Zed it summoned are
 * released and the bait detonates, adding kills to missionKills, which GetXP reports.
 * GetOccupiedTiles exposes live bait tiles so others can treat them as taken.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Zed bait squad: in action a click drops bait on a free tile. For LURETIME seconds every
    /// Zed within LURERADIUS tiles walks to it; then the bait blows up under them.
    /// </summary>
    class NectarMode : ControlMode
    {
        /// <summary>
        /// The range is a square: a Zed qualifies when both its X and Y distance are at most 10, so
        /// one 10 tiles away diagonally still counts.
        /// </summary>
        public const int LURERADIUS = 10;
        /// <summary>
        /// A per-mission limit on drops, not on live baits; baitsUsed only goes back to zero in
        /// Reset.
        /// </summary>
        const int BAITS = 2;

        class Bait
        {
            public Point tile;
            public float timer;
        }

        private List<Bait> baits = new List<Bait>();
        private int baitsUsed;

        public NectarMode()
            : base()
        {
            name = Resources.nectarName;
            modeColor = new Color(255, 120, 200);
            buttonColor = modeColor;
            modeType = ModeType.Useable;
            associatedGoodie = new GdNectar();
            hovertipDescription = "Lure unit. Left-click on the map to drop bait.\n\nZed nearby walk to the bait, which explodes after a while.";
            InitializeHovertip();
            upgradeables = new Upgradeable[] {
                new Upgradeable("Lure Time", 10f, new string[] { "Time the bait", "draws Zed." }, null, new string[] { "Left-click to upgrade", "lure time." }, "sec"),
            };
        }

        /// <summary>
        /// Counts drops left rather than live baits. After one drop this is 2 - 1 = 1, and it stays
        /// 1 after that bait explodes.
        /// </summary>
        public int BaitsLeft { get { return BAITS - baitsUsed; } }
        public int ActiveBaits { get { return baits.Count; } }

        public override void Reset()
        {
            base.Reset();
            baits.Clear();
            baitsUsed = 0;
        }

        public override int GetXP(GenericArgs e) { return missionKills; }
        public override string GetXPString() { return Resources.xpKills; }
        public override Point[] GetOccupiedTiles()
        {
            List<Point> tiles = new List<Point>();
            for (int i = 0; i < baits.Count; i++) tiles.Add(baits[i].tile);
            return tiles.ToArray();
        }

        /// <summary>
        /// Outside the action state, input goes through the base HandleInput path.
        /// </summary>
        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            HandleInput(elapsedTime, inputManager, cursorX, cursorY, world);
        }

        protected override void UpdateInputAction(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            // Ignores the click when there is no action press, the mouse is over the control bar,
            // or the filter window is open.
            if (!inputManager.ActionPress(PlayerIndex) || Helpers.MouseOnControlBar(PlayerIndex) || OwnerBox.OwnerCity.filterwindow.isActive)
                return;
            DropBait(world, cursorX, cursorY);
        }

        /// <summary>
        /// True when the bait was dropped (a free tile, bait left).
        /// </summary>
        public bool DropBait(World world, int x, int y)
        {
            // Both a used-up supply and a blocked tile give the error sound and drop nothing.
            if (baitsUsed >= BAITS || !world.PositionIsFree(x, y))
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return false;
            }
            Bait bait = new Bait();
            bait.tile = new Point(x, y);
            // The timer starts at the upgraded lure time; at the base value of 10 it lasts 10
            // units of gameTime, shown as seconds.
            bait.timer = upgradeables[0].GetCurrentValue();
            baits.Add(bait);
            baitsUsed++;
            Assets.screenManager.audiomanager.PlaySound("click");
            // Deselects the squad once the second bait is down, since no drops remain.
            if (baitsUsed >= BAITS && OwnerBox != null)
                OwnerBox.DeselectAll(PlayerIndex);
            return true;
        }

        public override void Update(float elapsedTime, float gameTime, World world)
        {
            // Iterates backwards because expired baits are removed inside the loop.
            for (int b = baits.Count - 1; b >= 0; b--)
            {
                Bait bait = baits[b];
                bait.timer -= gameTime;
                for (int i = 0; i < world.persons.Count; i++)
                {
                    Person p = world.persons[i];
                    if (!p.IsZombie)
                        continue;
                    if (Math.Abs(p.TilePosition.X - bait.tile.X) > LURERADIUS || Math.Abs(p.TilePosition.Y - bait.tile.Y) > LURERADIUS)
                        continue;
                    // A live bait re-summons in-range Zed on every update, so newcomers are drawn
                    // in too.
                    if (bait.timer > 0)
                        p.Summon(world, bait.tile.X, bait.tile.Y);
                    else if (p.SummonPoint != null && p.SummonPoint.X == bait.tile.X && p.SummonPoint.Y == bait.tile.Y)
                        p.ClearSummon();
                }
                // In the update where the timer hits zero, the pass above has already released
                // this bait's Zed, just before the blast.
                if (bait.timer > 0)
                    continue;
                baits.RemoveAt(b);
                Assets.screenManager.particlemanager.DoBombExplosion(bait.tile.X * Constants.TILESIZE, bait.tile.Y * Constants.TILESIZE, 2);
                Assets.screenManager.audiomanager.PlaySound("explosion");
                // Uses the same 5x5 blast and kill counting as a landmine.
                missionKills += world.Detonate(bait.tile.X, bait.tile.Y, Helpers.Get5x5Circle, 10);
                world.decalmanager.AddCrater(bait.tile.X, bait.tile.Y);
            }
            base.Update(elapsedTime, gameTime, world);
        }

        public override void Draw3D()
        {
            for (int i = 0; i < baits.Count; i++)
                Assets.screenManager.drawmanager.DrawPerson(6, baits[i].tile.X * Constants.TILESIZE, baits[i].tile.Y * Constants.TILESIZE, 0, 4, modeColor.R, modeColor.G, modeColor.B);
        }

        public override void Draw(float elapsedTime)
        {
            // The helpline shows only while the squad is selected, the mouse is off the control
            // bar and the city is in its action state.
            if (IsActive && !Helpers.MouseOnControlBar(PlayerIndex) && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
                Assets.screenManager.drawmanager.DrawHelpline(string.Format("Left-click to drop bait ({0} left)", BaitsLeft), ActivateTransition);
        }
    }
}
