/*
 * A BombManager and a BombCannon are tied to a single building index. In planning, a click picks a
 * standing building that no other squad occupies. In action, a click asks the manager for a
 * barrage and plays an error sound if it is refused. Update drives the manager and the cannon only
 * during the action phase while a building is held. The manager reports kills through a callback,
 * and these add up in missionKills, which is also the squad's XP. Saving and restoring positions
 * goes through save_bldIndex and its sentinel values.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Artillery squad (base of SuperBombMode): in planning its cannon is placed on a building;
    /// in action a click calls a barrage on the tile (BombManager), up to the bomb cap per volley,
    /// then the crew reloads. The squad is lost with its building.
    /// </summary>
    class BombMode : ControlMode
    {
        /// <summary>
        /// Shells per volley: one, as a hire sets it; the save does not hold it, so a loaded squad
        /// keeps this unless the campaign holds artillery sites (one shell each, GeoScape.LoadCampaign).
        /// </summary>
        private int maxBombs = 1;
        /// <summary>
        /// Building the cannon is placed on; -1 = none yet.
        /// </summary>
        protected int bldIndex = -1;
        /// <summary>
        /// Snapshot of bldIndex taken by OnSavePositions; -2 = nothing saved.
        /// </summary>
        int save_bldIndex = -2;
        /// <summary>
        /// The manager is built around this same cannon and the kill callback, so both objects
        /// share one cannon.
        /// </summary>
        protected BombManager bombManager;
        protected BombCannon bombCannon;
        /// <summary>
        /// The tile under the cursor, stored on each input update before the phase handlers run.
        /// Reset sets it back to null.
        /// </summary>
        Point cursorSpot;

        public BombMode()
            : base()
        {
            name = Resources.bombName;
            modeColor = Constants.BOMBCOLOR;
            buttonColor = Constants.BOMBCOLOR;
            modeType = ModeType.Fortification | ModeType.Useable;
            associatedGoodie = new GdBomb();
            bombCannon = new BombCannon();
            bombManager = new BombManager(OnZombiesKilled, bombCannon);
            hovertipDescription = "Artillery unit. Place the cannon on a building.\n\nLeft-click on the map to call a barrage. The shells land after a few seconds.";
            InitializeHovertip();
            this.upgradeables = new Upgradeable[]{
                new Upgradeable("Reload Time", 6f, new string[] { "Time needed to", "reload the cannon." }, null, new string[] { "Left-click to upgrade", "reload time." }, Resources.UNIT_SECONDS),
                new Upgradeable("Fuse Time", 5f, new string[] { "Time before the", "shells land." }, null, new string[] { "Left-click to upgrade", "fuse time." }, Resources.UNIT_SECONDS),
            };
        }

        public int MaxBombs { get { return maxBombs; } }
        public int BuildingIndex { get { return bldIndex; } }
        public BombManager Bombs { get { return bombManager; } }

        /// <summary>
        /// The value is stored here as well as passed on, because Reset rebuilds the manager's
        /// state and applies maxBombs to it again.
        /// </summary>
        public void SetMaxBombs(int amount)
        {
            maxBombs = amount;
            bombManager.SetMaxBombs(amount);
        }

        /// <summary>
        /// Fixed stats for special cannons: reload and fuse in seconds, barrage as a level index
        /// into BARRAGEAMOUNTS.
        /// </summary>
        protected void ForceStats(float reloadTime, float spread, int barrageLevel)
        {
            // This goes straight to the manager. Reset calls SetStats again with the upgrade
            // values, so forced stats last only until the next Reset.
            bombManager.SetStats(reloadTime, spread, barrageLevel, 2);
        }

        protected void SetHovertip(string title, string subtitle, string description)
        {
            name = title;
            squadName = subtitle;
            hovertipDescription = description;
            InitializeHovertip();
        }

        /// <summary>
        /// The order matters: the manager is cleared first, then the bomb cap is applied again,
        /// then the stats are set. Reload time comes from upgradeable 0, fuse time from upgradeable
        /// 1, and the barrage level from the player's upgrades, or 0 when there is no map or
        /// player.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            bldIndex = -1;
            cursorSpot = null;
            bombManager.Reset();
            bombManager.SetMaxBombs(maxBombs);
            int barrage = OwnerGeoscape != null && OwnerGeoscape.player1 != null ? OwnerGeoscape.player1.UpgradeArray(UpgradeType.barrageLevel) : 0;
            bombManager.SetStats(upgradeables[0].GetCurrentValue(), upgradeables[1].GetCurrentValue(), barrage, 2);
            bombCannon.SetAngleOffset();
        }

        public override void OnSavePositions() { save_bldIndex = bldIndex; }
        public override void OnRestorePositions()
        {
            // A value of -2 (nothing saved) and -1 (saved while unplaced) both return without
            // changing anything. A current placement is therefore kept even when the saved state
            // was unplaced.
            if (save_bldIndex < -1) return;
            if (save_bldIndex >= 0) PlaceOn(OwnerBox.OwnerCity.gameworld, save_bldIndex);
        }
        public override void OnClearSavePositions() { save_bldIndex = -2; }

        /// <summary>
        /// Null arguments are ignored. Each report adds its int01 to this mission's kills.
        /// </summary>
        void OnZombiesKilled(object sender, GenericArgs e)
        {
            if (e != null)
                missionKills += e.int01;
        }

        public override int GetXP(GenericArgs e) { return missionKills; }
        public override string GetXPString() { return Resources.xpKills; }
        public override int GetOccupiedBuilding() { return bldIndex; }

        /// <summary>
        /// A label is returned only for an available squad that has not been placed yet. Null means
        /// there is nothing left to do.
        /// </summary>
        public override string ReadyForAction()
        {
            if (!isAvailable)
                return null;
            if (bldIndex < 0)
                return "Artillery crew";
            return null;
        }

        public override bool isPlaced() { return bldIndex >= 0; }

        public override bool isCurrentlyPlacing()
        {
            return IsActive && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning;
        }

        public override void BuildingDestroyed(int buildingIndex)
        {
            // This reacts only to the squad's own building, and only once thanks to the isDead
            // check. The cannon is cleaned up before OnDeath.
            if (buildingIndex == bldIndex && !isDead)
            {
                bombCannon.DoVictoryCleanup();
                OnDeath();
            }
        }

        public override void VictoryCleanup()
        {
            bombCannon.DoVictoryCleanup();
        }

        void PlaceOn(World world, int buildingIndex)
        {
            bldIndex = buildingIndex;
            Building building = world.Buildings[buildingIndex];
            // The cannon sits at the building's centre and roof height. The footprint is in world
            // units: tiles 2 to 4 in X give 3 × TILESIZE.
            bombCannon.SetPosition(building.CenterPoint.X, building.CenterPoint.Y, building.Height);
            bombCannon.SetBuilding((building.MaxX - building.MinX + 1) * Constants.TILESIZE, (building.MaxY - building.MinY + 1) * Constants.TILESIZE);
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            cursorSpot = new Point(cursorX, cursorY);
            HandleInput(elapsedTime, inputManager, cursorX, cursorY, world);
        }

        protected override void UpdateInputPlanning(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            // Placement needs a select press with the mouse off the control bar and the filter
            // window closed.
            if (!inputManager.OnSelectPress(PlayerIndex) || Helpers.MouseOnControlBar(PlayerIndex) || OwnerBox.OwnerCity.filterwindow.isActive)
                return;
            int building = world.BuildingTiles[cursorX, cursorY];
            // A negative tile value, a collapsed building or one occupied by another squad is
            // refused, with a message at the cursor tile.
            if (building < 0 || world.Buildings[building].IsDestroyed || IsBuildingTaken(building))
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                OwnerBox.OwnerCity.gamemessagemanager.AddMessage(new string[] { Resources.occupied1, Resources.occupied2 }, cursorX, cursorY, Color.White);
                return;
            }
            PlaceOn(world, building);
            Assets.screenManager.audiomanager.PlaySound("click");
            // After a successful placement, the squads are deselected.
            OwnerBox.DeselectAll(PlayerIndex);
        }

        /// <summary>
        /// Another squad (a sniper team, a second cannon) already stands on the building.
        /// </summary>
        bool IsBuildingTaken(int building)
        {
            ControlMode[] modes = OwnerBox.Modes;
            for (int i = 0; i < modes.Length; i++)
            {
                // The squad skips itself, so placing again on its own building is not refused.
                if (modes[i] != this && modes[i].GetOccupiedBuilding() == building)
                    return true;
            }
            return false;
        }

        protected override void UpdateInputAction(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (!inputManager.ActionPress(PlayerIndex) || Helpers.MouseOnControlBar(PlayerIndex) || OwnerBox.OwnerCity.filterwindow.isActive)
                return;
            // Short-circuiting means the manager is only asked when the cannon is placed and
            // alive. A refusal from the manager also plays the error sound.
            if (bldIndex < 0 || isDead || !bombManager.PlayerBombRequest(cursorX, cursorY))
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("artyfire");
        }

        public override void Update(float elapsedTime, float gameTime, World world)
        {
            if (bldIndex >= 0 && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
            {
                // The centre is null when the stored index is outside the building list.
                Point center = bldIndex < world.Buildings.Count ? world.Buildings[bldIndex].CenterPoint : null;
                bombManager.Update(elapsedTime, gameTime, world, OwnerBox.OwnerCity.gamemessagemanager, center);
                bombCannon.Update(gameTime, bombManager.allbombs, bombManager.isReloading);
            }
            // The base update runs in every phase, even when the manager and cannon are skipped.
            base.Update(elapsedTime, gameTime, world);
        }

        public override void GetPosition(out float x, out float y, out float z)
        {
            // An unplaced squad uses the base position. A placed one reports the building centre,
            // with its height as z.
            if (bldIndex < 0)
            {
                base.GetPosition(out x, out y, out z);
                return;
            }
            Building building = OwnerBox.OwnerCity.gameworld.Buildings[bldIndex];
            x = building.CenterPoint.X;
            y = building.CenterPoint.Y;
            z = building.Height;
        }

        public override int GetDistanceTo(int mouseX, int mouseY) { return Helpers.GetScreenDistanceSquared(this, mouseX, mouseY); }

        public override void Draw3D()
        {
            // The cannon is drawn only once it is placed, while the manager's 3D drawing runs
            // every time.
            if (bldIndex >= 0)
                bombCannon.Draw(true);
            bombManager.Draw3D();
        }

        public override void Draw(float elapsedTime)
        {
            // The manager's overlay is drawn every time. The help line appears only for the active
            // squad with the mouse off the control bar, and its text follows the phase and the
            // reload state.
            bombManager.Draw();
            if (!IsActive || Helpers.MouseOnControlBar(PlayerIndex))
                return;
            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
                Assets.screenManager.drawmanager.DrawHelpline("Left-click on a building to place the cannon", ActivateTransition);
            else if (bombManager.isReloading)
                Assets.screenManager.drawmanager.DrawHelpline("Reloading...", ActivateTransition);
            else
                Assets.screenManager.drawmanager.DrawHelpline(string.Format("Left-click to call a barrage ({0} left)", bombManager.GetAvailableBombs), ActivateTransition);
        }

        public override void DrawButtonIcon(float offset)
        {
            // The placed or unplaced background goes first, then the icon: white while active,
            // black otherwise.
            if (bldIndex >= 0)
                DrawButtonPlacedIcon(PositionX, PositionY, offset);
            else
                DrawButtonUnplacedIcon();
            Assets.screenManager.drawmanager.Draw(Sprites.menu.bombIcon, new Vector2(PositionX, PositionY + offset), IsActive ? Color.White : Color.Black, 0, 1);
        }
    }
}
