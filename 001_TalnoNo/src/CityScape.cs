/*
 * Runs one city mission, from building the map to handing the result back to the campaign.
 * StartLevel draws everything from one Random seeded with seed, in a fixed order: streets, blocks,
 * buildings, explosive picks, then people. So changing the order or number of draws changes every
 * city for the same seed. While cityState is planning the squads are placed, and TryStartAction
 * lets StartAction begin waves and the clock only when every mode reports ready. Each frame,
 * Update advances the world with time scaled by the player's TimeScale, updates people, spawner
 * and squads, sets off queued explosions and checks the end. EndLevel runs once, and
 * ReturnToGeoscape writes the outcome into the territory and player.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;
using Tao.OpenGl;

namespace TalnoNo
{
    /// <summary>
    /// A mission on a city map: the city (World) grown from the territory's seed, its people, the
    /// planning and action phases, day and night, the control bar, the victory conditions and the
    /// way back to the campaign.
    /// Planning: the squads are placed from the bottom bar; START (or Enter) begins the action.
    /// Action: the clock runs, the Zed come in waves from the map edges (SpawnManager) or stand in
    /// the city (scorched earth), the helicopter carries civilians out. The mission ends when all
    /// Zed are gone, at nightfall, or when no civilian is left to save.
    /// </summary>
    public class CityScape : Screen
    {
        /// <summary>
        /// Phase of the mission; Update, UpdateInput and Draw branch on planning versus action.
        /// </summary>
        public enum CityScapeState
        {
            planning,
            action,
            viewingMap
        }

        /// <summary>
        /// How the mission ended. EndLevel plays victory music for allZombiesGone, vip and
        /// scorchedEarthVictory, but ReturnToGeoscape captures the territory only for
        /// allZombiesGone and scorchedEarthVictory.
        /// </summary>
        public enum VictoryState
        {
            allZombiesGone,
            insufficientRescued,
            scorchedEarthFail,
            scorchedEarthVictory,
            vip
        }

        /// <summary>
        /// City size in tiles.
        /// </summary>
        public const int CITYWIDTH = 48;
        public const int CITYHEIGHT = 32;
        /// <summary>
        /// How far Draw pulls the camera back along z before centring the city under it.
        /// </summary>
        const float CAMERAHEIGHT = 440f;
        /// <summary>
        /// After nightfall the mission waits this long at most for the helicopter to bring its
        /// last passengers out.
        /// </summary>
        const float NIGHTFALLWAIT = 4f;

        private GeoScape ownerGeoscape;
        /// <summary>
        /// Index into the geoscape's Territories; the territory property looks it up on each use.
        /// </summary>
        private int territoryIndex;
        /// <summary>
        /// Set by PopulateCity: the territory's population on evacuation maps, zero in scorched
        /// earth.
        /// </summary>
        private int maxPopulation;
        /// <summary>
        /// The first maxScientists people created are scientists; PopulateCity caps it at
        /// maxPopulation.
        /// </summary>
        private int maxScientists;
        /// <summary>
        /// Added to by OnHeliLiftoff, compared with rescueThreshold for the vip outcome, and taken
        /// off the territory's population on return.
        /// </summary>
        private int peopleRescued;
        private int scientistsRescued;
        /// <summary>
        /// Scaled game time since StartLevel, frozen once levelIsDone is set; a concede logs it as
        /// the completion time.
        /// </summary>
        private float levelTimer;
        private int seed;
        /// <summary>
        /// Rescued count needed for the vip outcome; zero is met as soon as the evacuation ends.
        /// </summary>
        private int rescueThreshold;
        private Player player;

        public World gameworld;
        public MissionType missiontype;
        public CityScapeState cityState = CityScapeState.planning;
        /// <summary>
        /// Set by EndLevel or a concede. It guards the event handlers, CheckVictory and EndLevel,
        /// so nothing is counted or ended twice.
        /// </summary>
        public bool levelIsDone;
        public GameMessageManager gamemessagemanager;
        public FilterWindow filterwindow;

        private ControlBox controlBox;
        private SpawnManager spawnManager;
        private CityTimer cityTimer;
        private BirdManager birdManager;
        private WeatherManager weatherManager;
        private CityVictoryScreen victoryScreen;
        private MenuButton startButton;
        private bool nightHasFallen;
        /// <summary>
        /// Game time since nightfall, summed in CheckVictory. Once it reaches NIGHTFALLWAIT the
        /// evacuation ends even with passengers aboard.
        /// </summary>
        private float nightfallTimer;
        private VictoryState victoryState;
        /// <summary>
        /// Set on each StartAction and never cleared in this class, so after the first action phase
        /// every restart puts the squads back where they were placed.
        /// </summary>
        private bool positionsSaved;
        /// <summary>
        /// Indices into gameworld.Buildings of destroyed explosive buildings, filled by
        /// OnBuildingDestroyed and emptied by DoBuildingExplosions.
        /// </summary>
        private List<int> explodingBuildings = new List<int>();

        /// <summary>
        /// The helicopter handlers are hooked only here. StartLevel, which a restart reruns, leaves
        /// them alone.
        /// </summary>
        public CityScape(GeoScape geoscape, int territoryIndex, MissionType missionType, int seed, int rescueThreshold)
        {
            this.ownerGeoscape = geoscape;
            this.territoryIndex = territoryIndex;
            this.missiontype = missionType;
            this.seed = seed;
            this.rescueThreshold = rescueThreshold;
            this.player = geoscape.player1;

            gamemessagemanager = new GameMessageManager();
            controlBox = new ControlBox(this);
            // The filter window gets the autosave call and the restart and concede prompts of this
            // screen.
            filterwindow = new FilterWindow(player, geoscape.AutosaveGame, OnClickRestartPrompt, OnClickConcedePrompt);
            filterwindow.SetCityscape(this);
            filterwindow.HideFilterWindow(false);
            victoryScreen = new CityVictoryScreen(player);

            startButton = new MenuButton(0, 0, 220, 44, OnClickStart);
            startButton.name = "START MISSION";
            startButton.SetTooltip("Begin the action phase.", "[Enter]");
            startButton.playClickSound = true;

            HeliMode heliMode = GetHeliMode();
            if (heliMode != null)
            {
                heliMode.SetLiftoffEvent(OnHeliLiftoff);
                heliMode.SetRescueEvent(OnScientistRescue);
            }

            StartLevel();
        }

        public GeoScape OwnerGeoscape { get { return ownerGeoscape; } }
        public int TerritoryIndex { get { return territoryIndex; } }
        public int MaxPopulation { get { return maxPopulation; } }
        public int MaxScientists { get { return maxScientists; } }
        public int PeopleRescued { get { return peopleRescued; } }
        public float LevelTimer { get { return levelTimer; } }
        public ControlBox controlbox { get { return controlBox; } }
        public SpawnManager spawnmanager { get { return spawnManager; } }
        public CityTimer citytimer { get { return cityTimer; } }
        public VictoryState victorystate { get { return victoryState; } }
        /// <summary>
        /// Looked up through the geoscape on every use rather than kept.
        /// </summary>
        Territory territory { get { return ownerGeoscape.Territories[territoryIndex]; } }

        /// <summary>
        /// Linear search of the player's control modes, run on every CheckVictory frame. It returns
        /// the first HeliMode, or null when the player has none.
        /// </summary>
        HeliMode GetHeliMode()
        {
            for (int i = 0; i < player.controlmodes.Length; i++)
            {
                if (player.controlmodes[i] is HeliMode)
                    return (HeliMode)player.controlmodes[i];
            }
            return null;
        }

        /// <summary>
        /// Builds the city and its people from the seed and puts the mission into planning. A
        /// restart runs it again, so the same city comes back.
        /// </summary>
        void StartLevel()
        {
            // One generator for the whole build, so a given seed and milestone state always give
            // the same streets, buildings and starting people.
            Random cityRandom = new Random(seed);
            levelIsDone = false;
            nightHasFallen = false;
            nightfallTimer = 0;
            levelTimer = 0;
            peopleRescued = 0;
            scientistsRescued = 0;
            cityState = CityScapeState.planning;
            explodingBuildings.Clear();
            gamemessagemanager.Clear();
            // Particles from an earlier attempt are cleared so they do not show over the rebuilt
            // city.
            Assets.screenManager.particlemanager.Reset();

            gameworld = GenerateCity(cityRandom, player.MilestoneFlag(MilestoneTypes.VM_ExplosiveBuildings));
            gameworld.SetBuildingDestroyedEvent(OnBuildingDestroyed);
            PopulateCity(cityRandom);

            // Rebuilt on every start with the territory's current Zed level, so waves follow any
            // change to that level.
            spawnManager = new SpawnManager(territory.ZombieLevel, gameworld, player);
            Card card = player.ActiveCard;
            // The active card's daytime modifier scales the clock; with no card the factor is 1.
            cityTimer = new CityTimer(OnNightfall, card != null ? card.DaytimeModifier : 1f);
            birdManager = new BirdManager(CITYWIDTH * Constants.TILESIZE / 2, CITYHEIGHT * Constants.TILESIZE / 2);
            // Rain exists only when the active card asks for it. Otherwise weatherManager stays
            // null, which Update checks before using it.
            weatherManager = card != null && card.WeatherState == Weather.rain ? new WeatherManager(CITYWIDTH * Constants.TILESIZE, CITYHEIGHT * Constants.TILESIZE) : null;

            // Each mode is reset. Once an action phase has started in this screen, it is also
            // restored to its saved placement.
            controlBox.SetModes(player.controlmodes, missiontype, ownerGeoscape);
            for (int i = 0; i < controlBox.Modes.Length; i++)
            {
                controlBox.Modes[i].Reset();
                if (positionsSaved)
                    controlBox.Modes[i].OnRestorePositions();
            }
            controlBox.DeselectAll();
            PositionMenuItems();
        }

        /// <summary>
        /// Streets cross the whole map (their ends on the edges are where the Zed come in); the
        /// blocks between them are split into buildings, with the odd empty lot.
        /// </summary>
        public static World GenerateCity(Random cityRandom, bool explosiveBuildings)
        {
            World world = new World(CITYWIDTH, CITYHEIGHT);
            world.persons = new List<Person>();
            // Street columns from left to right; the next call gives the rows. Both use the same
            // generator, so their order matters.
            List<int> streetsX = GetStreetLines(cityRandom, CITYWIDTH);
            List<int> streetsY = GetStreetLines(cityRandom, CITYHEIGHT);
            List<Point> roads = new List<Point>();
            for (int y = 0; y < CITYHEIGHT; y++)
            {
                for (int x = 0; x < CITYWIDTH; x++)
                {
                    // A tile on any street column or row is road, which makes every street run
                    // from edge to edge.
                    if (streetsX.Contains(x) || streetsY.Contains(y))
                    {
                        roads.Add(new Point(x, y));
                        world.SetTexture(x, y, Sprites.woodFloor);
                    }
                }
            }
            world.SetRoads(roads.ToArray());

            // The sentinels -1 and the size turn street lines into block edges. With streets at
            // x=3 and x=9 on width 48, the edges are -1, 3, 9, 48 and the blocks span 0..2, 4..8
            // and 10..47.
            List<int> edgesX = new List<int>(streetsX);
            edgesX.Insert(0, -1);
            edgesX.Add(CITYWIDTH);
            List<int> edgesY = new List<int>(streetsY);
            edgesY.Insert(0, -1);
            edgesY.Add(CITYHEIGHT);
            for (int by = 0; by < edgesY.Count - 1; by++)
            {
                for (int bx = 0; bx < edgesX.Count - 1; bx++)
                {
                    int left = edgesX[bx] + 1, right = edgesX[bx + 1] - 1;
                    int bottom = edgesY[by] + 1, top = edgesY[by + 1] - 1;
                    // Skips an empty span between two neighbouring edges.
                    if (right < left || top < bottom)
                        continue;
                    // A park now and then.
                    if (cityRandom.Next(8) == 0)
                        continue;
                    // The block is cut into strips along x, each as tall as the block and usually
                    // 2 to 4 tiles wide. Next(2, 5) yields 2..4, clipped to what is left.
                    int x0 = left;
                    while (x0 <= right)
                    {
                        int w = Math.Min(right - x0 + 1, cityRandom.Next(2, 5));
                        // A one-tile remainder is folded into the current strip. On a block of 7
                        // (0..6), widths 3 then 3 would leave one column, so the second strip
                        // grows to 4 and covers 3..6.
                        if (right - (x0 + w) + 1 == 1) w++;
                        AddBuilding(world, cityRandom, x0, x0 + w - 1, bottom, top);
                        x0 += w;
                    }
                }
            }
            // Run after all buildings are added, so the tile data covers every footprint.
            world.GenerateBuildingTilesData();
            // The three picks can land on the same building, so one to three buildings become
            // explosive.
            if (explosiveBuildings && world.Buildings.Count > 0)
            {
                for (int i = 0; i < 3; i++)
                    world.Buildings[cityRandom.Next(world.Buildings.Count)].isExplosive = true;
            }
            return world;
        }

        /// <summary>
        /// The first line falls at 2..4, each next one 5 to 7 further on, while it stays below
        /// size-2. The last block is therefore at least two tiles wide. For example, on 32 rows
        /// with steps of 6 the lines are 3, 9, 15, 21 and 27.
        /// </summary>
        static List<int> GetStreetLines(Random cityRandom, int size)
        {
            List<int> lines = new List<int>();
            int position = cityRandom.Next(2, 5);
            while (position < size - 2)
            {
                lines.Add(position);
                position += cityRandom.Next(5, 8);
            }
            return lines;
        }

        static void AddBuilding(World world, Random cityRandom, int minX, int maxX, int minY, int maxY)
        {
            // Empty lots are left between some buildings.
            if (cityRandom.Next(10) == 0)
                return;
            List<Point> points = new List<Point>();
            for (int y = minY; y <= maxY; y++)
            {
                for (int x = minX; x <= maxX; x++)
                {
                    points.Add(new Point(x, y));
                    world.MarkPosition(x, y, true);
                }
            }
            world.AddBuilding(points.ToArray());
            // Takes the building just added as the last entry of Buildings.
            Building building = world.Buildings[world.Buildings.Count - 1];
            building.Height = cityRandom.Next(16, 64);
            // A shade of 140..229 keeps every subtraction of up to 40 above zero, so the byte
            // casts do not wrap. Shade 140 gives wall (140,130,110) and roof (100,100,110).
            byte shade = (byte)cityRandom.Next(140, 230);
            building.wallColor = new Color(shade, (byte)(shade - 10), (byte)(shade - 30));
            building.roofColor = new Color((byte)(shade - 40), (byte)(shade - 40), (byte)(shade - 30));
            building.rooftexture = Sprites.woodFloor;
            building.WallTexture = Sprites.woodFloorHalf;
            // 1 << Next(4) picks one single Cardinal bit: 1, 2, 4 or 8.
            building.RoofDirection = (Cardinal)(1 << cityRandom.Next(4));
        }

        /// <summary>
        /// Civilians (some of them scientists) stand on free tiles; in scorched earth the Zed hold
        /// the city already.
        /// </summary>
        void PopulateCity(Random cityRandom)
        {
            // The outer ring of tiles is left out. Tiles are drawn with replacement, so several
            // people can start on one tile, and at least one free tile must exist.
            List<Point> free = new List<Point>();
            for (int y = 1; y < CITYHEIGHT - 1; y++)
                for (int x = 1; x < CITYWIDTH - 1; x++)
                    if (gameworld.PositionIsFree(x, y))
                        free.Add(new Point(x, y));

            if (missiontype == MissionType.scorchedEarth)
            {
                maxPopulation = 0;
                maxScientists = 0;
                // Zombie level 0 or below counts as 1. At level 2 this is ZED_SPAWNAMOUNT * 2 * 3
                // standing Zed.
                int zombies = Constants.ZED_SPAWNAMOUNT * Math.Max(1, territory.ZombieLevel) * 3;
                for (int i = 0; i < zombies; i++)
                {
                    Point p = free[cityRandom.Next(free.Count)];
                    Person person = new Person(p.X, p.Y);
                    person.SetRandomOffset();
                    person.MakeZombie(gameworld);
                    gameworld.persons.Add(person);
                }
                return;
            }

            maxPopulation = territory.Population;
            maxScientists = 0;
            if (player.MilestoneFlag(MilestoneTypes.VM_Research))
            {
                // A territory's own scientist count wins. Otherwise the table is read at the Zed
                // level clamped into its bounds.
                maxScientists = territory.ScientistCount > 0 ? territory.ScientistCount : Constants.SCIENTISTAMOUNTS[Helpers.Clamp(territory.ZombieLevel, 0, Constants.SCIENTISTAMOUNTS.Length - 1)];
                maxScientists = Math.Min(maxScientists, maxPopulation);
            }
            for (int i = 0; i < maxPopulation; i++)
            {
                Point p = free[cityRandom.Next(free.Count)];
                Person person = new Person(p.X, p.Y);
                person.SetRandomOffset();
                if (i < maxScientists)
                    person.SetScientist(true);
                gameworld.persons.Add(person);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            // Level music starts when the screen is initialized, not on restart.
            ScreenManager.audiomanager.PlayLevelMusic();
        }

        public override void PositionMenuItems()
        {
            // Repositioned from the current video width, so a resolution change only needs this
            // call.
            startButton.SetPosition(Constants.optionsData.VideoWidth - 140, Constants.SUPPLYBAR_HEIGHT + 40);
            controlBox.PositionMenuItems();
            filterwindow.PositionMenuItems();
        }

        #region Phases
        void OnClickStart(object sender, EventArgs e)
        {
            TryStartAction();
        }

        /// <summary>
        /// The action starts once every squad that has to be placed is; otherwise a popup names
        /// the ones still waiting. True when it started.
        /// </summary>
        public bool TryStartAction()
        {
            // Only during planning of an unfinished mission; otherwise nothing starts and the
            // result is false.
            if (cityState != CityScapeState.planning || levelIsDone)
                return false;
            List<string> waiting = new List<string>();
            for (int i = 0; i < controlBox.Modes.Length; i++)
            {
                // A ready mode returns null, and any other value is the name shown in the popup.
                string missing = controlBox.Modes[i].ReadyForAction();
                if (missing != null)
                    waiting.Add(missing);
            }
            if (waiting.Count > 0)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup("SQUADS NOT READY", "Place these squads first: " + string.Join(", ", waiting.ToArray()) + "."));
                return false;
            }
            StartAction();
            return true;
        }

        /// <summary>
        /// Called directly it skips the readiness check. Placements are saved before the phase
        /// changes, so a restart can return to them.
        /// </summary>
        public void StartAction()
        {
            controlBox.DeselectAll();
            for (int i = 0; i < controlBox.Modes.Length; i++)
                controlBox.Modes[i].OnSavePositions();
            positionsSaved = true;
            cityState = CityScapeState.action;
            cityTimer.Activate();
            spawnManager.StartWaves(gameworld);
            Assets.screenManager.audiomanager.PlaySound("klaxonshort");
        }

        /// <summary>
        /// Clock callback. It marks nightfall, restarts the wait that CheckVictory counts, forces
        /// the helicopter up and shows a message at the map's middle; the end itself is decided in
        /// CheckVictory.
        /// </summary>
        void OnNightfall(object sender, EventArgs e)
        {
            if (levelIsDone)
                return;
            nightHasFallen = true;
            nightfallTimer = 0;
            HeliMode heli = GetHeliMode();
            if (heli != null)
                heli.ForceTakeoff();
            gamemessagemanager.AddMessage(new string[] { "NIGHTFALL" }, CITYWIDTH / 2, CITYHEIGHT / 2, Color.White);
        }

        /// <summary>
        /// int01 carries the number of people aboard the departing helicopter.
        /// </summary>
        void OnHeliLiftoff(object sender, GenericArgs e)
        {
            if (levelIsDone)
                return;
            peopleRescued += e.int01;
            Assets.screenManager.audiomanager.PlaySound("cheering");
        }

        void OnScientistRescue(object sender, GenericArgs e)
        {
            if (levelIsDone)
                return;
            scientistsRescued += e.int01;
            filterwindow.DoScientistGlow();
        }

        /// <summary>
        /// int01 is the building's index. Every mode is told first; explosive ones are queued for
        /// DoBuildingExplosions.
        /// </summary>
        void OnBuildingDestroyed(object sender, GenericArgs e)
        {
            for (int i = 0; i < controlBox.Modes.Length; i++)
                controlBox.Modes[i].BuildingDestroyed(e.int01);
            if (gameworld.Buildings[e.int01].isExplosive)
                explodingBuildings.Add(e.int01);
        }

        /// <summary>
        /// An explosive building blows up the tiles around it, one frame after it falls.
        /// </summary>
        void DoBuildingExplosions()
        {
            if (explodingBuildings.Count <= 0)
                return;
            // The queue is copied and cleared before detonating. Buildings brought down by these
            // blasts are queued again for a later call, not added to the list being read.
            int[] list = explodingBuildings.ToArray();
            explodingBuildings.Clear();
            for (int i = 0; i < list.Length; i++)
            {
                Building b = gameworld.Buildings[list[i]];
                // The centre point is in pixels; dividing by TILESIZE gives the tile the blast and
                // crater are placed on.
                int cx = b.CenterPoint.X / Constants.TILESIZE, cy = b.CenterPoint.Y / Constants.TILESIZE;
                Assets.screenManager.particlemanager.DoBombExplosion(b.CenterPoint.X, b.CenterPoint.Y, 10);
                gameworld.Detonate(cx, cy, Helpers.Get5x5Circle, 50);
                gameworld.decalmanager.AddCrater(cx, cy);
            }
        }

        /// <summary>
        /// The mission's end conditions, checked each action frame.
        /// </summary>
        public void CheckVictory(float gameTime)
        {
            if (levelIsDone || cityState != CityScapeState.action)
                return;
            int zombies = 0, civilians = 0;
            for (int i = 0; i < gameworld.persons.Count; i++)
            {
                if (gameworld.persons[i].IsZombie) zombies++;
                else if (gameworld.persons[i].persontype == Person.PersonType.civilian) civilians++;
            }
            HeliMode heli = GetHeliMode();
            // Passengers count only when the helicopter is among the modes the control box holds
            // for this mission.
            int passengers = heli != null && Array.IndexOf(controlBox.Modes, heli) >= 0 ? heli.GetPassengersCount() : 0;

            // No Zed left wins only once the spawner has finished, so a pause between waves is not
            // a victory.
            if (zombies == 0 && spawnManager.IsDoneSpawning)
            {
                EndLevel(missiontype == MissionType.scorchedEarth ? VictoryState.scorchedEarthVictory : VictoryState.allZombiesGone);
                return;
            }
            // Scorched earth has no one to evacuate: nightfall with Zed still standing is defeat.
            if (missiontype == MissionType.scorchedEarth)
            {
                if (nightHasFallen)
                    EndLevel(VictoryState.scorchedEarthFail);
                return;
            }
            if (nightHasFallen)
                nightfallTimer += gameTime;
            // The evacuation ends after nightfall once the helicopter is empty or has waited
            // NIGHTFALLWAIT seconds. It also ends when no civilian is counted on the map and none
            // is aboard. With 3 passengers at nightfall, the end waits until the count reaches
            // zero or 4 seconds of game time pass.
            bool evacuationOver = (nightHasFallen && (passengers <= 0 || nightfallTimer >= NIGHTFALLWAIT)) || (civilians == 0 && passengers <= 0);
            if (evacuationOver)
                EndLevel(peopleRescued >= rescueThreshold ? VictoryState.vip : VictoryState.insufficientRescued);
        }

        /// <summary>
        /// Runs once. It stops the spawner, clock and birds, lets the modes clean up, plays victory
        /// music only on success and opens the results screen with the counts.
        /// </summary>
        public void EndLevel(VictoryState state)
        {
            if (levelIsDone)
                return;
            levelIsDone = true;
            victoryState = state;
            spawnManager.Kill();
            cityTimer.Deactivate();
            cityTimer.DoVictoryCleanup();
            birdManager.Kill();
            controlBox.VictoryCleanup();
            bool success = state == VictoryState.allZombiesGone || state == VictoryState.vip || state == VictoryState.scorchedEarthVictory;
            if (success)
                Assets.screenManager.audiomanager.PlayMusic(MusicTypes.victory);
            victoryScreen.Activate(peopleRescued, scientistsRescued, state, rescueThreshold, this);
        }
        #endregion

        #region Results
        /// <summary>
        /// Writes the mission into the campaign log.
        /// </summary>
        public void DoLog(bool victory, float completionTime, Medal medal)
        {
            // Negative times count as zero. The time prints as minutes and two-digit seconds, so
            // 125.4 seconds gives 2:05.
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, completionTime));
            string text = string.Format("{0} {1}: {2} ({3}). {4}. Rescued {5} of {6} civilians, {7} scientists. Time {8}:{9:00}.",
                Helpers.GetMonthName(ownerGeoscape.DateMonth), ownerGeoscape.DateYear + Constants.START_YEAR, territory.Name,
                missiontype == MissionType.scorchedEarth ? "assault" : "evacuation",
                victory ? "Success, " + medal + " medal" : "Failure",
                peopleRescued, maxPopulation, scientistsRescued, (int)time.TotalMinutes, time.Seconds);
            player.AddLog(text + "\n");
        }

        public void DeselectAllUnits()
        {
            controlBox.DeselectAll();
        }

        public void OnClickAfteractionReport()
        {
            Assets.screenManager.AddScreen(new AfteractionReport(OnAfteractionReportDone, peopleRescued));
        }

        void OnAfteractionReportDone(object sender, GenericArgs e)
        {
            ReturnToGeoscape();
        }

        /// <summary>
        /// Hands the result to the campaign and closes the city: a city cleared of Zed is
        /// captured (human, no Zed level left), the scientists rescued join the player, the mission counts.
        /// </summary>
        public void ReturnToGeoscape()
        {
            // The outcome is applied only when levelIsDone is set; the mission count and the
            // clean-up below always run.
            if (levelIsDone)
            {
                if (victoryState == VictoryState.allZombiesGone || victoryState == VictoryState.scorchedEarthVictory)
                {
                    territory.SetZombieLevel(0);
                    territory.HumanCapture();
                }
                if (victoryState == VictoryState.scorchedEarthVictory)
                    player.AddScientists(Constants.GAME_ASSAULTSCIENTISTREWARD);
                player.AddScientists(scientistsRescued);
                // Rescued people leave the territory, floored at zero: 120 people with 130 rescued
                // leaves 0.
                territory.SetPopulation(Math.Max(0, territory.Population - peopleRescued));
            }
            player.IncreaseMissionCount();
            // Saved placements are dropped, so the next city starts without them.
            for (int i = 0; i < controlBox.Modes.Length; i++)
                controlBox.Modes[i].OnClearSavePositions();
            victoryScreen.Hide();
            cityTimer.DoVictoryCleanup();
            ExitScreen();
            // A city opened straight from the debug menu has its map off the stack: it goes there.
            if (!ScreenManager.IsScreenInStack("GeoScape"))
                ScreenManager.AddScreen(ownerGeoscape);
        }

        /// <summary>
        /// A new results screen replaces the old one, then StartLevel rebuilds the same city;
        /// positionsSaved carries the squad placements over.
        /// </summary>
        public void RestartMap()
        {
            victoryScreen = new CityVictoryScreen(player);
            StartLevel();
        }

        void OnClickRestartPrompt(object sender, EventArgs e)
        {
            // Permadeath campaigns refuse a restart and show a popup instead.
            if (Helpers.GameFlag(CampaignModifier.permadeath, player.GameModifiers))
            {
                Assets.screenManager.audiomanager.PlaySound("chime");
                Assets.screenManager.AddScreen(new Popup(Resources.permatitle, Resources.permatext));
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("klaxonshort");
            Assets.screenManager.AddScreen(new YesNoPopup("RESTART MISSION", "Warning! This will restart the current mission. Are you sure you want to do this?", null, OnRestartConfirmed));
        }

        void OnRestartConfirmed(object sender, EventArgs e)
        {
            RestartMap();
        }

        void OnClickConcedePrompt(object sender, EventArgs e)
        {
            Assets.screenManager.AddScreen(new YesNoPopup("CONCEDE", "Abandon this city to the Zed?", null, OnConcedeConfirmed));
        }

        void OnConcedeConfirmed(object sender, EventArgs e)
        {
            // A concede after the end keeps the real outcome; before it, the mission counts as
            // failed for its type. It goes straight back without EndLevel or the results screen,
            // and the log always records a failure.
            if (!levelIsDone)
            {
                levelIsDone = true;
                victoryState = missiontype == MissionType.scorchedEarth ? VictoryState.scorchedEarthFail : VictoryState.insufficientRescued;
            }
            DoLog(false, levelTimer, Medal.Bronze);
            ReturnToGeoscape();
        }
        #endregion

        #region Update
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
            // The simulation uses game time scaled by the player's TimeScale, while the results
            // screen, birds, weather and messages use real elapsed time.
            float gameTime = elapsedTime * player.TimeScale;

            victoryScreen.Update(elapsedTime);
            cityTimer.Update(gameTime);
            birdManager.Update(elapsedTime);
            if (weatherManager != null) weatherManager.Update(elapsedTime);
            gamemessagemanager.Update(elapsedTime);
            Assets.screenManager.particlemanager.Update(gameTime);
            gameworld.Update(gameTime);

            if (!levelIsDone)
                levelTimer += gameTime;

            // People move first, then the spawner and squads act. Explosions and the end check
            // come last, so they see this frame's changes.
            UpdatePeople(gameTime);
            if (cityState == CityScapeState.action)
                spawnManager.Update(elapsedTime, gameTime, gameworld);
            controlBox.Update(elapsedTime, gameTime, gameworld);
            DoBuildingExplosions();
            CheckVictory(gameTime);
        }


        /// <summary>
        /// The tile lists are rebuilt first, so bites, shots and blasts this frame see where
        /// everyone stands.
        /// </summary>
        public void UpdatePeople(float gameTime)
        {
            gameworld.ClearPersonTile();
            gameworld.ClearZombieTile();
            for (int i = 0; i < gameworld.persons.Count; i++)
            {
                Person p = gameworld.persons[i];
                if (p.IsDead || p.IsRescued)
                    continue;
                Point tile = p.TilePosition;
                // People off the grid are left out of the tile lists but still updated below.
                if (tile.X < 0 || tile.Y < 0 || tile.X >= gameworld.Width || tile.Y >= gameworld.Height)
                    continue;
                // Stores the index into persons, so the lists only hold while persons keeps its
                // order during the frame.
                gameworld.SetPersonTile(tile.X, tile.Y, i);
                if (p.IsZombie)
                    gameworld.SetZombieTile(tile.X, tile.Y, p.Position, i);
            }
            // In planning the civilians stroll and the Zed wait at the edge.
            for (int i = 0; i < gameworld.persons.Count; i++)
            {
                Person p = gameworld.persons[i];
                if (p.IsDead || p.IsRescued)
                    continue;
                // Zed stay still until the action phase.
                if (p.IsZombie && cityState != CityScapeState.action)
                    continue;
                p.Update(gameTime, gameworld);
                if (!p.IsZombie)
                    p.UpdateHuman(gameTime, gameworld, player.GameModifiers);
            }
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // After the end only the results screen takes input. The filter window, while open or
            // hovered, keeps input from the map.
            if (!levelIsDone)
                filterwindow.UpdateInput(elapsedTime, inputManager);
            if (levelIsDone)
            {
                victoryScreen.UpdateInput(elapsedTime, inputManager);
                return;
            }
            if (filterwindow.isActive || filterwindow.isCurrentlyHovering())
                return;
            if (cityState == CityScapeState.planning)
            {
                startButton.UpdateInput(elapsedTime, inputManager);
                // Enter starts the action only without Alt held.
                if (inputManager.PressEnter && !inputManager.HoldAlt)
                    TryStartAction();
                // A hover over the start button keeps its click from also reaching the map.
                if (startButton.IsHovering)
                    return;
            }
            controlBox.UpdateInput(elapsedTime, inputManager, gameworld);
        }

        public override void LostFocus()
        {
            // Each mode is told the window lost focus.
            for (int i = 0; i < controlBox.Modes.Length; i++)
                controlBox.Modes[i].OnLostFocus();
        }
        #endregion

        #region Draw
        /// <summary>
        /// The city in 3D under a camera looking down on its middle, then the 2D layers: spawn
        /// arrows, messages, clock, top bar, control bar and the results.
        /// </summary>
        public override void Draw(float elapsedTime)
        {
            // The camera pulls back by CAMERAHEIGHT, then shifts by half the city's pixel size, so
            // the city's middle sits 40 units off the view's centre in y.
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            ScreenManager.drawmanager.Start3D();
            Gl.glTranslatef(0, 0, -CAMERAHEIGHT);
            Gl.glTranslatef(-CITYWIDTH * Constants.TILESIZE / 2f, -(CITYHEIGHT * Constants.TILESIZE / 2f) + 40f, 0);
            // The clock supplies the sky colour, so the light follows the time of day.
            Color sky = cityTimer.GetSkyColor();
            gameworld.Draw(elapsedTime, controlBox, cityState, sky, 1f, birdManager, weatherManager, this);

            ScreenManager.drawmanager.Start2D();
            spawnManager.Draw(gameworld);
            gamemessagemanager.Draw();
            // The clock is shown only in the action phase.
            if (cityState == CityScapeState.action)
                cityTimer.Draw();
            if (!levelIsDone)
            {
                for (int i = 0; i < controlBox.Modes.Length; i++)
                    controlBox.Modes[i].DrawHoverCircle();
            }
            controlBox.Draw(elapsedTime);
            filterwindow.Draw(cityState);
            // During planning the rescue goal is shown. During action on rescue missions the
            // running count is shown instead.
            if (cityState == CityScapeState.planning && !levelIsDone)
            {
                startButton.Draw();
                ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, string.Format("Rescue goal: {0} of {1}", rescueThreshold, maxPopulation), new Vector2(Constants.optionsData.VideoWidth / 2, Constants.SUPPLYBAR_HEIGHT + 12), Color.White, 0, TextAlign.CenterCenter, 0.6f);
            }
            else if (!levelIsDone && missiontype == MissionType.rescue)
            {
                ScreenManager.drawmanager.DrawCivilianRescueBox(new Vector2(Constants.optionsData.VideoWidth - 120, Constants.SUPPLYBAR_HEIGHT + 30), peopleRescued);
            }
            victoryScreen.Draw();
        }

        /// <summary>
        /// The cursor is left to the control box, which knows the selected mode.
        /// </summary>
        public override void DrawMouseCursor(float elapsedTime)
        {
            controlBox.DrawMouseCursor(elapsedTime);
        }

        /// <summary>
        /// Lines in the city's line pass: each zombie's way to its bait or target is not shown;
        /// only the squads draw theirs (ControlBox.DrawLines).
        /// </summary>
        public void DrawLines(float elapsedTime)
        {
        }

        /// <summary>
        /// The city's last translucent pass. The city itself adds nothing to it: the squads'
        /// hover circles are screen sprites and are drawn in the 2D pass (they project through
        /// the GL matrices, which cannot be read inside a batch).
        /// </summary>
        public void Draw3D(float elapsedTime)
        {
        }
        #endregion
    }
}
