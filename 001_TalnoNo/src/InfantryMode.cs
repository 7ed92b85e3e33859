/*
 * Runs one placeable infantry squad across the two phases of a mission. During planning, a select
 * press on a free, unoccupied tile stores that tile in startTile. The first Update of the action
 * phase calls Deploy, which builds the Infantry unit there, gives it the upgrade values, hooks its
 * death and kill events and adds it to world.persons. After that, action presses send the unit to
 * the clicked tile, each kill raises missionKills (the XP figure) and the unit's death calls
 * OnDeath. Reset clears both the tile and the unit, so the next mission starts unplaced.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Infantry squad: in planning the soldiers (Infantry) are put on a free tile; in action they
    /// join the city and shoot any Zed they see, and a click while the squad is selected walks
    /// them to the tile. Zed that reach them kill the squad.
    /// </summary>
    class InfantryMode : ControlMode
    {
        /// <summary>
        /// Tile coordinates of the placement; null means the squad is not placed yet.
        /// </summary>
        private Point startTile;
        /// <summary>
        /// Snapshot taken by OnSavePositions and put back by OnRestorePositions.
        /// </summary>
        private Point savedTile;
        /// <summary>
        /// The live unit; null until Deploy runs in the action phase and again after Reset.
        /// </summary>
        private Infantry infantry;

        public InfantryMode()
            : base()
        {
            name = Resources.infantryName;
            modeColor = Constants.INFANTRYCOLOR;
            buttonColor = Constants.INFANTRYCOLOR;
            modeType = ModeType.Fortification | ModeType.Useable;
            associatedGoodie = new GdInfantry();
            hovertipDescription = "Ground unit. Left-click to place the squad.\n\nDuring the action phase, left-click to move it. Soldiers shoot any Zed they see.";
            InitializeHovertip();
            upgradeables = new Upgradeable[] {
                new Upgradeable("Accuracy", 0.6f, new string[] { "Chance to hit", "a Zed." }, null, new string[] { "Left-click to upgrade", "accuracy." }, "x"),
                new Upgradeable("Move Time", 1f, new string[] { "Time needed to", "cross a street." }, null, new string[] { "Left-click to upgrade", "move time." }, Resources.UNIT_SECONDS),
            };
        }

        public Infantry Soldiers { get { return infantry; } }
        public Point StartTile { get { return startTile; } }

        public override void Reset()
        {
            base.Reset();
            startTile = null;
            infantry = null;
        }

        public override void OnSavePositions() { savedTile = startTile; }
        /// <summary>
        /// A null snapshot (never saved or cleared) leaves the current tile as it is instead of
        /// unplacing the squad.
        /// </summary>
        public override void OnRestorePositions() { if (savedTile != null) startTile = savedTile; }
        public override void OnClearSavePositions() { savedTile = null; }

        public override Point[] GetOccupiedTiles()
        {
            // An unplaced squad gives null rather than an empty array.
            return startTile == null ? null : new Point[] { startTile };
        }

        public override bool isPlaced() { return startTile != null; }
        public override int GetXP(GenericArgs e) { return missionKills; }
        public override string GetXPString() { return Resources.xpKills; }

        public override string ReadyForAction()
        {
            // A non-null label means the squad is available but still has no tile; once placed, or
            // when unavailable, it reports nothing.
            if (!isAvailable || startTile != null)
                return null;
            return "Infantry squad";
        }

        public override bool isCurrentlyPlacing()
        {
            // Placing is only possible while this mode is selected and the city is still in
            // planning.
            return IsActive && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning;
        }

        public override void VictoryCleanup()
        {
            if (infantry != null) infantry.ClearPath();
        }

        /// <summary>
        /// Puts the soldiers into the city at the placed tile (the start of the action phase).
        /// </summary>
        public void Deploy(World world)
        {
            // Update calls this every action frame, so the guard makes it run once per mission; it
            // also does nothing if no tile was chosen.
            if (infantry != null || startTile == null)
                return;
            infantry = new Infantry(startTile.X, startTile.Y, world);
            // Accuracy is capped at 1 because it is a hit chance, so an upgraded value of 1.2 is
            // used as 1.0; move time is passed on uncapped.
            infantry.SetStats(Math.Min(1f, upgradeables[0].GetCurrentValue()), upgradeables[1].GetCurrentValue());
            infantry.SetDeathEvent(OnSoldiersDeath);
            infantry.SetKillZombieEvent(OnKillZombie);
            world.persons.Add(infantry);
        }

        void OnSoldiersDeath(object sender, GenericArgs e)
        {
            OnDeath();
        }

        void OnKillZombie(object sender, GenericArgs e)
        {
            missionKills++;
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            HandleInput(elapsedTime, inputManager, cursorX, cursorY, world);
        }

        protected override void UpdateInputPlanning(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (!inputManager.OnSelectPress(PlayerIndex) || Helpers.MouseOnControlBar(PlayerIndex) || OwnerBox.OwnerCity.filterwindow.isActive)
                return;
            // cursorX and cursorY are tile coordinates here, used directly as indices into the
            // occupancy grid and as the stored tile.
            bool[,] occupied = OwnerBox.GetOccupiedTiles(GetOccupiedTiles());
            if (!world.PositionIsFree(cursorX, cursorY) || occupied[cursorX, cursorY])
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            // A later valid click replaces the tile, so the squad can be moved freely until the
            // action phase begins.
            startTile = new Point(cursorX, cursorY);
            Assets.screenManager.audiomanager.PlaySound("click");
            OwnerBox.DeselectAll(PlayerIndex);
        }

        protected override void UpdateInputAction(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (!inputManager.ActionPress(PlayerIndex) || Helpers.MouseOnControlBar(PlayerIndex) || OwnerBox.OwnerCity.filterwindow.isActive)
                return;
            // The error sound plays when the squad has not been deployed, is dead, or
            // SetDestination refuses the tile.
            if (infantry == null || infantry.IsDead || !infantry.SetDestination(world, cursorX, cursorY))
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("click");
        }

        public override void Update(float elapsedTime, float gameTime, World world)
        {
            // Deploying happens here, not on the phase switch itself, so the unit appears on the
            // first frame of the action phase.
            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
                Deploy(world);
            // Copied every frame, so the unit always knows whether its mode is the selected one.
            if (infantry != null)
                infantry.infantryModeActive = IsActive;
            base.Update(elapsedTime, gameTime, world);
        }

        public override void GetPosition(out float x, out float y, out float z)
        {
            // A deployed unit reports its live pixel position; otherwise the placed tile is
            // scaled, so tile (3, 5) gives (3·TILESIZE, 5·TILESIZE).
            if (infantry != null) { x = infantry.Position.X; y = infantry.Position.Y; z = 1; return; }
            if (startTile != null) { x = startTile.X * Constants.TILESIZE; y = startTile.Y * Constants.TILESIZE; z = 1; return; }
            base.GetPosition(out x, out y, out z);
        }

        public override int GetDistanceTo(int mouseX, int mouseY) { return Helpers.GetScreenDistanceSquared(this, mouseX, mouseY); }

        public override void Draw3D()
        {
            // The placeholder figure is drawn only between placement and deployment; after that
            // the unit is drawn as one of world.persons.
            if (infantry == null && startTile != null)
                Assets.screenManager.drawmanager.DrawPerson(Constants.PERSONWIDTH, startTile.X * Constants.TILESIZE, startTile.Y * Constants.TILESIZE, modeColor.R, modeColor.G, modeColor.B);
        }

        public override void Draw(float elapsedTime)
        {
            // The help line is shown only while this mode is selected and the cursor is not over
            // the control bar.
            if (!IsActive || Helpers.MouseOnControlBar(PlayerIndex))
                return;
            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
                Assets.screenManager.drawmanager.DrawHelpline("Left-click to place the squad", ActivateTransition);
            else
                Assets.screenManager.drawmanager.DrawHelpline("Left-click to move the squad", ActivateTransition);
        }

        public override void DrawButtonIcon(float offset)
        {
            if (startTile != null)
                DrawButtonPlacedIcon(PositionX, PositionY, offset);
            else
                DrawButtonUnplacedIcon();
        }
    }
}
