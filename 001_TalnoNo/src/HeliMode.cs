/*
 * Lets a player place and move a helicopter landing zone on the tile grid and relays it to a
 * Helicopter object, which does the flying, landing and loading. During planning the zone follows
 * the cursor every frame, and a select press confirms it; during the action phase a right-click
 * moves it. The zone is kept as destinationX/destinationY, where -1 means not placed. Update
 * drives the helicopter only once the zone exists and planning is over. Save, restore and clear
 * calls keep a copy of the zone in save_X/save_Y.
 */
using SFML.Graphics;
using System;
using System.Linq;

namespace TalnoNo
{
    class HeliMode : ControlMode
    {
        private Helicopter helicopter;

        /// <summary>
        /// Landing zone tile; -1 on either axis means no zone is placed, and most methods below
        /// test for that before using it.
        /// </summary>
        int destinationX= -1;
        int destinationY = -1;
        /// <summary>
        /// Nearest valid free tile to the cursor, refreshed in UpdateInput; null after Reset until
        /// the next input update.
        /// </summary>
        Point cursorSpot;
        /// <summary>
        /// Drives the shrink animation of the landing pad and selector; reset to 0 on each
        /// placement and grown back toward 1 in Update.
        /// </summary>
        float sizeTransition;

        /// <summary>
        /// Copy of the zone taken by OnSavePositions; -1 means nothing is saved, and
        /// OnRestorePositions then does nothing.
        /// </summary>
        int save_X = -1;
        int save_Y = -1;

        public HeliMode()
            : base()
        {
            this.missionFilters = MissionType.rescue;
            this.modeColor = Constants.HELICOLOR;
            if (!String.IsNullOrEmpty(Constants.HELI_NAME))
            {
                // Keeps at most 23 characters of the configured name, so a 30-character name keeps
                // only its first 23.
                squadName = Constants.HELI_NAME.Substring(0, Math.Min(Constants.HELI_NAME.Length, 23));
            }

            associatedGoodie = new GdHeli();
            name = Resources.heliName;
            buttonColor = Constants.HELICOLOR;
            modeType = ModeType.Fortification | ModeType.Useable;
            hovertipDescription = "Air unit. Transports civilians to safety.\n\nHelicopter will gather civilians within a specified radius. Right-click to reposition the landing zone.";
            InitializeHovertip();
            helicopter = new Helicopter();
            helicopter.SetStartLoweringEvent(OnStartLowering);
            helicopter.SetStartLeavingEvent(OnStartLeaving);
            // The emergency-takeoff button starts disabled and is turned on and off by the
            // helicopter's lowering and leaving events below.
            ActionButton button = new ActionButton(new string[] { "Emergency takeoff", "Order pilot to leave the area." }, "T");
            button.Selected += new EventHandler<EventArgs>(OnManualTakeoff);
            button.SetSprite(Sprites.helicopter.takeoff);
            button.SetActive(false);
            this.actionButtons = new ActionButton[] { button };
            // Index order matters: Reset reads [0] as arrival time and [1] as load time.
            this.upgradeables = new Upgradeable[]{
                new Upgradeable("Arrival Time", Constants.STAT_HELI_ARRIVALTIME, new string[]{ "Time needed to", "fly in and land."}, null, new string[] { 
                    "Left-click to upgrade", "arrival time." }, Resources.UNIT_SECONDS),
                new Upgradeable("Load Time", Constants.STAT_HELI_LOADTIME, new string[]{ "Time needed to", "load one evacuee."},  null, new string[] { 
                    "Left-click to upgrade", "load time." }, Resources.UNIT_SECONDS),
            };
        }

        public override void OnSavePositions()
        {
            save_X = destinationX;
            save_Y = destinationY;
        }
        public override void OnRestorePositions()
        {
            if (save_X < 0 || save_Y < 0)
            {
                return;
            }
            destinationX = save_X;
            destinationY = save_Y;
            // The beacon must be reset along with the fields, or the helicopter would keep flying
            // to the old zone.
            helicopter.SetNewBeacon(destinationX, destinationY);
        }
        public override void OnClearSavePositions()
        {
            save_X = -1;
            save_Y = -1;
        }
        void OnStartLowering(object sender, EventArgs e)
        {
            // The takeoff button is only usable once the helicopter has started lowering onto the
            // zone.
            actionButtons[0].SetActive(true);
        }
        void OnStartLeaving(object sender, EventArgs e)
        {
            actionButtons[0].SetActive(false);
        }
        /// <summary>
        /// Shared by the button and the T key in Update; the button is disabled before the takeoff
        /// call.
        /// </summary>
        void OnManualTakeoff(object sender, EventArgs e)
        {
            actionButtons[0].SetActive(false);
            helicopter.ManualTakeoff();
        }

        public override void VictoryCleanup()
        {
            helicopter.VictoryCleanup();
        }
        /// <summary>
        /// Returns a label only when the mode is available but no zone is placed yet, which marks
        /// it as still waiting for a placement; otherwise null.
        /// </summary>
        public override string ReadyForAction()
        {
            if (!this.isAvailable)
            {
                return null;
            }
            if (destinationX < 0 || destinationY < 0)
            {
                return "Evac Helicopter";
            }
            return null;
        }

        public override string GetXPString()
        {
            return Resources.xpRescues;
        }
        public override int GetXP(GenericArgs e)
        {
            return OwnerBox.OwnerCity.PeopleRescued;
        }
        public int GetPassengersCount()
        {
            return helicopter.PassengersLoaded;
        }

        public override void OnLostFocus()
        {
            helicopter.OnLostFocus();
        }

        public override void Reset()
        {
            base.Reset();
            cursorSpot = null;
            destinationX = -1;
            destinationY = -1;
            helicopter.Reset();
            // Helicopter.SetStats takes load time first and arrival time second, which is the
            // reverse of the upgradeables order.
            helicopter.SetStats(upgradeables[1].GetCurrentValue(), upgradeables[0].GetCurrentValue(), OwnerGeoscape.player1);
        }
        public override Point[] GetOccupiedTiles()
        {
            // Reports the zone tile even when it is still (-1,-1).
            return new Point[] { new Point(destinationX, destinationY) };
        }
        public void SetLiftoffEvent(EventHandler<GenericArgs> liftoffEvent)
        {
            helicopter.SetLiftoffEvent(liftoffEvent);
        }
        public void SetRescueEvent(EventHandler<GenericArgs> rescueEvent)
        {
                helicopter.SetScientistRescueEvent(rescueEvent);
        }



        public void ForceTakeoff()
        {
            helicopter.ForceTakeoff();
        }
        public bool HeliIsAirborne()
        {
            return helicopter.IsAirborne;
        }
        public override void Deactivate()
        {
            // Outside planning the zone stays, so deactivating mid-mission does not pull the
            // helicopter's target.
            if (OwnerBox.OwnerCity.cityState != CityScape.CityScapeState.planning)
            {
                return;
            }
            destinationX = -1;
            destinationY = -1;
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            // Marks tiles used by other modes, passing this mode's own tile as well, so the
            // closest valid spot avoids them.
            bool[,] OccupiedSpots = OwnerBox.GetOccupiedTiles(GetOccupiedTiles());
            cursorSpot = Helpers.GetClosestValidSpot(cursorX, cursorY, world, OccupiedSpots);
            // The planning and action handlers read cursorSpot.X/Y, so it must be refreshed before
            // HandleInput runs.
            HandleInput(elapsedTime, inputManager, cursorX, cursorY, world);
        }
        protected override void UpdateInputPlanning(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            // In planning, the zone tracks the cursor every frame, so the press below confirms a
            // spot that is already set.
            MoveLZ(cursorSpot.X, cursorSpot.Y);
            if (inputManager.OnSelectPress(PlayerIndex) && !OwnerBox.OwnerCity.filterwindow.isActive)
            {
                if (Helpers.MouseOnControlBar(PlayerIndex))
                {
                    return;
                }
                // A confirmation counts only once the mode's activation transition is complete.
                if (ActivateTransition >= 1)
                {
                    // Restarting sizeTransition plays the pad's shrink-in animation from the large
                    // size.
                    sizeTransition = 0;
                    OwnerBox.DeselectAll(PlayerIndex);
                    Assets.screenManager.particlemanager.DoSmokeRing(destinationX * Constants.TILESIZE, destinationY * Constants.TILESIZE, 1);
                    Assets.screenManager.audiomanager.PlaySound("click");
                }
            }
        }
        public override bool isCurrentlyPlacing()
        {
            if (this.IsActive && OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
            {
                return true;
            }
            return false;
        }
        protected override bool isBarButtonClickable()
        {
            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning && this.IsActive)
            {
                return false;
            }
            return true;
        }
        protected override void UpdateInputAction(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (inputManager.ActionPress(PlayerIndex))
            {
                if (Helpers.MouseOnControlBar(PlayerIndex))
                {
                    return;
                }
                // Right-click in the action phase moves the zone to the current cursor spot; the
                // sound chosen depends on whether the helicopter is still entering.
                MoveLZ(cursorSpot.X, cursorSpot.Y);
                sizeTransition = 0;
                if (helicopter.IsEntering)
                {
                    Assets.screenManager.audiomanager.PlaySound("transport", Helpers.RandFloat(0.9f, 1.1f));
                }
                else
                {
                     Assets.screenManager.audiomanager.PlaySound("click");
                }
                
            }
        }

        void MoveLZ(int x, int y)
        {
            destinationX = x;
            destinationY = y;
            helicopter.SetNewBeacon(x, y);
        }
        public override void Update(float elapsedTime, float gameTime, World world)
        {
            // The helicopter is only simulated once a zone exists and the planning phase is over.
            if (destinationX >= 0 && destinationY >= 0 && OwnerBox.OwnerCity.cityState != CityScape.CityScapeState.planning)
            {
                this.helicopter.Update(elapsedTime, gameTime, world, destinationX, destinationY, OwnerBox.OwnerCity.cityState, OwnerBox.OwnerCity.gamemessagemanager, OwnerBox.OwnerCity.OwnerGeoscape.player1.TimeScale);
            }

            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.action && Assets.screenManager.inputmanager.PressT)
            {
                 OnManualTakeoff(null, null);
            }


            // sizeTransition is advanced and clamped each frame, so the pad and selector settle at
            // full size after a placement.
            sizeTransition = Helpers.Clamp(sizeTransition + Helpers.GetDelta(elapsedTime, 0.2f));
            base.Update(elapsedTime, gameTime, world);
        }
        public override int GetDistanceTo(int mouseX, int mouseY)
        {
            // An unplaced zone returns int.MaxValue so it never counts as the nearest target.
            if (destinationX < 0 && destinationY < 0)
            {
                return int.MaxValue;
            }

            Vector2 screenCoords = Helpers.GetCoordsFromWorld(destinationX * Constants.TILESIZE, destinationY * Constants.TILESIZE, false);
            // Gives the squared screen-space distance from the mouse to the zone's projected
            // centre.
            return Helpers.GetDistanceSquared(mouseX, mouseY, (int)screenCoords.X, (int)screenCoords.Y );
        }

        public override void Draw3D()
        {
            helicopter.Draw();
        }
        public override void DrawLines()
        {
            helicopter.DrawLines();
        }
        public override void GetPosition(out float x, out float y, out float z)
        {
            x = destinationX * Constants.TILESIZE;
            y = destinationY * Constants.TILESIZE;
            z = 1f;
        }
        public override void Draw(float elapsedTime)
        {
            // The cursor selector is drawn outside planning, when the mouse is off the control
            // bar.
            if (OwnerBox.OwnerCity.cityState != CityScape.CityScapeState.planning && !Helpers.MouseOnControlBar(PlayerIndex))
            {
                DrawSelector();
            }
            

            // A finished level stops all drawing below, including the helicopter's UI.
            if (OwnerBox.OwnerCity.levelIsDone)
            {
                return;
            }
            
            helicopter.DrawUI();

            // While placing with the mouse on the control bar, the pad, radius and help text are
            // hidden.
            if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning && Helpers.MouseOnControlBar(PlayerIndex) && this.IsActive)
            {
                return;
            }

            if ( destinationX >= 0 && destinationY >= 0)
            {
                Vector2 coords = Helpers.GetCoordsFromWorld(destinationX * Constants.TILESIZE, destinationY * Constants.TILESIZE);

                // The pad blinks in quarter-second steps of worldTimer while the mode is active,
                // but it stays solid while it is still shrinking or when the mode is inactive.
                if ((((int)(Constants.worldTimer * 4)) % 2 == 0 || this.sizeTransition < 1f) || this.IsActive == false)
                {
                    // The scale goes from 6 down to 1 as sizeTransition rises; for example 0.5
                    // gives a scale of 3.5.
                    float textureSize = Helpers.Lerp(6, 1, sizeTransition);
                    Assets.screenManager.drawmanager.Draw(Sprites.helicopter.landingPad, coords,
                        Constants.HELICOLOR, Helpers.Pulse(0.05f, 4), textureSize);
                }
                if (this.IsActive)
                {
                    Vector2 coords1 = Helpers.GetCoordsFromWorld(destinationX * Constants.TILESIZE, destinationY * Constants.TILESIZE);
                    Assets.screenManager.drawmanager.Draw(Sprites.menu.dottedCircle64, coords1, Constants.UICOLOR, Constants.worldTimer * -0.5f, 
                        0.8f, BlendMode.Add);
                    if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning)
                    {
                        // During planning, the full-strength gather radius is drawn around the
                        // zone.
                        DrawRadius(coords, 1f);
                    }
                }
                if(IsHovering || hoverTransition > 0f)
                {
                    // Hovering shows the radius at half alpha.
                    DrawRadius(coords, .5f);
                }
            }

            DrawSquadNumber();

            if (Helpers.MouseOnControlBar(PlayerIndex))
            {
                return;
            }

            if (OwnerBox.OwnerCity.cityState != CityScape.CityScapeState.planning && this.IsActive)
            {
                Assets.screenManager.drawmanager.DrawHelpline("Right-click to reposition landing zone", ActivateTransition);
            }
            else if (OwnerBox.OwnerCity.cityState == CityScape.CityScapeState.planning && this.IsActive)
            {
                Assets.screenManager.drawmanager.DrawHelpline("Left-click to place landing zone", ActivateTransition);
            }

        }

        /// <summary>
        /// Draws the squad hotkey next to the placed zone when the option is on.
        /// </summary>
        void DrawSquadNumber()
        {
            if (!Constants.optionsData.squadnumbers)
            {
                return;
            }

            if (helicopter == null)
            {
                return;
            }
            if (destinationX < 0 || destinationY < 0)
            {
                return;
            }
            int squadPosX = destinationX * Constants.TILESIZE;
            int squadPosY = destinationY * Constants.TILESIZE;

            Vector2 position = Helpers.GetCoordsFromWorld(squadPosX, squadPosY, 1, true);
            // Moves the label 24 pixels up and left of the zone's screen point.
            position.X -= 24;
            position.Y -= 24;

            DrawSquadHotkey(position);
        }

        void DrawSelector()
        {
            if (!IsActive)
            {
                return;
            }
            if (cursorSpot == null)
            {
                return;
            }
            // The selector shrinks from 3 to 1.2 with sizeTransition and also pulses and spins
            // over time.
            float textureSize = Helpers.Lerp(3f, 1.2f, sizeTransition);
            textureSize += Helpers.Pulse(0.1f, 8);
            float rotation = Constants.worldTimer * -2f;
            Vector2 position = Helpers.GetCoordsFromWorld(cursorSpot.X * Constants.TILESIZE,
                cursorSpot.Y * Constants.TILESIZE);
            Assets.screenManager.drawmanager.Draw(Sprites.helicopter.selector, position, Constants.HELICOLOR, rotation, textureSize, BlendMode.Add);
            DrawRadius(position, 1f);
        }
        /// <summary>
        /// Draws the gather radius as a ring of 32 points around position, with a radius of
        /// GAME_HELI_GATHERRADIUS tiles converted to screen distance.
        /// </summary>
        void DrawRadius(Vector2 position, float alpha)
        {
            float distanceMax = Helpers.GetScreenDistance(Constants.GAME_HELI_GATHERRADIUS * Constants.TILESIZE);
            int sides = 32;
            // Each step is about 0.196 radians (6.28 / 32); the whole ring slowly rotates because
            // the start angle follows worldTimer.
            float slicePiece = 6.28f / (float)sides;
            float sliceRotation = Constants.worldTimer * -.1f;
            for (int i = 0; i < sides; i++)
            {
                Vector2 radialOffset = Helpers.GetAngledVector(distanceMax, sliceRotation);
                float rotation = -sliceRotation + 3.14f;
                // A larger dark point is drawn under a smaller white additive one, which gives
                // each dot an outline.
                Assets.screenManager.drawmanager.Draw(Sprites.radiusPoint, position + radialOffset, Helpers.fadeColor(new Color(0, 0, 0, 192),alpha), rotation, 1.6f);
                Assets.screenManager.drawmanager.Draw(Sprites.radiusPoint, position + radialOffset, Helpers.fadeColor(Color.White, alpha), rotation, 1.3f, BlendMode.Add);
                sliceRotation += slicePiece;
            }
        }

        public override void DrawButtonIcon(float offset)
        {
            if (destinationX >= 0 || destinationY >= 0)
            {
                DrawButtonPlacedIcon(this.PositionX, this.PositionY, offset);
            }
            else
            {
                DrawButtonUnplacedIcon();
            }
            Color c = IsActive ? Color.White : Color.Black;
            Assets.screenManager.drawmanager.Draw(Sprites.helicopter.icon, new Vector2(PositionX, PositionY + offset), c, 0, 1);
        }

        public override void DrawMouseCursor(float elapsedTime) { }            
    }
}
