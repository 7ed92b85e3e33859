/*
 * Runs the zombie phase on the geoscape between turns. Activate resets the speed settings and lets
 * every fully overrun territory spread into up to GAME_ASSAULTSPREAD neighbors. It then fixes how
 * many new outbreaks to make and their levels, and StartOrders either ends early in a month
 * without outbreaks or begins the sequence. Each outbreak picks a random eligible territory, flies
 * its tray icon there and applies its level through OnSwarmArrive; if that territory reaches the
 * maximum level, a SwarmIcon goes to each eligible neighbor, whose arrival calls OnSwarmArrive
 * again with level 1 and can chain further. The next outbreak waits until every swarm is dormant,
 * and after the last one a short wait leads to ExitZombieMode, which recentres the camera, raises
 * the done handler and refreshes scientists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;

namespace TalnoNo
{
    class ZombieMode : GeoControlMode
    {
        private enum ZombieModeState
        {
            newOutbreaks,
            newOutbreakSpreading,
            doneWait,
            done
        }

        private ZombieModeState zombieModeState;
        private float stateTransition = 0f;
		/// <summary>
		/// These timings are fields rather than constants because DoSpeedup shortens them; Activate
		/// restores the defaults on each run.
		/// </summary>
		private float DONEWAITTIME = .3f;
        GeoScape ownerGeoscape;
        int newOutbreakMax, newOutbreakIndex;
        /// <summary>
        /// Screen positions of the outbreak icons waiting in the bottom tray, one per outbreak.
        /// </summary>
        Point[] newOutbreakTrayPositions;
        int newOutbreakTargetTerritory;
		/// <summary>
		/// Per-outbreak animation progress from 0 to 1; only the current index moves, earlier ones
		/// stay at 1 and later ones at 0.
		/// </summary>
		float[] newOutbreakTransition;
        int[] newOutbreakLevels;
		float NEWOUTBREAK_ANIMTIME = .8f;
        /// <summary>
        /// Fixed pool of 16 swarm arrows reused for every spread; when all are busy, further
        /// spreads are dropped.
        /// </summary>
        SwarmIcon[] swarmIcons;
        private bool speedupEnabled = false;
        float SWARMMOVETIME = 1.3f;
        /// <summary>
        /// Cycles 1, 2, 0 to stagger the travel times of swarms sent together.
        /// </summary>
        int swarmOffset = 0;

        public ZombieMode(GeoScape geoscape, EventHandler<GenericArgs> doneEvent)
        {
            this.ownerGeoscape = geoscape;
            this.onDone = doneEvent;
            // Every icon reports its arrival to OnSwarmArrive, so swarms feed the same path as
            // outbreaks.
            swarmIcons = new SwarmIcon[16];
            for (int i = 0; i < swarmIcons.Length; i++)
            {
                swarmIcons[i] = new SwarmIcon(OnSwarmArrive);
            }

        }

        event EventHandler<GenericArgs> onDone;

        /// <summary>
        /// Relies on newOutbreakMax and newOutbreakLevels already set by Activate; the arrays sized
        /// here are indexed by outbreak number.
        /// </summary>
        public override void StartOrders()
        {
            //new outbreaks
            if (!Constants.OUTBREAKMONTHS[ownerGeoscape.DateMonth])
            {
                // No outbreaks this month. The assault spread has already happened in Activate, so
                // only the notice is shown before leaving.
                Assets.screenManager.AddScreen(new Popup("FROSTBITE", "Winter conditions hit Nuevos Aires. No new Zed outbreaks."));
                ExitZombieMode();
                return;
            }

            this.newOutbreakTransition = new float[newOutbreakMax];
            this.newOutbreakTrayPositions = GenerateTrayPositions();
            StartNewOutbreaks();
        }

        /// <summary>
        /// Lays the icons in a row of 64-pixel slots centred on the screen, 70 pixels above the
        /// bottom. With width 1280 and 3 outbreaks, x starts at 640 - 96 + 32 = 576, giving centres
        /// at 576, 640 and 704.
        /// </summary>
        private Point[] GenerateTrayPositions()
        {
            Point[] points = new Point[newOutbreakMax];
			
			int x = (int)(Constants.optionsData.VideoWidth / 2);
			x -= (newOutbreakMax) * 64 / 2;
			x += 32;
            int y = (int)(Constants.optionsData.VideoHeight - 70);

            for (int i = 0; i < newOutbreakMax; i++)
            {
                points[i] = new Point(x, y);
                x += 64;
            }

            return points;
        }

        /// <summary>
        /// True when the noQuarter campaign modifier is set or FORCE_NOQUARTER is positive; it
        /// lifts the owner and population limits on outbreak and spread targets.
        /// </summary>
        private bool IsNoQuarter()
        {
            if (!Helpers.GameFlag(CampaignModifier.noQuarter, this.ownerGeoscape.player1.GameModifiers) && Constants.FORCE_NOQUARTER <= 0) return false;
            return true;
        }
        /// <summary>
        /// Returns a random territory below the maximum zombie level, excluding human-owned and
        /// unpopulated ones unless no-quarter applies; returns -1 when none qualify.
        /// </summary>
        private int GetCandidateTerritory()
        {
            List<int> candidateTerritories = new List<int>();

            for (int i = 0; i < ownerGeoscape.Territories.Length; i++)
            {
                if (ownerGeoscape.Territories[i].ZombieLevel >= Constants.GAME_MAXZOMBIELEVEL) continue;
                if (!IsNoQuarter())
                {
                    if (ownerGeoscape.Territories[i].Owner == Faction.human) continue;
                    if (ownerGeoscape.Territories[i].Population <= 0) continue;
                }
                candidateTerritories.Add(i);
            }

            //when all territories are maxlevel, return -1 to indicate no outbreaks possible
            if (candidateTerritories.Count <= 0) return -1;

            int rand = Helpers.RandInt(0, candidateTerritories.Count);

            return candidateTerritories[rand];
        }

        /// <summary>
        /// Indexes of every territory already at the maximum zombie level.
        /// </summary>
        private int[] GetAssaultTerritories()
        {
            List<int> candidateTerritories = new List<int>();

            for (int i = 0; i < ownerGeoscape.Territories.Length; i++)
            {
                if (ownerGeoscape.Territories[i].ZombieLevel >= Constants.GAME_MAXZOMBIELEVEL)
                {
                    candidateTerritories.Add(i);
                    continue;
                }
            }

            return candidateTerritories.ToArray();
        }

        /// <summary>
        /// Each maxed territory raises the first GAME_ASSAULTSPREAD of its eligible neighbors by
        /// one level. Neighbors are listed as each territory is reached, so one raised to the
        /// maximum earlier is skipped by later ones. The assault list itself is fixed beforehand,
        /// so newly maxed territories do not spread in the same pass. For example, with limit 2 and
        /// eligible neighbors 3, 5 and 8, only 3 and 5 rise.
        /// </summary>
        private void DoAssaultSpread()
        {
            int[] assaults = GetAssaultTerritories();
            for (int i = 0; i < assaults.Length; i++)
            {
                int[] neighbors = GetSpreadNeighbors(assaults[i]);
                int spreadMax = Math.Min(Constants.GAME_ASSAULTSPREAD, neighbors.Length);
                for (int j = 0; j < spreadMax; j++)
                {
                    this.ownerGeoscape.Territories[neighbors[j]].IncreaseZombieLevel((float) 1);
                }
            }
        }

        /// <summary>
        /// e.int01 carries the number of new outbreaks requested.
        /// </summary>
        public override void Activate(int playerIndex, GenericArgs e)
        {
            // Undoes any speedup from the previous run so timings start at their defaults.
            this.speedupEnabled = false;
			DONEWAITTIME = .3f;
			NEWOUTBREAK_ANIMTIME = .8f;
			SWARMMOVETIME = 1.3f;
            
			//first,spread the assault
            if (Constants.GAME_ASSAULTSPREAD > 0)
            {
                Assets.screenManager.audiomanager.PlaySound("zombie");
                DoAssaultSpread();
            }
			
			//now generate new outbreaks
            int newOutbreaks = e.int01;
            // With nothing to generate, the mode finishes at once after the assault spread.
            if (newOutbreaks <= 0)
            {
                this.onDone(this, new GenericArgs());
                return;
            }


            bool igniteCampaign = Helpers.GameFlag(CampaignModifier.hotStart, ownerGeoscape.player1.GameModifiers);

            // In the very first month, without hot start or the big-outbreaks milestone, only one
            // outbreak is made.
            if (this.ownerGeoscape.DateMonth <= 0 && this.ownerGeoscape.DateYear <= 0 && !igniteCampaign && !ownerGeoscape.player1.MilestoneFlag(MilestoneTypes.VM_BigOutbreaks))
            {
                newOutbreaks = 1;
            }

            this.newOutbreakMax = newOutbreaks;
            this.newOutbreakLevels = GenerateOutbreakLevels();
            StartOrders();
        }

        /// <summary>
        /// Chooses a level for each outbreak. The active card's virulent explosions make every
        /// level the maximum, and the first month without the milestone makes every level 1.
        /// Otherwise the month's table range is used, then overridden in turn by the
        /// no-milestone-no-hot-start range, the demo range and the cascade range, with the last
        /// matching rule winning.
        /// </summary>
        private int[] GenerateOutbreakLevels()
        {
            if (ownerGeoscape.player1.ActiveCard.VirulentExplosions)
            {
                return UniformWave(Constants.GAME_MAXZOMBIELEVEL);
            }

            if (this.ownerGeoscape.DateMonth <= 0 && this.ownerGeoscape.DateYear <= 0 && !ownerGeoscape.player1.MilestoneFlag(MilestoneTypes.VM_BigOutbreaks))
            {
                return UniformWave(1);
            }

            int low = Constants.NEWOUTBREAKLEVELS[this.ownerGeoscape.DateMonth][0];
            int high = Constants.NEWOUTBREAKLEVELS[this.ownerGeoscape.DateMonth][1];

            if (!ownerGeoscape.player1.MilestoneFlag(MilestoneTypes.VM_BigOutbreaks) && !Helpers.GameFlag(CampaignModifier.hotStart, ownerGeoscape.player1.GameModifiers))
            {
                low = 1;
                high = 2;
            }

            if (Helpers.isDemo)
            {
                low = 2;
                high = 3;
            }

            if (Constants.CASCADE_OUTBREAKS)
            {
                low = 1;
                high = 4;
            }

            List<int> genValues = new List<int>();
            for (int i = 0; i < this.newOutbreakMax; i++)
            {
                genValues.Add(Helpers.RandInt(low, high));
            }

            // Sorted ascending, so the smallest outbreaks land first and the tray reads from low
            // to high, left to right.
            genValues.Sort();

            return genValues.ToArray();
        }

        private int[] UniformWave(int value)
        {
            int[] outbreaks = new int[this.newOutbreakMax];

            for (int i = 0; i < outbreaks.Length; i++)
            {
                outbreaks[i] = value;
            }
            return outbreaks;
        }

        /// <summary>
        /// Takes effect once per run: it plays the sound and shortens the wait, outbreak flight and
        /// swarm travel to .1 until Activate resets them. Swarms already in flight keep the time
        /// they were given.
        /// </summary>
        private void DoSpeedup()
        {
            if (this.speedupEnabled) return;

            this.speedupEnabled = true;
            Assets.screenManager.audiomanager.PlaySound("unpause"); 
            this.DONEWAITTIME = 0.1f;
            this.NEWOUTBREAK_ANIMTIME = .1f;
            this.SWARMMOVETIME = .1f;
        }


        /// <summary>
        /// Each frame, Esc requests the speedup, the outbreak sequence and all swarms advance, and
        /// in doneWait a short timer runs before leaving.
        /// </summary>
        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            if (inputManager.PressEsc)
            {
                DoSpeedup();
            }
            UpdateNewOutbreaks(elapsedTime);

            for (int p = 0; p < swarmIcons.Length; p++)
            {
                swarmIcons[p].Update(elapsedTime);
            }

            if (this.zombieModeState == ZombieModeState.doneWait)
            {
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, this.DONEWAITTIME));
                if (stateTransition >= 1)
                {
                    stateTransition = 0;
                    ExitZombieMode();
                }
            }
        }

        private void StartNewOutbreaks()
        {
            this.newOutbreakIndex = 0;
            GetNewOutbreak();
        }

        /// <summary>
        /// Begins outbreak newOutbreakIndex. If no territory qualifies, the mode ends at once and
        /// the remaining outbreaks are skipped.
        /// </summary>
        private void GetNewOutbreak()
        {
            zombieModeState = ZombieModeState.newOutbreaks;
            this.newOutbreakTargetTerritory = GetCandidateTerritory();
            if (newOutbreakTargetTerritory < 0)
            {
                ExitZombieMode();
                return;
            }

            // Klaxon pitch rises with each outbreak: index 0 plays at .9, index 2 at 1.0.
            float coef = .9f + newOutbreakIndex * .05f;
            Assets.screenManager.audiomanager.PlaySound("klaxonshort", coef);
        }


        /// <summary>
        /// Two-step loop per outbreak. In newOutbreaks the icon flies to its target, and on
        /// reaching 1 its level is applied directly through OnSwarmArrive. In newOutbreakSpreading
        /// it waits for every swarm that arrival set off, then moves to the next index or to the
        /// final wait.
        /// </summary>
        private void UpdateNewOutbreaks(float elapsedTime)
        {
            if (zombieModeState == ZombieModeState.newOutbreaks)
            {
                newOutbreakTransition[newOutbreakIndex] = Helpers.Clamp(newOutbreakTransition[newOutbreakIndex] + Helpers.GetDelta(elapsedTime, this.NEWOUTBREAK_ANIMTIME));
                if (newOutbreakTransition[newOutbreakIndex] >= 1f)
                {
                    int zedlevel = newOutbreakLevels[newOutbreakIndex];
                    GenericArgs ge = new GenericArgs();
                    ge.int01 = newOutbreakTargetTerritory;
                    ge.int02 = zedlevel;
                    OnSwarmArrive(this, ge);
                    zombieModeState = ZombieModeState.newOutbreakSpreading;
                }
            }
            else if (zombieModeState == ZombieModeState.newOutbreakSpreading)
            {
                if (SwarmIsActive()) return; // wait until all swarms are done
                newOutbreakIndex++;
                // After the last index the sequence ends; with 3 outbreaks, reaching index 3 leads
                // to the wait.
                if (newOutbreakIndex > newOutbreakMax - 1)
                {
                    GotoZombieWait();
                    return;
                }
                GetNewOutbreak();

            }

        }

        private bool SwarmIsActive()
        {
            for (int i = 0; i < swarmIcons.Length; i++)
            {
                if (!swarmIcons[i].isDormant) return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a zombie level to a population from CITYPOPULATIONS, clamping the level into the
        /// table. Any failure, such as an empty table whose clamp gives -1, yields 100.
        /// </summary>
        private int GetPopulation(int outbreakLevel)
        {
            try
            {
                int lev = outbreakLevel;

                if (lev < 0) lev = 0;
                if (lev > Constants.CITYPOPULATIONS.Length - 1) lev = Constants.CITYPOPULATIONS.Length - 1;
                return Constants.CITYPOPULATIONS[lev];
            }
            catch { }
            return 100;
        }

        /// <summary>
        /// Applies zedlevel to territory int01, whether it comes from an outbreak or a swarm
        /// arrival. Indexes past the end of the list and territories already at the maximum are
        /// ignored, which also stops chains from looping back.
        /// </summary>
        private void OnSwarmArrive(object sender, GenericArgs e)
        {
            if (e == null) return;
            int tindex = e.int01;
            int zedlevel = e.int02;
            if (tindex > ownerGeoscape.Territories.Length - 1) return;
            if (ownerGeoscape.Territories[tindex].ZombieLevel >= Constants.GAME_MAXZOMBIELEVEL) return;

            ownerGeoscape.Territories[tindex].IncreaseZombieLevel(zedlevel);

            int newZombieLevel = ownerGeoscape.Territories[tindex].ZombieLevel;

            // Population and scientists are reset from the new level rather than adjusted;
            // scientists stay 0 until the research milestone is reached.
            int pop = GetPopulation(ownerGeoscape.Territories[tindex].ZombieLevel);
            ownerGeoscape.Territories[tindex].SetPopulation(pop);

            //pick population level w/scientist chances
            int sci = Helpers.Clamp(newZombieLevel, 0, Constants.SCIENTISTAMOUNTS.Length - 1);
            int scientistsAdded = Constants.SCIENTISTAMOUNTS[sci];
            if(!ownerGeoscape.player1.MilestoneFlag(MilestoneTypes.VM_Research))
            {
                scientistsAdded = 0;
            }
            ownerGeoscape.Territories[tindex].SetScientists(scientistsAdded);

            //no more spreading if it's not fully zombified
            if (ownerGeoscape.Territories[tindex].ZombieLevel < Constants.GAME_MAXZOMBIELEVEL) return;
            else Assets.screenManager.audiomanager.PlaySound("zombie");


            //send out spreads to neighbors
            int[] neighbors = GetSpreadNeighbors(tindex);
            // Only a territory that has just reached the maximum sends swarms, one per eligible
            // neighbor, and each arrives back here with level 1.
            for (int j = 0; j < neighbors.Length; j++)
            {
                SendSwarm(tindex, neighbors[j]);
            }

        }

        /// <summary>
        /// Takes a dormant icon, or drops the swarm when all 16 are busy. Travel time is
        /// SWARMMOVETIME plus .2 times an offset cycling 1, 2, 0, so at defaults successive swarms
        /// take 1.5, 1.7 and 1.3.
        /// </summary>
        private void SendSwarm(int startTerritory, int endTerritory)
        {
            //create a swarm icon:
            int freeIndex = GetFreeSwarmIndex();
            if (freeIndex == -1) return;
            swarmOffset++;
            if (swarmOffset >= 3) swarmOffset = 0;
            float extend = .2f * swarmOffset;
            float atime = SWARMMOVETIME + extend;
            this.swarmIcons[freeIndex].Activate(startTerritory, endTerritory, atime, this.ownerGeoscape);


        }

        private int GetFreeSwarmIndex()
        {
            for (int i = 0; i < swarmIcons.Length; i++)
            {
                if (swarmIcons[i].isDormant) return i;
            }
            return -1;
        }

        /// <summary>
        /// Neighbors that can still be infected: below the maximum level and, unless no-quarter
        /// applies, populated and not human-owned.
        /// </summary>
        private int[] GetSpreadNeighbors(int territoryIndex)
        {
            int n = ownerGeoscape.Territories[territoryIndex].Neighbors.Length;
            List<int> neighbors = new List<int>();
            for (int i = 0; i < n; i++)
            {
                int ni = ownerGeoscape.Territories[territoryIndex].Neighbors[i];
                

                if (ownerGeoscape.Territories[ni].Population <= 0 && !IsNoQuarter()) continue;
                if (ownerGeoscape.Territories[ni].ZombieLevel >= Constants.GAME_MAXZOMBIELEVEL) continue;
                if (ownerGeoscape.Territories[ni].Owner == Faction.human && !IsNoQuarter())continue;


                neighbors.Add(ni);
            }

            return neighbors.ToArray();
        }

        private void GotoZombieWait()
        {
            this.zombieModeState = ZombieModeState.doneWait;
            stateTransition = 0f;
        }

        /// <summary>
        /// Recentres the camera on the middle of the region grid in pixels and raises the done
        /// handler. Once research is unlocked, it also sets every territory's scientists from its
        /// current level.
        /// </summary>
        private void ExitZombieMode()
        {
            int x = this.ownerGeoscape.Regions.GetLength(0) / 2 * Constants.TILESIZE;
            int y = this.ownerGeoscape.Regions.GetLength(1) / 2 * Constants.TILESIZE;
            ownerGeoscape.camera1.ChoreoMoveTo(x,y, .3f, 1f, false);
            

            this.onDone(this, new GenericArgs());
            this.zombieModeState = ZombieModeState.done;
            
            //new research triggers bonus scientists
            if (ownerGeoscape.player1.MilestoneFlag(MilestoneTypes.VM_Research))
            {
                for (int i = 0; i < ownerGeoscape.Territories.Length; i++)
                {
                    int sci = Helpers.Clamp(ownerGeoscape.Territories[i].ZombieLevel, 0, Constants.SCIENTISTAMOUNTS.Length - 1);
                    int scientistsAdded = Constants.SCIENTISTAMOUNTS[sci];
                    ownerGeoscape.Territories[i].SetScientists(scientistsAdded);
                }
            }
        }

        /// <summary>
        /// Draws the tray icons during the outbreak sequence, then every swarm, each of which skips
        /// itself when dormant.
        /// </summary>
        public override void Draw(float elapsedTime)
        {
            if (this.zombieModeState == ZombieModeState.newOutbreaks || this.zombieModeState == ZombieModeState.newOutbreakSpreading)
            {

                for (int i = 0; i < newOutbreakTrayPositions.Length; i++)
                {
                    // Finished outbreaks are hidden. Waiting ones sit at their tray slot with
                    // transition 0, so only the current icon moves toward
                    // newOutbreakTargetTerritory.
                    if (this.newOutbreakTransition[i] >= 1f) continue;
                    if (this.newOutbreakTargetTerritory < 0) continue;

					// Over the flight the label shrinks from 1.3 to .6, the icon from 1.8 to 1,
					// and the label offset moves from -6 to -3.
					float textSizeCoef = Helpers.Lerp(1.3f, .6f, this.newOutbreakTransition[i]);
					float outbreakSizeCoef = Helpers.Lerp(1.8f, 1f, this.newOutbreakTransition[i]);
					float verticalOffset = Helpers.Lerp(-6, -3, this.newOutbreakTransition[i]);

                    Vector2 p;
                    Vector2 trayPos = new Vector2(this.newOutbreakTrayPositions[i].X, this.newOutbreakTrayPositions[i].Y);
                    if (this.newOutbreakTransition[i] > 0f)
                    {
                        float smoothT = Helpers.smoothstep(this.newOutbreakTransition[i]);
                        Vector2 destination = Helpers.GetCoordsFromWorld((ownerGeoscape.Territories[this.newOutbreakTargetTerritory].CapitalPosition.X) * Constants.TILESIZE
                            , (ownerGeoscape.Territories[this.newOutbreakTargetTerritory].CapitalPosition.Y) * Constants.TILESIZE);
                        p = Helpers.Lerp(trayPos, destination, smoothT);
                        // The arc peaks at mid-flight, 32 pixels up and 96 to the right, and is
                        // zero at both ends.
                        p.Y -= 32f * (float)Math.Sin(smoothT * Math.PI);
                        p.X += 96f * (float)Math.Sin(smoothT * Math.PI);
                    }
                    else
                    {
                        p = new Vector2(trayPos.X, trayPos.Y);
                    }

                    // The glow fades from opaque white to transparent as the icon arrives.
                    Color alphaColor = Helpers.Lerp(Color.White, new Color(255, 255, 255, 0), this.newOutbreakTransition[i]);

					Assets.screenManager.drawmanager.Draw(Sprites.particles.glow16, p, alphaColor, 0f, 5f);
					
					Assets.screenManager.drawmanager.Draw(Sprites.geoscape.outbreakIcon, p, Color.White, 0f, outbreakSizeCoef);

                    string lstring = newOutbreakLevels[i].ToString();

					Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid027, lstring, p + new Vector2(0f, verticalOffset), Color.White, 0f,  TextAlign.CenterCenter, textSizeCoef);

                }
            }

            for (int i = 0; i < swarmIcons.Length; i++)
            {
                swarmIcons[i].Draw(this.ownerGeoscape);
            }
        }

    }
}
