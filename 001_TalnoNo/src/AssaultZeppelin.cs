/*
 * Drives the assault zeppelin on the geoscape and defines three event cards that change zombie
 * speed and wave size. On activation the zeppelin refreshes the populations of infected
 * territories, pans the camera to the ones it can assault and runs the tutorial checks. On the
 * first input frame after activation it checks whether any territory can still be assaulted, and
 * when none can, the turn ends in victory or a scientist payout. A short left click on a hovered
 * assaultable territory flies the zeppelin to its capital. On arrival it opens a scorched-earth or
 * a rescue confirmation, depending on the outbreak level. CanAssault is the shared rule behind
 * selection, camera framing, markers, the waypoint line and the tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SFML;
using SFML.Graphics;
using SFML.Window;
using Tao.OpenGl;
using System.Drawing;
using Color = SFML.Graphics.Color;

namespace TalnoNo
{
    /// <summary>
    /// Card that sets the zombie move-speed modifier to 1.5 (the Card default is 1), forces rain
    /// weather and becomes eligible from mission count 1.
    /// </summary>
    class EV_SlowZombies : Card
    {
        public EV_SlowZombies()
        {
            tickerName = Resources.tickername34;
            description = Resources.description34;
            zombieMoveSpeedModifier = 1.5f;
            minimumMissionCount = 1;
            weatherstate = Weather.rain;
        }
    }
    /// <summary>
    /// Card with a move-speed modifier of .7, available from mission count 4; the weather stays at
    /// Card's default.
    /// </summary>
    class EV_FastZombies : Card
    {
        public EV_FastZombies()
        {
            tickerName = Resources.tickername41;
            description = Resources.description41;
            minimumMissionCount = 4;
            zombieMoveSpeedModifier = .7f;
        }
    }
    /// <summary>
    /// Like EV_FastZombies but with a .5 move-speed modifier, and the wave amount modifier halved
    /// from 1 to .5.
    /// </summary>
    class EV_SuperFastZombies : Card
    {
        public EV_SuperFastZombies()
        {
			tickerName = Resources.tickername42;
            description = Resources.description42;
            minimumMissionCount = 4;
            zombieMoveSpeedModifier = .5f;
			zombieWaveAmountModifier = .5f;
        }
    }

    /// <summary>
    /// Zeppelin mode for choosing an infected territory to assault; its fields persist across
    /// activations except hasEvaluatedTutorials, which Activate clears.
    /// </summary>
    class AssaultZeppelin : Zeppelin
    {
        /// <summary>
        /// Territory index chosen by GotoTerritory and read back by OnCityArrive when the flight
        /// ends.
        /// </summary>
        private int targetTerritory;
        private Tutorial_Popup tutorialSystem;

		/// <summary>
		/// When true, which is the default, a territory whose population has fallen to zero or
		/// below stays assaultable as long as it is infected; SetScorchedEarth switches this.
		/// </summary>
		private bool hasScorchedEarth = true;
        /// <summary>
        /// Makes the one-time checks in UpdateInput run on the first input frame after each
        /// Activate.
        /// </summary>
        private bool hasEvaluatedTutorials = false;

        /// <summary>
        /// Time the left button has been held, used to tell a short click from a longer press.
        /// </summary>
        float mouseLeftClickTimer = 0;

        public AssaultZeppelin() : base()
        {
            typeName = Resources.assaultZeppelin;
            name = Assets.screenManager.namegenerator.GenerateZeppelinName();
            drawLength = 96;
            drawWidth = 48;
            image = Sprites.geoscape.blimpBig;

            tutorialSystem = new Tutorial_Popup(null);
        }

		public void SetScorchedEarth(bool value)
		{
			hasScorchedEarth = value;

		}

        public override void Activate()
        {
            base.Activate();

			// Cleared here so that the no-target check and the milestone popups in UpdateInput run
			// again for this activation.
			hasEvaluatedTutorials = false;

			MoveCamera();
            geoscape.SetHoverDraw(true);

            // update capital stats
            for (int i = 0; i < geoscape.Territories.Length; i++)
            {
                // Only infected territories get their population reset from the outbreak-level
                // table; a level of 0 or below keeps the current population.
                int level = geoscape.Territories[i].ZombieLevel;
                if (level <= 0) continue;
                int population = GetPopulation(level);
                geoscape.Territories[i].SetPopulation(population);
            }

            // help system
            if (geoscape.DateMonth <= 0 && geoscape.DateYear <= 0)
            {
                // A month and year both at or below zero is treated as the opening turn, when the
                // first-city tutorial is shown.
                tutorialSystem.DoTut_FirstCity(geoscape.Territories);
            }
			// TutorialArray slots 0 and 1 make each help entry appear once per player; a slot is
			// set only when its tutorial call returns true.
			if (!geoscape.player1.TutorialArray[0] && tutorialSystem.DoTut_Level2City(geoscape.Territories))
			{
				geoscape.player1.TutorialArray[0] = true;
				geoscape.helpsystem.AddItem("Outbreak Levels", HelpTypes.missiontypes, geoscape.player1);
			} if (!geoscape.player1.TutorialArray[1] && tutorialSystem.DoTut_Assault(geoscape.Territories))
			{
				geoscape.player1.TutorialArray[1] = true;
				geoscape.helpsystem.AddItem("Full-blown Epidemic", HelpTypes.assaultmission, geoscape.player1);
            }
        }

        /// <summary>
        /// Looks the population up in Constants.CITYPOPULATIONS with the level clamped into the
        /// table's range, so level 7 against a five-entry table reads index 4. An empty or missing
        /// table makes the lookup throw; the exception is swallowed and 100 is returned.
        /// </summary>
        int GetPopulation(int outbreakLevel)
        {
            try
            {
                int index = outbreakLevel;
                if (index < 0) index = 0;
                if (index > Constants.CITYPOPULATIONS.Length - 1) index = Constants.CITYPOPULATIONS.Length - 1;
                return Constants.CITYPOPULATIONS[index];
            }
            catch
            {
                
            }
            return 100;
        }

        /// <summary>
        /// Runs when no territory passes CanAssault. If no populated territory is left outside
        /// human ownership, the human score is topped up to MaxVictoryPoints (a max of 1000 with a
        /// score of 850 adds 150) and a victory popup is queued. Otherwise the player gets 5
        /// scientists and a popup naming this zeppelin and that amount, and OnDoneEvent is raised.
        /// </summary>
        void HandleNoTerritoriesAvailable()
        {
            if (GetEmptyTerritories() <= 0)
            {
                // VICTORY! End game.
                int maxPoints = geoscape.player1.MaxVictoryPoints;
                int humanScore = geoscape.player1.HumanScore;
                int difference = maxPoints - humanScore;
                if (difference > 0) geoscape.player1.AddHumanScore(difference);

                Popup p = new Popup(Resources.popuptitle17, Resources.popuptext17);
                // The game ends only when the popup reports done, not when it opens.
                p.doneEvent += new EventHandler<EventArgs>(onDoneVictoryPopup);
                Assets.screenManager.AddScreen(p);
            }
            else
            {
                geoscape.player1.AddScientists(5);

                geoscape.SetHoverDraw(false);
                string str = string.Format(Resources.popuptext16, name, 5);
                Assets.screenManager.AddScreen(new Popup(Resources.popuptitle16, str));
                OnDoneEvent();
            }
        }

        void onDoneVictoryPopup(object sender, EventArgs e)
        {
            geoscape.player1.VictoryEndGame();
        }

        /// <summary>
        /// Counts territories that still have population and are not owned by Faction.human;
        /// HandleNoTerritoriesAvailable treats a count of zero as victory.
        /// </summary>
        int GetEmptyTerritories()
        {
            int emptyCount = 0;
            for (int i = 0; i < geoscape.Territories.Length; i++)
            {
                if (geoscape.Territories[i].Population <= 0) continue;
                if (geoscape.Territories[i].Owner == Faction.human) continue;
                emptyCount++;
            }

            return emptyCount;
        }

        /// <summary>
        /// The threshold is inclusive: for levels {0, 2, 3} and a threshold of 2 the result is 2.
        /// </summary>
        int AmountOfZombieTerritories(Territory[] territories, int threshold)
        {
            int zombieCount = 0;
            for (int i = 0; i < territories.Length; i++)
            {
                if (territories[i].ZombieLevel >= threshold) zombieCount++;
            }
            return zombieCount;
        }

        /// <summary>
        /// Returns true as soon as one territory passes CanAssault, and false for an empty
        /// territory array.
        /// </summary>
        bool IsCapturableAvailable()
        {
            for (int i = 0; i < geoscape.Territories.Length; i++)
            {
                if (CanAssault(i)) return true;
            }
            return false;
        }


        /// <summary>
        /// Centers the camera on the assaultable territories through Helpers.GetTerritoriesCenter,
        /// whose tile result is scaled by TILESIZE. When none qualify, it falls back to the middle
        /// of the region grid.
        /// </summary>
        void MoveCamera()
        {
            List<int> indices = new List<int>();
            for (int i = 0; i < geoscape.Territories.Length; i++)
			{
                if(CanAssault(i))
                {
                    indices.Add(i);
                }
            }
            int[] terr = indices.ToArray();

            if(terr.Length > 0)
            {
                Point newPos = Helpers.GetTerritoriesCenter(terr, geoscape);
                geoscape.camera1.ChoreoMoveTo((float)newPos.X * Constants.TILESIZE, (float)newPos.Y * Constants.TILESIZE, 1f, 1f, false);
            }
            else
            {
                // Integer division happens before scaling, so a grid 41 wide targets tile 20.
                geoscape.camera1.ChoreoMoveTo(geoscape.Regions.GetLength(0) / 2 * Constants.TILESIZE,
                     geoscape.Regions.GetLength(1) / 2 * Constants.TILESIZE, 1f, 1f, false);
            }
        }

        /// <summary>
        /// A territory is assaultable when it is infected (ZombieLevel above 0); a depopulated one
        /// also needs scorched earth enabled. The index is used directly, so callers pass a valid
        /// index or check HoverTerritory first.
        /// </summary>
        private bool CanAssault(int territoryIndex)
        {
            float level = geoscape.Territories[territoryIndex].ZombieLevel;
            if (level <= 0) return false;
            if (geoscape.Territories[territoryIndex].Population <= 0 && !hasScorchedEarth) return false;

            return true;
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager, bool isActive)
        {
            const float SELECTCLICKSPEED = 0.25f;

			// Runs once per activation, on the first input frame rather than inside Activate.
			if (!hasEvaluatedTutorials)
			{
				hasEvaluatedTutorials = true;

				// With nothing left to assault, this either ends the campaign or pays out
				// scientists; the milestone checks below still run in the same frame.
				if (!IsCapturableAvailable())
				{
					HandleNoTerritoriesAvailable();
				}

                // Each popup appears once, guarded by its TutorialArray slot (2, 4 or 5). The
                // first two are suppressed in hot-start campaigns. The third needs the zombie
                // score to lead the human score by more than 200, and never appears in the demo.
                if (!geoscape.player1.TutorialArray[2] && geoscape.player1.MilestoneFlag(MilestoneTypes.VM_Research) && !Helpers.GameFlag(CampaignModifier.hotStart, geoscape.player1.GameModifiers))
                {
                    Assets.screenManager.audiomanager.PlaySound("lab");
                    geoscape.player1.TutorialArray[2] = true;
                    Assets.screenManager.AddScreen(new Popup(Resources.popuptitle3, Resources.popuptext3));
                }
				if (!geoscape.player1.TutorialArray[4] && geoscape.player1.MilestoneFlag(MilestoneTypes.VM_Elephantbird) && !Helpers.GameFlag(CampaignModifier.hotStart, geoscape.player1.GameModifiers))
				{
					Assets.screenManager.audiomanager.PlaySound("elephantready");
					geoscape.player1.TutorialArray[4] = true;
				    Assets.screenManager.AddScreen(new Popup(Resources.popuptitle25, Resources.popuptext25));
				}
                if (!geoscape.player1.TutorialArray[5] && geoscape.player1.MilestoneFlag(MilestoneTypes.VM_BigOutbreaks) && geoscape.player1.ZombieScore > geoscape.player1.HumanScore + 200 && !Helpers.isDemo)
				{
                    Assets.screenManager.audiomanager.PlaySound("chime");
					geoscape.player1.TutorialArray[5] = true;
                    Assets.screenManager.AddScreen(new Popup(Resources.popuptitle20, Resources.popuptext20));
				}
				
			}

            // The timer grows while the button is held. On the release frame MouseLeftHeld is
            // false, so a press of 0.25 or less counts as a selection and longer presses are
            // ignored.
            if (inputManager.MouseLeftHeld) mouseLeftClickTimer += elapsedTime;
            else if (inputManager.MouseLeftJustReleased && mouseLeftClickTimer <= SELECTCLICKSPEED)
            {
                // select
                if (geoscape.HoverTerritory < 0) return;
                // A release over no territory, or over one that can't be assaulted, is dropped;
                // the timer is cleared on a later frame by the reset below.
                if (!CanAssault(geoscape.HoverTerritory)) return;
                // The choice is recorded on the geoscape before the flight starts and the autosave
                // runs, so the save includes it.
                geoscape.currentAssaultTerritory = geoscape.HoverTerritory;
                GotoTerritory(geoscape.HoverTerritory);
                geoscape.AutosaveGame(null, null);
            }

            // The reset comes after the click test so that the release frame can still read the
            // held time.
            if (!inputManager.MouseLeftHeld && mouseLeftClickTimer > 0f) mouseLeftClickTimer = 0f;
        }

        /// <summary>
        /// Hides the tutorial popup and flies to the territory's capital with OnCityArrive as the
        /// arrival callback. It also stores the index for that callback and turns off hover drawing
        /// during the flight.
        /// </summary>
        public void GotoTerritory(int index)
        {
			tutorialSystem.Activate(false);
            Vector2 pos = new Vector2(geoscape.Territories[index].CapitalPosition.X, geoscape.Territories[index].CapitalPosition.Y);
            GotoDestination(pos, OnCityArrive, null);
            targetTerritory = index;
            geoscape.SetHoverDraw(false);
        }

        /// <summary>
        /// Scorch missions are the top GAME_ASSAULTTHRESHOLD outbreak levels: with a maximum of 5
        /// and a threshold of 2, levels 4 and 5 qualify.
        /// </summary>
        private bool IsScorchMission(int index)
        {
            if (geoscape.Territories[index].ZombieLevel >= Constants.GAME_MAXZOMBIELEVEL + 1 - Constants.GAME_ASSAULTTHRESHOLD) return true;
            return false;
        }

        /// <summary>
        /// The outbreak level at arrival time picks between an AssaultConfirm for scorched earth
        /// and an OperationConfirm for a rescue.
        /// </summary>
        private void OnCityArrive(object sender, EventArgs e)
        {
			bool isScorch = IsScorchMission(targetTerritory);
            if (isScorch)
            {
                Assets.screenManager.AddScreen(new AssaultConfirm(geoscape, targetTerritory, MissionType.scorchedEarth));
            }
            else
            {
                Assets.screenManager.AddScreen(new OperationConfirm(geoscape, targetTerritory, MissionType.rescue));
            }
        }

        /// <summary>
        /// Markers are drawn only while the mode is active and the zeppelin is neutral. An
        /// assaultable territory gets an availability marker at its capital, and any other
        /// territory gets a negative sign at the mouse center; each fades with the territory's
        /// hover transition.
        /// </summary>
        public override void Draw(bool isActive)
        {
            if (!isActive) return;
            base.Draw(isActive);

            if (this.ZepState != ZeppelinStateType.neutral) return;

            for (int i = 0; i < geoscape.Territories.Length; i++)
            {
                float trans = geoscape.Territories[i].HoverTransition;
                // Capital positions are in tiles, so they are scaled by TILESIZE into world
                // coordinates before conversion to screen space.
                float cityX2 = (float)geoscape.Territories[i].CapitalPosition.X * Constants.TILESIZE;
                float cityY2 = (float)geoscape.Territories[i].CapitalPosition.Y * Constants.TILESIZE;
                Vector2 screenPos2 = Helpers.GetCoordsFromWorld(cityX2, cityY2);

                if (CanAssault(i))
                {
                    Assets.screenManager.drawmanager.DrawAvailableTerritory(screenPos2, trans);
                }
                else
                {
                    Assets.screenManager.drawmanager.DrawNegativeSign(Helpers.GetMouseCenter(), trans);
                }
            }
        }

        public override void DrawLines(bool isActive)
        {
            base.DrawLines(isActive);

            if (!isActive) return;

            DrawWaypointLine();
        }

        /// <summary>
        /// Draws a dotted line from the zeppelin to the hovered territory. It is green with five
        /// segments of two tiles toward an assaultable capital, and otherwise error-colored with
        /// two segments of four tiles toward the mouse's world position.
        /// </summary>
        private void DrawWaypointLine()
        {
            if (this.ZepState != ZeppelinStateType.neutral) return;
            if (geoscape.HoverTerritory < 0) return;

            float x1 = Position.X;
            float y1 = Position.Y;
            float x2, y2;
            Color lineColor = new Color(0, 192, 0);
            int lineSegments = 5;
            int lineLength = Constants.TILESIZE * 2;
            if (!CanAssault(geoscape.HoverTerritory))
            {
                // The open GL batch is ended before the mouse-to-world conversion and reopened as
                // GL_LINES afterwards.
                Gl.glEnd();
                double x3, y3;
                Helpers.GetWorldFromMouse(Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y, out x3, out y3);
                Gl.glBegin(Gl.GL_LINES);
                x2 = (float)x3;
                y2 = (float)y3;
                lineColor = Constants.GEOERRORLINECOLOR;
                lineSegments = 2;
                lineLength = Constants.TILESIZE * 4;
            }
            else
            {
                 x2 = geoscape.Territories[geoscape.HoverTerritory].CapitalPosition.X * Constants.TILESIZE;
                 y2 = geoscape.Territories[geoscape.HoverTerritory].CapitalPosition.Y * Constants.TILESIZE;
            }

            Assets.screenManager.drawmanager.DrawDottedLine(x1, y1, 3f, x2, y2, 3f, lineLength, lineSegments, lineColor);
        }

        public override void Draw2D()
        {
            DrawHelpLine();
			tutorialSystem.Draw();
        }

        /// <summary>
        /// Builds the tooltip for a hovered assaultable territory as parallel string and color
        /// lists that must stay the same length, then draws the territory help line.
        /// </summary>
        public void DrawHelpLine()
        {
            if (geoscape.HoverTerritory < 0) return;
            if (this.ZepState != ZeppelinStateType.neutral) return;

            string str;
            if (CanAssault(geoscape.HoverTerritory))
            {
                int index = geoscape.HoverTerritory;

                List<string> strList = new List<string>();
                List<Color> colorList = new List<Color>();

                string str2 = "Difficulty: ";
                // One star per outbreak level, so level 3 gives Difficulty: ***.
                for (int i = 0; i < geoscape.Territories[index].ZombieLevel; i++)
                {
                    str2 += "*";
                }
                strList.Add(str2);
                colorList.Add(new Color(255, 100, 100));

                if (IsScorchMission(index))
                {
                    string str4 = string.Format("Reward: {0} victory points", Constants.GAME_ASSAULT_VP_REWARD);
                    strList.Add(str4);
                    colorList.Add(new Color(0, 210, 32));
                    string reward = string.Format("Reward: {0} scientists", Constants.GAME_ASSAULTSCIENTISTREWARD);
                    strList.Add(reward);
                    colorList.Add(new Color(0, 210, 32));
                }
                else if(geoscape.Territories[index].ZombieLevel > 1 && !IsScorchMission(index))
                {
                    float modifier = geoscape.Territories[index].ZombieLevel * Constants.GAME_OUTBREAK_POINTMOD;
                    string str4 = string.Format("Reward: {0}x victory points", modifier);
                    strList.Add(str4);
                    colorList.Add(new Color(0, 210, 32));
                }

                if (geoscape.player1.IsGoodieAvailable())
                {
                    strList.Add("Reward: Mercenaries");
                    colorList.Add(new Color(0, 210, 32));
                }

                strList.Add(string.Format("Population: {0}", geoscape.Territories[index].Population));
                colorList.Add(new Color(255, 200, 0));
                if (geoscape.Territories[index].ScientistCount > 0)
                {
                    strList.Add(string.Format("Scientists: {0}", geoscape.Territories[index].ScientistCount));
                    colorList.Add(Constants.RESEARCHCOLOR);
                }

                Assets.screenManager.drawmanager.DrawMiniHelpLine(strList.ToArray(), colorList.ToArray(), Constants.optionsData.VideoHeight - Constants.UI_TOOLTIP3_Y, geoscape.Territories[index].HoverTransition);

                // Scorch missions add a warning line at a second tooltip position. Both branches
                // set str, so the final DrawHelpline always has text.
                if (IsScorchMission(geoscape.HoverTerritory))
                {
                    str = string.Format(Resources.helptext15, geoscape.Territories[index].Name);
                    Assets.screenManager.drawmanager.DrawMiniHelpLine(Resources.helptext35, new Color(255, 120, 120),
                        Constants.optionsData.VideoHeight - Constants.UI_TOOLTIP2_Y, geoscape.Territories[index].HoverTransition);
                }
                else
                {
                    str = string.Format(Resources.helptext9, geoscape.Territories[index].Name);
                }
            }
            else
            {
                // A hover that can't be assaulted draws no help line at all.
                return;
            }

            Assets.screenManager.drawmanager.DrawHelpline(str, geoscape.Territories[geoscape.HoverTerritory].HoverTransition);
        }
    }
}
