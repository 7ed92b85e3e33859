/*
 * Places a sniper team on a building during planning and, in action, shoots at Zeds from it on a
 * refire timer. A click in planning checks the building under the cursor against the other squads
 * and hands it to PlaceOn, which sets bldIndex and the team's drawing data. Update counts
 * fireTimer down in game time and calls Fire, which picks the nearest Zed within RANGE tiles of
 * the building centre. The building index goes through save and restore and is cleared by Reset.
 * Losing the building calls OnDeath.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Sniper squad: in planning the team (SniperCharacter) is placed on a building; in action it
    /// shoots the nearest Zed within its range every refire time. The team is lost with its
    /// building.
    /// </summary>
    class SniperMode : ControlMode
    {
        /// <summary>
        /// Range in tiles, compared squared in Fire: a Zed is in range when dx² + dy² is at most
        /// 100.
        /// </summary>
        public const int RANGE = 10;

        /// <summary>
        /// -1 means not placed; otherwise it is an index into world.Buildings.
        /// </summary>
        private int bldIndex = -1;
        /// <summary>
        /// -2 marks no saved position; a saved -1 also fails the restore test below.
        /// </summary>
        private int save_bldIndex = -2;
        private SniperCharacter sniper = new SniperCharacter();
        /// <summary>
        /// Counts down in game time; after Reset it is 0, so a shot is tried on the first action
        /// frame.
        /// </summary>
        private float fireTimer;

        public SniperMode()
            : base()
        {
            name = Resources.sniperName;
            modeColor = Constants.SNIPERCOLOR;
            buttonColor = Constants.SNIPERCOLOR;
            modeType = ModeType.Fortification;
            associatedGoodie = new GdSnipers();
            hovertipDescription = "Rooftop unit. Left-click on a building to place the snipers.\n\nSnipers shoot the Zed nearest to them.";
            InitializeHovertip();
            // The single upgradeable is the refire time, starting at 1.5 seconds; Update reloads
            // fireTimer from its current value.
            upgradeables = new Upgradeable[] {
                new Upgradeable("Refire Time", 1.5f, new string[] { "Time between", "shots." }, null, new string[] { "Left-click to upgrade", "refire time." }, Resources.UNIT_SECONDS),
            };
        }

        public int BuildingIndex { get { return bldIndex; } }

        public override void Reset()
        {
            base.Reset();
            bldIndex = -1;
            fireTimer = 0;
        }

        public override void OnSavePositions() { save_bldIndex = bldIndex; }
        public override void OnRestorePositions()
        {
            // Only a saved building index is restored, through PlaceOn, so the team's drawing data
            // is set again.
            if (save_bldIndex >= 0) PlaceOn(OwnerBox.OwnerCity.gameworld, save_bldIndex);
        }
        public override void OnClearSavePositions() { save_bldIndex = -2; }

        public override int GetOccupiedBuilding() { return bldIndex; }
        public override bool isPlaced() { return bldIndex >= 0; }
        public override int GetXP(GenericArgs e) { return missionKills; }
        public override string GetXPString() { return Resources.xpKills; }

        public override string ReadyForAction()
        {
            if (!isAvailable || bldIndex >= 0)
                return null;
            return "Sniper team";
        }

        public override bool isCurrentlyPlacing()
        {
            return IsActive && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning;
        }

        public override void BuildingDestroyed(int buildingIndex)
        {
            // isDead stops a second OnDeath if the same building is reported destroyed again.
            if (buildingIndex == bldIndex && !isDead)
                OnDeath();
        }

        public void PlaceOn(World world, int buildingIndex)
        {
            bldIndex = buildingIndex;
            Building b = world.Buildings[buildingIndex];
            // Footprint size counts tiles inclusively: MinX 4 and MaxX 6 give a width of 3.
            sniper.SetData(b.CenterPoint.X, b.CenterPoint.Y, b.Height, b.MaxX - b.MinX + 1, b.MaxY - b.MinY + 1);
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            HandleInput(elapsedTime, inputManager, cursorX, cursorY, world);
        }

        protected override void UpdateInputPlanning(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (!inputManager.OnSelectPress(PlayerIndex) || Helpers.MouseOnControlBar(PlayerIndex) || OwnerBox.OwnerCity.filterwindow.isActive)
                return;
            // BuildingTiles gives the building index under the cursor, negative where there is no
            // building.
            int building = world.BuildingTiles[cursorX, cursorY];
            bool taken = false;
            // Refuses a building that another squad of the same owner reports through
            // GetOccupiedBuilding; this squad is skipped, so its own building can be clicked
            // again.
            for (int i = 0; i < OwnerBox.Modes.Length; i++)
                if (OwnerBox.Modes[i] != this && OwnerBox.Modes[i].GetOccupiedBuilding() == building)
                    taken = true;
            if (building < 0 || taken || world.Buildings[building].IsDestroyed)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            // A later click moves the team, because PlaceOn simply replaces bldIndex.
            PlaceOn(world, building);
            Assets.screenManager.audiomanager.PlaySound("click");
            OwnerBox.DeselectAll(PlayerIndex);
        }

        public override void Update(float elapsedTime, float gameTime, World world)
        {
            // The team's own update runs every frame and in every state, before the firing check.
            sniper.Update(elapsedTime);
            if (bldIndex >= 0 && !isDead && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.action)
            {
                // The timer is reloaded whether or not Fire found a target, so an empty sweep also
                // waits a full refire time.
                fireTimer -= gameTime;
                if (fireTimer <= 0)
                {
                    fireTimer = upgradeables[0].GetCurrentValue();
                    Fire(world);
                }
            }
            base.Update(elapsedTime, gameTime, world);
        }

        /// <summary>
        /// Shoots the nearest Zed in range of the building; true when there was one.
        /// </summary>
        public bool Fire(World world)
        {
            Building b = world.Buildings[bldIndex];
            // Distance is measured in tiles from the building centre, which is stored in pixels
            // and divided by TILESIZE.
            int cx = b.CenterPoint.X / Constants.TILESIZE, cy = b.CenterPoint.Y / Constants.TILESIZE;
            Person target = null;
            int best = int.MaxValue;
            for (int i = 0; i < world.persons.Count; i++)
            {
                Person p = world.persons[i];
                if (!p.IsZombie)
                    continue;
                int d = Helpers.GetDistanceSquared(p.TilePosition.X, p.TilePosition.Y, cx, cy);
                // Keeps the nearest Zed: offsets of 6 and 8 give 100 and are in range, while 7 and
                // 8 give 113 and are not; on a tie, the earlier person stays.
                if (d < best && d <= RANGE * RANGE)
                {
                    best = d;
                    target = p;
                }
            }
            if (target == null)
                return false;
            float angle = Helpers.GetVectorAngle(new Vector2(sniper.PosX, sniper.PosY), target.Position);
            // Turns the team toward the target before the tracer and the sound.
            sniper.MoveOrder(angle, 0.3f);
            Assets.screenManager.particlemanager.DoTracerFire(sniper.PosX, sniper.PosY, target.Position.X, target.Position.Y);
            Assets.screenManager.audiomanager.PlaySound("sniper");
            target.HitByBullet(world);
            // missionKills, which GetXP reports as experience, grows only when this hit leaves the
            // target dead.
            if (target.IsDead)
                missionKills++;
            return true;
        }

        public override void GetPosition(out float x, out float y, out float z)
        {
            if (bldIndex < 0) { base.GetPosition(out x, out y, out z); return; }
            // Once placed, the position comes from the team on the roof, with z set to 1.
            x = sniper.PosX; y = sniper.PosY; z = 1;
        }

        public override int GetDistanceTo(int mouseX, int mouseY) { return Helpers.GetScreenDistanceSquared(this, mouseX, mouseY); }

        public override void Draw3D()
        {
            if (bldIndex >= 0 && !isDead)
                sniper.Draw();
        }

        public override void Draw(float elapsedTime)
        {
            if (IsActive && !Helpers.MouseOnControlBar(PlayerIndex) && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
                Assets.screenManager.drawmanager.DrawHelpline("Left-click on a building to place the snipers", ActivateTransition);
        }

        public override void DrawButtonIcon(float offset)
        {
            if (bldIndex >= 0)
                DrawButtonPlacedIcon(PositionX, PositionY, offset);
            else
                DrawButtonUnplacedIcon();
        }
    }
}
