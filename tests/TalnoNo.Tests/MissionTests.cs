/*
 * Plays missions through the real game. A ScreenManager is kept in a static field and fed
 * synthetic window events (Raise, Keys and Call come from the static import of TitleJobsTests). It
 * is stepped in fixed 1/60 s frames, so game time depends on frame counts, not on the clock. Some
 * tests build GeoScape and CityScape objects directly and call UpdatePeople, squad Update or
 * CheckVictory themselves. Reflection helpers read and set private fields to place squads or hold
 * timers without going through the UI. Each test reseeds Helpers.random, so city layouts and
 * random choices repeat from run to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SFML.Graphics;
using SFML.Window;
using Xunit;
using static TalnoNo.Tests.TitleJobsTests;

namespace TalnoNo.Tests
{
    /// <summary>
    /// Missions (the city map) through the game's own screens and classes, with input fed to the
    /// InputManager as the window's events would feed it.
    /// </summary>
    public class MissionTests : Settings
    {
        /// <summary>
        /// Flag/value pairs handed to the game at start: a 1280x800 window, which the click offsets
        /// below are worked out against.
        /// </summary>
        static readonly string[] args = { "-width", "1280", "-height", "800", "-fullscreen", "0", "-telemetry", "0", "-social", "0", "-framerate", "1000" };
        /// <summary>
        /// Non-public instance fields only: static private fields are not seen by Field and
        /// SetField.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// One tick of 1/60 s, about 0.0167. It is used as the update step, so 60 frames make one
        /// second of game time.
        /// </summary>
        const float Frame = 1 / 60f;

        /// <summary>
        /// Static, so the started game outlives the new MissionTests instance that xUnit creates
        /// for every test; StartOnce gets it by ref.
        /// </summary>
        static ScreenManager shared;
        readonly ScreenManager game;

        public MissionTests()
        {
            game = StartOnce(ref shared, args, Frame);
            // The constructor runs before each test, so every test draws the same random sequence
            // from seed 7.
            Helpers.random = new Random(7);
        }

        void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                game.Update(Frame);
        }

        /// <summary>
        /// Stops early once the condition holds, then asserts it. On failure the message names the
        /// top screen, which shows where the game got stuck. For example, 60 * 60 allows 3600
        /// frames, one minute of game time.
        /// </summary>
        void RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
                game.Update(Frame);
            Assert.True(condition(), "top screen: " + game.GetTopscreenName());
        }

        /// <summary>
        /// A move, two frames, press, one frame, release, two frames. Each event then gets its own
        /// update, and the hover position is current before the press is seen.
        /// </summary>
        void Click(int x, int y, MouseButton button = MouseButton.Left)
        {
            Raise(game, "OnMouseMoved", new MouseMoveEventArgs(x, y));
            Frames(2);
            Raise(game, "OnMouseButtonPressed", new MouseButtonEventArgs(button, x, y));
            Frames(1);
            Raise(game, "OnMouseButtonReleased", new MouseButtonEventArgs(button, x, y));
            Frames(2);
        }

        /// <summary>
        /// Clicks the city tile where the last frame's camera shows it.
        /// </summary>
        void ClickTile(Point tile)
        {
            // Tile to world pixels, then through the camera to screen pixels. With a TILESIZE of
            // 20, tile (10, 9) is world (200, 180) before the camera is applied. Rounding picks
            // the nearest pixel rather than truncating.
            Vector2 screen = Helpers.GetCoordsFromWorld(tile.X * Constants.TILESIZE, tile.Y * Constants.TILESIZE);
            Click((int)Math.Round(screen.X), (int)Math.Round(screen.Y));
        }

        /// <summary>
        /// Reflection on a derived type does not return private fields declared in its base
        /// classes. The loop therefore walks up BaseType until a class declares the name. A name no
        /// class declares runs past object, and GetField on the null type then throws
        /// NullReferenceException.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, Private) == null)
                type = type.BaseType;
            return (T)type.GetField(name, Private).GetValue(owner);
        }

        /// <summary>
        /// Same base-type walk as Field; SetValue throws ArgumentException if value cannot be
        /// assigned to the field's type.
        /// </summary>
        static void SetField(object owner, string name, object value)
        {
            Type type = owner.GetType();
            while (type.GetField(name, Private) == null)
                type = type.BaseType;
            type.GetField(name, Private).SetValue(owner, value);
        }

        GeoScape NewCampaign(params ControlMode[] squads)
        {
            // All modifiers off (a fresh bool array is all false) and the default victory points;
            // the given squads are added to player1.
            GeoScape geo = new GeoScape(null, Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS]);
            foreach (ControlMode squad in squads)
                geo.player1.AddMode(squad);
            return geo;
        }

        /// <summary>
        /// A city of a new campaign with no one in it yet.
        /// </summary>
        CityScape EmptyCity(MissionType type, params ControlMode[] squads)
        {
            GeoScape geo = NewCampaign(squads);
            // The first territory that is not a human base becomes the mission's target.
            int target = Array.FindIndex(geo.Territories, t => !t.IsHumanBase);
            CityScape city = new CityScape(geo, target, type, 99, 1);
            // The generated inhabitants are removed, so each test adds only the people it needs.
            city.gameworld.persons.Clear();
            return city;
        }

        /// <summary>
        /// A free tile of the city at least margin tiles from the edges and with free tiles on its
        /// row for length tiles to the right.
        /// </summary>
        static Point StreetTile(World world, int length)
        {
            // Scans row by row with a 4-tile border and returns the first fit. The check covers
            // length + 1 tiles (i runs 0..length inclusive), so StreetTile(world, 6) needs x..x+6
            // free, seven tiles, and StreetTile(world, 0) just one free tile.
            for (int y = 4; y < world.Height - 4; y++)
                for (int x = 4; x < world.Width - 4 - length; x++)
                {
                    bool free = true;
                    for (int i = 0; i <= length; i++)
                        free &= world.PositionIsFree(x + i, y);
                    if (free) return new Point(x, y);
                }
            // Thrown when no run of that many free tiles fits inside the border.
            throw new InvalidOperationException("no street");
        }

        static Person Zombie(World world, int x, int y)
        {
            // A Person turned by MakeZombie and added to the world, so updates and searches see
            // it.
            Person zed = new Person(x, y);
            zed.MakeZombie(world);
            world.persons.Add(zed);
            return zed;
        }

        [Fact]
        public void MissionFromTheCampaign_PlacedByMouse_PlayedToItsEnd_ResultGoesBack()
        {
            GeoScape geo = NewCampaign();
            game.AddScreen(geo);
            Frames(30);
            int target = Array.FindIndex(geo.Territories, t => !t.IsHumanBase);
            // The assault territory and a population of 150 are set before the mission, so its
            // result can be checked against them.
            geo.currentAssaultTerritory = target;
            geo.Territories[target].SetPopulation(150);
            int missionsBefore = geo.player1.MissionCount;
            geo.SetDormant(true);
            // Seed 4242 fixes the city layout.
            CityScape city = new CityScape(geo, target, MissionType.rescue, 4242, 1);
            game.AddScreen(city);
            Frames(30);

            // Planning: the helicopter's button, then its landing zone on a street.
            ControlMode heli = city.controlbox.Modes.Single(m => m is HeliMode);
            // A click on the helicopter's button arms its placement; the following tile click sets
            // the landing zone and disarms it.
            Click(heli.PositionX, heli.PositionY);
            Assert.True(heli.IsActive);
            Frames(20);
            Point lz = StreetTile(city.gameworld, 0);
            ClickTile(lz);
            Assert.False(heli.IsActive);
            // A placed helicopter reports null from ReadyForAction.
            Assert.Null(heli.ReadyForAction());
            Assert.Equal(lz.X, heli.GetOccupiedTiles()[0].X);

            // Return ends planning; the state assert shows the key went to the city screen.
            Keys(game, KeyCode.Return);
            Assert.Equal(CityScape.CityScapeState.action, city.cityState);
            geo.player1.SetTimescale(Constants.TIMESCALE_MAX);
            city.citytimer.SetTime(12);
            // Up to one minute of game time at maximum timescale for the mission to end.
            RunUntil(() => city.levelIsDone, 60 * 60);
            Assert.True(city.PeopleRescued >= 1);
            // The rescue goal was reached by nightfall.
            Assert.Equal(CityScape.VictoryState.vip, city.victorystate);

            // The results: CONTINUE, the score track and popups, the report and its signature.
            Frames(135);
            // CONTINUE on the victory screen. At 1280x800 x is 640 + 225 = 865, and y is min(800 -
            // 25, 400 + 325) = 725. The Min keeps the click on screen at small heights.
            Click(Constants.optionsData.VideoWidth / 2 + 225, Math.Min(Constants.optionsData.VideoHeight - 25, Constants.optionsData.VideoHeight / 2 + 325));
            // Up to 80 rounds of 12 frames. Return is pressed to step past each score screen or
            // popup until the after-action report is on top.
            for (int i = 0; i < 80 && game.GetTopscreenName() != "AfteractionReport"; i++)
            {
                Frames(12);
                if (game.GetTopscreenName() != "AfteractionReport")
                    Keys(game, KeyCode.Return);
            }
            Assert.Equal("AfteractionReport", game.GetTopscreenName());
            Frames(20);
            // The signature spot: at 1280x800 it is (840, 580).
            Vector2 signature = Helpers.GetScreenCenter() + new Vector2(200, 180);
            Click((int)signature.X, (int)signature.Y);
            // Signing closes the mission; up to 120 frames for CityScape to leave the stack.
            RunUntil(() => !game.IsScreenInStack("CityScape"), 120);

            Assert.Equal(missionsBefore + 1, geo.player1.MissionCount);
            Assert.Contains(geo.Territories[target].Name, geo.player1.CampaignLog);
            Assert.Contains("Success", geo.player1.CampaignLog);
            // The people rescued are taken off the territory's population: 150 - PeopleRescued.
            Assert.Equal(150 - city.PeopleRescued, geo.Territories[target].Population);
        }

        /// <summary>
        /// A level-1 city: snipers on the roof farthest from the Zed's gate leave Zed at
        /// nightfall; restarted with the snipers on the roof by the gate, the city is cleared and
        /// captured, and then counts for supplies and the month's score.
        /// </summary>
        [Fact]
        public void ALevelOneCityIsCapturedBySnipersByTheGate_NotFromAFarRoof_AndThenCounts()
        {
            SniperMode snipers = new SniperMode();
            GeoScape geo = NewCampaign(snipers);
            game.AddScreen(geo);
            int target = Array.FindIndex(geo.Territories, t => !t.IsHumanBase);
            geo.Territories[target].SetZombieLevel(1);
            // Level 1 with the population listed for level 1, so the city is what the campaign
            // would build at that level.
            geo.Territories[target].SetPopulation(Constants.CITYPOPULATIONS[1]);
            CityScape city = new CityScape(geo, target, MissionType.rescue, 4242, 10);
            game.AddScreen(city);
            geo.player1.SetTimescale(Constants.TIMESCALE_MAX);
            // Plays one attempt. Snipers go on the roof nearest to the first spawn point (nearGate
            // true) or farthest from it. The helicopter is put on the opposite side, so it is
            // placed without a click. Then the mission runs to its end and its victory state is
            // returned.
            Func<bool, CityScape.VictoryState> play = nearGate =>
            {
                World world = city.gameworld;
                Point gate = Field<Point[]>(city.spawnmanager, "spawnPositions")[0];
                // Squared tile distance from a building's centre (pixels / TILESIZE) to the gate.
                // Squaring keeps the order of roofs without a square root.
                Func<int, int> distance = b => Helpers.GetDistanceSquared(world.Buildings[b].CenterPoint.X / Constants.TILESIZE, world.Buildings[b].CenterPoint.Y / Constants.TILESIZE, gate.X, gate.Y);
                IEnumerable<int> roofs = Enumerable.Range(0, world.Buildings.Count);
                snipers.PlaceOn(world, nearGate ? roofs.OrderBy(distance).First() : roofs.OrderBy(distance).Last());
                ControlMode heli = city.controlbox.Modes.Single(m => m is HeliMode);
                // Gate in the left half puts the helicopter near the right edge (Width - 3),
                // otherwise at x = 2, always mid-height. With Width 40 and the gate at x 0 it
                // lands at x 37.
                SetField(heli, "destinationX", gate.X < world.Width / 2 ? world.Width - 3 : 2);
                SetField(heli, "destinationY", world.Height / 2);
                Assert.True(city.TryStartAction());
                RunUntil(() => city.levelIsDone, 60 * 60);
                return city.victorystate;
            };
            Assert.NotEqual(CityScape.VictoryState.allZombiesGone, play(false));
            // From the far roof, Zed are still in the city when the mission ends.
            Assert.Contains(city.gameworld.persons, p => p.IsZombie);

            // The same city is rebuilt, and play places the snipers again, this time by the gate.
            city.RestartMap();
            Assert.Equal(CityScape.VictoryState.allZombiesGone, play(true));
            // Handing the result back turns the territory human and clears its Zed level. The
            // private tallies called next must then include it.
            city.ReturnToGeoscape();
            Assert.Equal(Faction.human, geo.Territories[target].Owner);
            Assert.Equal(0, geo.Territories[target].ZombieLevel);
            Assert.Contains(target, (int[])Call(new SupplyMode(geo, null), "GetFriendlyTerritories"));
            Assert.Contains(target, (int[])Call(new TerritoryScoring(geo, null), "TallyHumanRegions"));
        }

        /// <summary>
        /// Space in the top bar stops the mission's clock; a second Space restores the speed.
        /// </summary>
        [Fact]
        public void SpacePausesTheMission_ASecondSpaceResumesAtTheSpeedBefore()
        {
            GeoScape geo = NewCampaign();
            int target = Array.FindIndex(geo.Territories, t => !t.IsHumanBase);
            geo.Territories[target].SetPopulation(150);
            CityScape city = new CityScape(geo, target, MissionType.rescue, 99, 1);
            game.AddScreen(city);
            Frames(60);
            city.StartAction();
            // The speed is set after StartAction, so the pause is checked against 1.5 rather than
            // a value StartAction sets.
            geo.player1.SetTimescale(1.5f);

            Keys(game, KeyCode.Space);
            // Pausing sets the timescale to 0; LevelTimer then stays put over 30 frames.
            Assert.Equal(0f, geo.player1.TimeScale);
            float paused = city.LevelTimer;
            Frames(30);
            Assert.Equal(paused, city.LevelTimer);

            Keys(game, KeyCode.Space);
            Assert.Equal(1.5f, geo.player1.TimeScale);
            Frames(30);
            Assert.True(city.LevelTimer > paused);
        }

        [Fact]
        public void RestartBuildsTheSameCityAndKeepsThePlacedSquads()
        {
            GeoScape geo = NewCampaign();
            int target = Array.FindIndex(geo.Territories, t => !t.IsHumanBase);
            CityScape city = new CityScape(geo, target, MissionType.rescue, 17, 5);
            // Each building's bounds as "minX:minY:maxX:maxY", joined, so the layout before and
            // after the restart can be compared as one string.
            string layout = string.Join(",", city.gameworld.Buildings.Select(b => b.MinX + ":" + b.MinY + ":" + b.MaxX + ":" + b.MaxY));
            int population = city.gameworld.persons.Count;
            HeliMode heli = (HeliMode)city.controlbox.Modes.Single(m => m is HeliMode);
            // The helicopter is placed by setting its destination fields instead of clicking.
            SetField(heli, "destinationX", 10);
            SetField(heli, "destinationY", 9);
            Assert.True(city.TryStartAction());

            city.RestartMap();

            // The restart returns to planning and rebuilds an identical city with the same head
            // count. It keeps the helicopter at x 10 and sets the rescue count back to 0.
            Assert.Equal(CityScape.CityScapeState.planning, city.cityState);
            Assert.Equal(layout, string.Join(",", city.gameworld.Buildings.Select(b => b.MinX + ":" + b.MinY + ":" + b.MaxX + ":" + b.MaxY)));
            Assert.Equal(population, city.gameworld.persons.Count);
            Assert.Equal(10, heli.GetOccupiedTiles()[0].X);
            Assert.Equal(0, city.PeopleRescued);
        }

        [Fact]
        public void StartingNeedsEverySquadPlaced()
        {
            CityScape city = EmptyCity(MissionType.rescue);
            game.AddScreen(city);
            Frames(30);
            // The helicopter, which every city has, is unplaced here, so the start is refused. The
            // game stays in planning and shows a popup.
            Assert.False(city.TryStartAction());
            Assert.Equal(CityScape.CityScapeState.planning, city.cityState);
            Assert.Equal("Popup", game.GetTopscreenName());
        }

        [Fact]
        public void ZedInfectCiviliansOnTheirTile_KillSoldiers_AndHuntTheNearestHuman()
        {
            InfantryMode infantry = new InfantryMode();
            CityScape city = EmptyCity(MissionType.rescue, infantry);
            World world = city.gameworld;
            // Seven free tiles: the Zed and a civilian share the first, and the soldiers' post is
            // six tiles along.
            Point street = StreetTile(world, 6);
            Person zed = Zombie(world, street.X, street.Y);
            Person civilian = new Person(street.X, street.Y);
            world.persons.Add(civilian);
            SetField(infantry, "startTile", new Point(street.X + 6, street.Y));
            city.cityState = CityScape.CityScapeState.action;

            // Setting the state directly skips StartAction. One 0.6 s step is enough for the Zed
            // to infect the civilian on its tile, counted once.
            city.UpdatePeople(0.6f);
            Assert.True(civilian.IsZombie);
            Assert.Equal(1, world.InfectionCounter);

            // A Zed on the soldiers' tile: its bite kills them and the squad is lost.
            infantry.Deploy(world);
            Infantry soldiers = infantry.Soldiers;
            // Zero accuracy keeps the soldiers from shooting the Zed before it bites.
            SetField(soldiers, "statFiringAccuracy", 0f);
            Zombie(world, street.X + 6, street.Y);
            city.UpdatePeople(0.6f);
            Assert.True(soldiers.IsDead);
            Assert.True(infantry.IsDead);

            // A lone civilian in sight: the Zed walks to it.
            Person target = new Person(street.X + 5, street.Y);
            world.persons.Add(target);
            // The civilian five tiles away is inside ZOMBIESIGHT and is returned. A radius of 2
            // finds no one, so the search honours its range.
            Assert.Same(target, zed.FindClosestHuman(world, Person.ZOMBIESIGHT));
            Assert.Null(zed.FindClosestHuman(world, 2));
        }

        [Fact]
        public void PathsGoRoundBlockedTiles_AndPeopleWalkThem()
        {
            Helpers.random = new Random(1);
            // A 6x5 world with column x = 2 blocked on rows 0-3, leaving (2, 4) as the only way
            // across.
            World world = new World(6, 5);
            world.persons = new List<Person>();
            for (int y = 0; y < 4; y++)
                world.MarkPosition(2, y, true);

            List<Point> path = Person.FindPath(world, new Point(0, 0), new Point(4, 0), false);
            // Without diagonals the route goes down 4, across 4 and up 4: 12 points. The start
            // tile is not in the list.
            Assert.Equal(12, path.Count);
            Assert.All(path, p => Assert.True(world.PositionIsFree(p)));
            Assert.Equal(4, path.Last().X);

            // Diagonal steps never cut the corner of a blocked tile.
            List<Point> diagonal = Person.FindPath(world, new Point(0, 0), new Point(4, 0), true);
            Assert.True(diagonal.Count < path.Count);
            Point previous = new Point(0, 0);
            foreach (Point p in diagonal)
            {
                // For each diagonal step both tiles beside it must be free, so no corner of the
                // wall is cut.
                Assert.True(world.PositionIsFree(previous.X, p.Y) && world.PositionIsFree(p.X, previous.Y));
                previous = p;
            }

            // A blocked target gives null. So does a start cut off from the target, once the gap
            // is closed even with diagonals allowed.
            Assert.Null(Person.FindPath(world, new Point(0, 0), new Point(2, 1), false));
            world.MarkPosition(2, 4, true);
            Assert.Null(Person.FindPath(world, new Point(0, 0), new Point(4, 0), true));
            // The gap is reopened so the walker has a route.
            world.MarkPosition(2, 4, false);

            Person walker = new Person(0, 0);
            world.persons.Add(walker);
            Assert.True(walker.SetDestination(world, 4, 0));
            // Up to 600 steps of 0.05 s (30 s), stopping once the walker has no path points left.
            for (int i = 0; i < 600 && walker.pathPoints.Count > 0; i++)
                walker.Update(0.05f, world);
            Assert.Equal(4, walker.TilePosition.X);
            Assert.Equal(0, walker.TilePosition.Y);
        }

        [Fact]
        public void HelicopterCallsTheCiviliansAroundItsPad_AndCountsThemWhenItLeaves()
        {
            CityScape city = EmptyCity(MissionType.rescue);
            World world = city.gameworld;
            // Seven free tiles from the pad: three people one, two and three tiles away, one six
            // tiles away, and a Zed on the pad itself.
            Point pad = StreetTile(world, 6);
            Person near1 = new Person(pad.X + 1, pad.Y);
            Person near2 = new Person(pad.X + 2, pad.Y);
            Person scientist = new Person(pad.X + 3, pad.Y);
            scientist.SetScientist(true);
            Person far = new Person(pad.X + 6, pad.Y);
            Person zed = new Person(pad.X, pad.Y);
            zed.MakeZombie(world);
            // Large timer values hold the Zed back while the loading is watched; the test only
            // relies on it still being a Zed afterwards.
            SetField(zed, "biteTimer", 1000f);
            SetField(zed, "repathTimer", 1000f);
            world.persons.AddRange(new[] { near1, near2, scientist, far, zed });
            // Large idle timers keep the civilians from wandering, so only the helicopter's call
            // moves them.
            foreach (Person p in new[] { near1, near2, scientist, far })
                SetField(p, "idleTimer", 1000f);

            Helicopter heli = new Helicopter();
            heli.SetStats(0.1f, 0.5f, city.OwnerGeoscape.player1);
            int rescued = 0, scientists = 0, liftoffs = 0;
            // The liftoff event carries the passengers counted in int01; rescues are counted only
            // here, not while loading.
            heli.SetLiftoffEvent((s, e) => { rescued += e.int01; liftoffs++; });
            heli.SetScientistRescueEvent((s, e) => scientists += e.int01);
            GameMessageManager messages = new GameMessageManager();

            for (int i = 0; i < 600 && heli.PassengersLoaded < 3; i++)
            {
                city.UpdatePeople(Frame);
                heli.Update(Frame, Frame, world, pad.X, pad.Y, CityScape.CityScapeState.action, messages, 1f);
            }
            Assert.Equal(3, heli.PassengersLoaded);
            // Three are on board but none counted yet: the count comes at liftoff.
            Assert.Equal(0, rescued);
            heli.ManualTakeoff();
            for (int i = 0; i < 300 && liftoffs == 0; i++)
                heli.Update(Frame, Frame, world, pad.X, pad.Y, CityScape.CityScapeState.action, messages, 1f);

            Assert.Equal(3, rescued);
            Assert.Equal(1, scientists);
            Assert.True(near1.IsRescued && near2.IsRescued && scientist.IsRescued);
            // The person six tiles away is outside the call and stays; the Zed is not taken
            // either.
            Assert.False(far.IsRescued);
            Assert.True(zed.IsZombie);
            Assert.Equal(0, heli.PassengersLoaded);
        }

        [Fact]
        public void HelicopterLeavesWhenFull()
        {
            CityScape city = EmptyCity(MissionType.rescue);
            World world = city.gameworld;
            Point pad = StreetTile(world, 1);
            // Three more people than the helicopter holds, all one tile from the pad.
            for (int i = 0; i < Helicopter.BASECAPACITY + 3; i++)
            {
                Person civilian = new Person(pad.X + 1, pad.Y);
                SetField(civilian, "idleTimer", 1000f);
                world.persons.Add(civilian);
            }
            Helicopter heli = new Helicopter();
            heli.SetStats(0.01f, 0.1f, city.OwnerGeoscape.player1);
            int rescued = 0;
            heli.SetLiftoffEvent((s, e) => rescued += e.int01);
            for (int i = 0; i < 600 && rescued == 0; i++)
            {
                city.UpdatePeople(Frame);
                heli.Update(Frame, Frame, world, pad.X, pad.Y, CityScape.CityScapeState.action, new GameMessageManager(), 1f);
            }
            // It lifts off on its own when full, with exactly BASECAPACITY on board; the three
            // extra civilians stay behind.
            Assert.Equal(Helicopter.BASECAPACITY, rescued);
            Assert.Equal(3, world.persons.Count(p => p.persontype == Person.PersonType.civilian));
        }

        [Fact]
        public void EachSquadHitsTheZedAroundIt()
        {
            LandmineMode mines = new LandmineMode();
            mines.AddMaxMines(1);
            DynamiteMode dynamite = new DynamiteMode();
            dynamite.AddMaxDynamite(1);
            NectarMode bait = new NectarMode();
            SniperMode snipers = new SniperMode();
            BombMode artillery = new BombMode();
            artillery.SetMaxBombs(1);
            CityScape city = EmptyCity(MissionType.rescue, mines, dynamite, bait, snipers, artillery);
            World world = city.gameworld;
            city.cityState = CityScape.CityScapeState.action;

            // A landmine goes off under the first Zed that steps on it.
            Point street = StreetTile(world, 8);
            // The mine is put straight into the squad's points, skipping placement; the Zed starts
            // on it.
            mines.Points.Add(street);
            Person zed = Zombie(world, street.X, street.Y);
            city.UpdatePeople(Frame);
            mines.Update(Frame, Frame, world);
            Assert.True(zed.IsDead);
            // The blast uses up the mine and counts one kill.
            Assert.Empty(mines.Points);
            Assert.Equal(1, mines.MissionKills);

            // Dynamite blows on the order.
            dynamite.Points.Add(street);
            // One tile from the charge: the detonation still reaches it.
            zed = Zombie(world, street.X + 1, street.Y);
            city.UpdatePeople(Frame);
            dynamite.Detonate(world);
            Assert.True(zed.IsDead);
            Assert.Equal(1, dynamite.MissionKills);

            // Bait draws the Zed in, then explodes under them.
            zed = Zombie(world, street.X + 6, street.Y);
            // Bait six tiles from the Zed; 720 frames (12 s) for it to come, and the blast then
            // leaves no bait active.
            Assert.True(bait.DropBait(world, street.X, street.Y));
            for (int i = 0; i < 60 * 12; i++)
            {
                city.UpdatePeople(Frame);
                bait.Update(Frame, Frame, world);
            }
            Assert.True(zed.IsDead);
            Assert.Equal(1, bait.MissionKills);
            Assert.Equal(0, bait.ActiveBaits);

            // Snipers on a roof shoot the nearest Zed in range, and only in range.
            int roof = Enumerable.Range(0, world.Buildings.Count).First(b => Math.Abs(world.Buildings[b].CenterPoint.X / Constants.TILESIZE - street.X) < 6 && Math.Abs(world.Buildings[b].CenterPoint.Y / Constants.TILESIZE - street.Y) < 6);
            snipers.PlaceOn(world, roof);
            world.persons.Clear();
            Point center = world.Buildings[roof].CenterPoint;
            // Firing with no Zed around reports false.
            Assert.False(snipers.Fire(world));
            zed = Zombie(world, street.X, street.Y);
            // Fifteen tiles sideways from the roof, going left when right would leave the map: out
            // of range, so only the near Zed is shot.
            int farX = center.X / Constants.TILESIZE + 15 < world.Width ? center.X / Constants.TILESIZE + 15 : center.X / Constants.TILESIZE - 15;
            Person farZed = Zombie(world, farX, center.Y / Constants.TILESIZE);
            Assert.True(snipers.Fire(world));
            Assert.True(zed.IsDead);
            Assert.False(farZed.IsDead);

            // Artillery: the shells land after the fuse on the tiles around the call.
            SetField(artillery, "bldIndex", roof);
            world.persons.Clear();
            zed = Zombie(world, street.X + 4, street.Y);
            Assert.True(artillery.Bombs.PlayerBombRequest(street.X + 4, street.Y));
            // A second call for the same tile is refused while the first is pending.
            Assert.False(artillery.Bombs.PlayerBombRequest(street.X + 4, street.Y));
            for (int i = 0; i < 60 * 8; i++)
            {
                // A zero step keeps the Zed still while 480 frames (8 s) run the artillery.
                city.UpdatePeople(0);
                artillery.Update(Frame, Frame, world);
            }
            Assert.True(zed.IsDead);
            Assert.True(artillery.MissionKills >= 1);
        }

        [Fact]
        public void BarricadesAndInfantryArePlacedByMouse_WallsBlock_SoldiersShoot()
        {
            BarricadeMode walls = new BarricadeMode();
            walls.AddMaxBarricade(1);
            InfantryMode infantry = new InfantryMode();
            CityScape city = EmptyCity(MissionType.rescue, walls, infantry);
            game.AddScreen(city);
            Frames(30);
            World world = city.gameworld;
            Point street = StreetTile(world, 4);

            Click(walls.PositionX, walls.PositionY);
            ClickTile(street);
            // A click on the button, then on a tile, builds a wall there, and the tile is no
            // longer free.
            Assert.False(world.PositionIsFree(street));
            Assert.Single(walls.Points);
            // A right-click on the squad's button takes the wall back; then it is built again.
            Click(walls.PositionX, walls.PositionY, MouseButton.Right);
            Assert.True(world.PositionIsFree(street));
            Assert.Empty(walls.Points);
            Click(walls.PositionX, walls.PositionY);
            ClickTile(street);
            Assert.False(world.PositionIsFree(street));
            Click(infantry.PositionX, infantry.PositionY);
            ClickTile(street);
            // The soldiers cannot be placed on the wall tile, so StartTile stays null until a free
            // post is clicked.
            Assert.Null(infantry.StartTile);
            Point post = new Point(street.X + 4, street.Y);
            ClickTile(post);
            Assert.Equal(post.X, infantry.StartTile.X);

            world.persons.Add(new Person(post.X, post.Y));
            city.StartAction();
            Frames(2);
            // Starting puts the soldiers into the world's people within two frames.
            Assert.Contains(infantry.Soldiers, world.persons);
            // In action a click on the soldiers selects them.
            Assert.False(infantry.IsActive);
            // In action a click on the soldiers' tile selects their squad.
            ClickTile(post);
            Assert.True(infantry.IsActive);
            Person zed = Zombie(world, street.X + 1, street.Y);
            // The Zed is held on its tile so it stays in the soldiers' line while 300 frames run.
            SetField(zed, "repathTimer", 1000f);
            for (int i = 0; i < 60 * 5 && !zed.IsDead; i++)
            {
                city.UpdatePeople(Frame);
                infantry.Update(Frame, Frame, world);
            }
            Assert.True(zed.IsDead);
            Assert.True(infantry.MissionKills >= 1);
        }

        [Fact]
        public void VictoryConditions()
        {
            // All Zed gone once the spawning is over.
            CityScape city = EmptyCity(MissionType.rescue);
            city.StartAction();
            world(city).persons.Clear();
            world(city).persons.Add(new Person(5, 5));
            // Ending the spawning with no Zed left ends the level as cleared.
            city.spawnmanager.Kill();
            city.CheckVictory(Frame);
            Assert.Equal(CityScape.VictoryState.allZombiesGone, city.victorystate);
            Assert.True(city.levelIsDone);

            // Scorched earth: cleared is a victory, nightfall with Zed left a failure.
            city = EmptyCity(MissionType.scorchedEarth);
            city.StartAction();
            world(city).persons.Clear();
            city.spawnmanager.Kill();
            city.CheckVictory(Frame);
            Assert.Equal(CityScape.VictoryState.scorchedEarthVictory, city.victorystate);

            city = EmptyCity(MissionType.scorchedEarth);
            city.StartAction();
            world(city).persons.Clear();
            Zombie(world(city), 5, 5);
            // A Zed still there at nightfall is a failure.
            Nightfall(city);
            city.CheckVictory(Frame);
            Assert.Equal(CityScape.VictoryState.scorchedEarthFail, city.victorystate);

            // Rescue at nightfall: the goal reached or not.
            city = EmptyCity(MissionType.rescue);
            city.StartAction();
            world(city).persons.Clear();
            Zombie(world(city), 5, 5);
            world(city).persons.Add(new Person(6, 6));
            // One rescued in this empty city meets the goal, yet the level runs on until
            // nightfall, then ends as vip.
            SetField(city, "peopleRescued", 1);
            city.CheckVictory(Frame);
            Assert.False(city.levelIsDone);
            Nightfall(city);
            city.CheckVictory(Frame);
            Assert.Equal(CityScape.VictoryState.vip, city.victorystate);

            city = EmptyCity(MissionType.rescue);
            city.StartAction();
            world(city).persons.Clear();
            Zombie(world(city), 5, 5);
            world(city).persons.Add(new Person(6, 6));
            Nightfall(city);
            city.CheckVictory(Frame);
            // Nobody rescued by nightfall falls short.
            Assert.Equal(CityScape.VictoryState.insufficientRescued, city.victorystate);

            // No civilian left to save ends it before nightfall.
            city = EmptyCity(MissionType.rescue);
            city.StartAction();
            world(city).persons.Clear();
            // With no civilian left the level ends at once, before nightfall.
            Zombie(world(city), 5, 5);
            city.CheckVictory(Frame);
            Assert.Equal(CityScape.VictoryState.insufficientRescued, city.victorystate);
        }

        static World world(CityScape city)
        {
            return city.gameworld;
        }

        static void Nightfall(CityScape city)
        {
            // The clock set to 0 and one update make it night; the assert confirms it.
            city.citytimer.SetTime(0);
            city.citytimer.Update(Frame);
            Assert.True(city.citytimer.IsNighttime);
        }

        [Fact]
        public void ZedComeFromOneMapSideAtTheFirstOutbreakLevel_AndFromEverySideAtTheLast()
        {
            CityScape city = EmptyCity(MissionType.rescue);
            World world = city.gameworld;
            // Spawn points sorted by map edge: top row 0, bottom row 1, left column 2, anything
            // else 3. The count is how many sides are used.
            Func<float, int> sides = level => Field<Point[]>(new SpawnManager(level, world, Field<Player>(city, "player")), "spawnPositions")
                .Select(p => p.Y == 0 ? 0 : p.Y == world.Height - 1 ? 1 : p.X == 0 ? 2 : 3).Distinct().Count();
            // Eight draws at level 1 each stay on one side; at level 4 all four sides are used.
            for (int i = 0; i < 8; i++)
                Assert.Equal(1, sides(1));
            Assert.Equal(4, sides(4));
        }

        [Fact]
        public void MedalsFollowRescuesAboveTheGoal_OrTheAssaultTime()
        {
            CityScape city = EmptyCity(MissionType.rescue);
            Func<int, CityScape.VictoryState, Medal> medal = (rescued, state) =>
            {
                CityVictoryScreen screen = new CityVictoryScreen(city.OwnerGeoscape.player1);
                // The fourth argument, 10, is what the medal thresholds are added to in these
                // cases. The medal awarded is read from the screen's private field.
                screen.Activate(rescued, 0, state, 10, city);
                return Field<Medal>(screen, "medalAwarded");
            };
            // Rescue medals: 10 plus the gold threshold gives gold, plus the silver threshold
            // gives silver, and just 10 gives bronze.
            Assert.Equal(Medal.Gold, medal(10 + Constants.GOLDMEDALTHRESHOLD, CityScape.VictoryState.vip));
            Assert.Equal(Medal.Silver, medal(10 + Constants.SILVERMEDALTHRESHOLD, CityScape.VictoryState.vip));
            Assert.Equal(Medal.Bronze, medal(10, CityScape.VictoryState.vip));

            // Scorched-earth medals follow the level timer. Each threshold time still earns its
            // medal, and one second past silver drops to bronze.
            SetField(city, "levelTimer", Constants.ASSAULTGOLDTIME);
            Assert.Equal(Medal.Gold, medal(0, CityScape.VictoryState.scorchedEarthVictory));
            SetField(city, "levelTimer", Constants.ASSAULTSILVERTIME);
            Assert.Equal(Medal.Silver, medal(0, CityScape.VictoryState.scorchedEarthVictory));
            SetField(city, "levelTimer", Constants.ASSAULTSILVERTIME + 1);
            Assert.Equal(Medal.Bronze, medal(0, CityScape.VictoryState.scorchedEarthVictory));
        }

        [Fact]
        public void UpgradesSpendTheSquadsPointsUpToTheTopLevel()
        {
            HeliMode heli = new HeliMode();
            Upgradeable arrival = heli.Upgradeables[0];
            arrival.SetOwnerControlmode(heli);
            // With no points the purchase fails.
            Assert.False(arrival.BuyLevel());
            heli.AddAvailableUpgradePoints(5);
            // Five attempts on five points: buys past MaxLevel fail without spending, leaving 5 -
            // MaxLevel. The upgraded arrival time is below the base one.
            for (int i = 0; i < 5; i++)
                arrival.BuyLevel();
            Assert.Equal(arrival.MaxLevel, arrival.CurrentLevel);
            Assert.Equal(5 - arrival.MaxLevel, heli.AvailableUpgradePoints);
            Assert.True(arrival.GetCurrentValue() < Constants.STAT_HELI_ARRIVALTIME);

            // On the upgrade screen a click on a stat's row buys its next level.
            GeoScape geo = NewCampaign();
            ControlMode squad = geo.player1.controlmodes[0];
            squad.AddAvailableUpgradePoints(1);
            game.AddScreen(new UpgradeScreen(geo.player1, 0));
            Frames(60);
            Upgradeable load = squad.Upgradeables[1];
            // The row's click spot is its UI position shifted by the draw offset; 20 pixels right
            // lands inside the row.
            Vector2 row = Field<Vector2>(load, "uiPosition") + new Vector2(Field<float>(load, "drawOffset"), 0);
            Click((int)row.X + 20, (int)row.Y);
            Assert.Equal(1, load.CurrentLevel);
            // The single point bought the first level of the second stat.
            Assert.Equal(0, squad.AvailableUpgradePoints);
        }
    }
}
