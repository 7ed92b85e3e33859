/*
 * Plays the campaign map through one game started once, up to the title screen. Tests push
 * GeoScape and other screens and step frames at 1/30 s. Mouse and key input is fed by raising the
 * InputManager's handlers by name, or a private phase-completion handler is invoked to jump
 * straight between phases. The ScreenManager is static and shared, so whatever screens a test
 * leaves open are still there for the next test. Tests therefore look up their screen with Top<T>
 * rather than assuming an empty stack, and some tests kill all screens when they finish.
 * Helpers.random is reseeded with 7 for every test so map generation and random picks repeat.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SFML.Graphics;
using SFML.Window;
using Xunit;
using static TalnoNo.Tests.TitleJobsTests;

namespace TalnoNo.Tests
{
    /// <summary>
    /// The campaign map through the game's own screens, with input fed to the InputManager as the
    /// window's events would feed it.
    /// </summary>
    public class CampaignTests : Settings
    {
        /// <summary>
        /// An 800 x 600 window. Clicks further down are offsets from the screen centre, so they
        /// follow this size.
        /// </summary>
        static readonly string[] args = { "-width", "800", "-height", "600", "-fullscreen", "0", "-telemetry", "0", "-social", "0", "-framerate", "1000" };
        /// <summary>
        /// Flags for the private handlers, fields and methods looked up below.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static ScreenManager shared;
        readonly ScreenManager game;

        /// <summary>
        /// One game for all these tests, started once up to the title screen with a new profile.
        /// </summary>
        public CampaignTests()
        {
            // xUnit builds a new instance for every test, so the game is kept in the static field
            // and stepped at 1/30 s.
            game = StartOnce(ref shared, args, 1 / 30f);
            Helpers.random = new Random(7);
            // A profile must exist, because saving and loading campaigns look it up by its name.
            Assert.NotNull(Constants.profileData);
        }

        void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                game.Update(1 / 30f);
        }

        /// <summary>
        /// Runs frames until the condition holds (at most a simulated minute).
        /// </summary>
        void RunUntil(Func<bool> condition)
        {
            // The condition is checked before each frame, so one that already holds costs no
            // frames.
            for (int i = 0; i < 3600 && !condition(); i++)
                game.Update(1 / 30f);
            // The condition is asserted once more; a failure reports the top screen so it is clear
            // where the run stopped.
            Assert.True(condition(), "top screen: " + game.GetTopscreenName());
        }

        void Click(int x, int y)
        {
            // The move comes first so the screen under the pointer sees it before the press. Each
            // event is followed by two frames so move, press and release are handled on separate
            // updates.
            Raise(game, "OnMouseMoved", new MouseMoveEventArgs(x, y));
            Frames(2);
            Raise(game, "OnMouseButtonPressed", new MouseButtonEventArgs(MouseButton.Left, x, y));
            Frames(2);
            Raise(game, "OnMouseButtonReleased", new MouseButtonEventArgs(MouseButton.Left, x, y));
            Frames(2);
        }

        GeoScape NewCampaign()
        {
            // A fresh campaign with the default victory points and no modifiers. After 40 frames
            // it is expected to be the top screen.
            game.AddScreen(new GeoScape(null, Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS]));
            Frames(40);
            return Top<GeoScape>(game);
        }

        [Fact]
        public void SelectorStartsCampaign_MapHasRegionsNeighboursAndOneHumanBase()
        {
            game.AddScreen(new CampaignSelector());
            Frames(30);
            CampaignSelector selector = Top<CampaignSelector>(game);
            // Picking "Long" before starting doubles the maximum victory points, as checked below.
            selector.menubuttons.First(b => b.name == "Long").DoClick();
            selector.menubuttons.First(b => b.name == "Start campaign").DoClick();
            Frames(30);

            GeoScape geo = Top<GeoScape>(game);
            Assert.Equal(2 * Constants.DEFAULTVICTORYPOINTS, geo.player1.MaxVictoryPoints);
            Assert.IsType<CardMode>(geo.CurrentMode);
            Assert.Equal(GeoScape.TERRITORYCOUNT, geo.Territories.Length);
            // Exactly one territory starts human-owned, it is the base, and every other territory
            // starts unowned.
            Assert.Single(geo.Territories, t => t.Owner == Faction.human);
            Territory home = geo.Territories.Single(t => t.IsHumanBase);
            Assert.Equal(Faction.human, home.Owner);
            Assert.All(geo.Territories.Where(t => t != home), t => Assert.Equal(Faction.none, t.Owner));

            for (int i = 0; i < geo.Territories.Length; i++)
            {
                Territory t = geo.Territories[i];
                // Each capital tile maps back to its own territory index in Regions.
                Assert.Equal(i, geo.Regions[t.CapitalPosition.X, t.CapitalPosition.Y]);
                Assert.NotEmpty(t.Neighbors);
                // Neighbour lists must be symmetric: if n is listed for i, then i is listed for n.
                foreach (int n in t.Neighbors)
                    Assert.Contains(i, geo.Territories[n].Neighbors);
            }
        }

        [Fact]
        public void FirstMonthByInput_EndsInZeppelinOrders_AssaultIsSavedAndContinuedAfterRestart()
        {
            GeoScape geo = NewCampaign();
            Territory home = geo.Territories.Single(t => t.IsHumanBase);

            // Return is pressed through the card phase, at most 30 times.
            for (int i = 0; i < 30 && geo.CurrentMode is CardMode; i++)
            {
                Keys(game, KeyCode.Return);
                Frames(20);
            }
            // From here the month runs on by itself until MercsScreen opens.
            RunUntil(() => game.GetTopscreenName() == "MercsScreen");
            Assert.NotNull(home.goodie1); // the first mercenary waits at the base
            // Supplies start at the base's population / 10 with integer division, so a population
            // of 1234 gives 123.
            Assert.Equal(home.Population / 10, geo.player1.Supplies);
            // Exactly one territory holds an outbreak, at level 1.
            Territory outbreak = geo.Territories.Single(t => t.ZombieLevel > 0);
            Assert.Equal(1, outbreak.ZombieLevel);

            Frames(30);
            Vector2 center = Helpers.GetScreenCenter();
            // The MercsScreen's done button, hit at an offset from the centre.
            Click((int)center.X + 400, (int)center.Y + 300); // MercsScreen's done
            RunUntil(() => geo.CurrentMode is ZeppelinMode && game.GetTopscreenName() == "GeoScape");
            Frames(90);

            int target = Array.IndexOf(geo.Territories, outbreak);
            // The capital's tile position is scaled by TILESIZE to world pixels, then turned into
            // screen coordinates for the click.
            Vector2 city = Helpers.GetCoordsFromWorld(outbreak.CapitalPosition.X * Constants.TILESIZE, outbreak.CapitalPosition.Y * Constants.TILESIZE);
            Click((int)city.X, (int)city.Y);
            Assert.Equal(target, geo.currentAssaultTerritory);
            // Choosing the target wrote a campaign save, which is read back by profile name.
            string save = StorageManager.LoadLatestCampaignData(Constants.profileData.name);
            Assert.NotNull(save);

            // Killing every screen and continuing from the save string acts like a restart. The
            // loaded map must be a new object that keeps the phase, the target and the supplies.
            game.KillAllScreens();
            Frames(1);
            StorageManager.ContinueCampaign(save);
            Frames(2);
            GeoScape loaded = Top<GeoScape>(game);
            Assert.NotSame(geo, loaded);
            Assert.IsType<ZeppelinMode>(loaded.CurrentMode);
            Assert.Equal(target, loaded.currentAssaultTerritory);
            // After loading, the first zeppelin is no longer taking orders; it is under way to the
            // target.
            Assert.False(loaded.player1.Zeppelins[0].IsInOrderMode);
            Assert.Equal(geo.player1.Supplies, loaded.player1.Supplies);

            // On arrival the briefing waits for its OK before the city loads.
            RunUntil(() => game.GetTopscreenName() == "OperationConfirm");
            // Another 90 frames show the briefing does not close by itself.
            Frames(90);
            Assert.Equal("OperationConfirm", game.GetTopscreenName());
            // The briefing's OK button, again as an offset from the centre.
            Click((int)center.X + 350, (int)center.Y + 132);
            RunUntil(() => game.GetTopscreenName() == "CityScape");
            // Cleared so later tests do not start with a city on the stack.
            game.KillAllScreens();
            Frames(1);
        }

        [Fact]
        public void Supplies_WithNoCleanHumanTerritory_TheMonthGoesOnToTheMercs()
        {
            GeoScape geo = NewCampaign();
            // Infecting the base leaves the player with no clean human territory.
            geo.Territories.Single(t => t.IsHumanBase).SetZombieLevel(1);
            int supplies = geo.player1.Supplies;
            // Invoked as if the research phase had just ended; both arguments are null.
            typeof(GeoScape).GetMethod("OnResearchModeDone", Private).Invoke(geo, new object[] { null, null });
            Keys(game, KeyCode.Return); // skips the fanfare
            RunUntil(() => geo.CurrentMode is MercsMode);
            // The month reached the mercs without adding any supplies.
            Assert.Equal(supplies, geo.player1.Supplies);
        }

        [Fact]
        public void SaveAndLoad_KeepMapAndPlayer_RebuildLabsFromSeeds_ReloadTheMod()
        {
            GeoScape geo = NewCampaign();
            // The setup touches as many saved fields as it can: zombie level, ownership, supplies,
            // score, bomb and placement counts, month, target, milestone and active card.
            geo.Territories[1].IncreaseZombieLevel(3);
            geo.Territories[2].HumanCapture();
            geo.player1.AddSupplies(77);
            geo.player1.AddHumanScore(12);
            geo.player1.AddMaxBombs(1, "Gunners");
            new GdLandmine().OnPurchase("Sappers", geo.player1);
            new GdDynamite().OnPurchase("Blasters", geo.player1);
            new GdBarricade().OnPurchase("Builders", geo.player1);
            // Advances the month from the start to 1, which the loaded map must keep.
            geo.TimeAdvance();
            geo.currentAssaultTerritory = 1;
            geo.player1.SetMilestone(MilestoneTypes.VM_LlamaBomb, true);
            geo.player1.SetActiveCard(new EV_LlamaBomb());
            // With the llama milestone and the llama card set, finishing the mercs leads into the
            // llama phase.
            typeof(GeoScape).GetMethod("OnMercsModeDone", Private).Invoke(geo, new object[] { null, null });
            Assert.IsType<LLamaMode>(geo.CurrentMode);
            Frames(30);
            Keys(game, KeyCode.Return); // the llama phase's popup
            Frames(30);
            Keys(game, KeyCode.Escape); // the top bar's menu (the event card keeps Esc for itself)
            Frames(20);
            PauseMenu menu = Top<PauseMenu>(game);
            MenuButton saveButton = menu.menubuttons.First(b => b.name == "Save campaign");
            // The save button is clicked at its own position, so the click follows the menu
            // layout.
            Click(saveButton.PositionX, saveButton.PositionY);
            Assert.Equal("Popup", game.GetTopscreenName());

            string save = StorageManager.LoadLatestCampaignData(Constants.profileData.name);
            CampaignData data = StorageManager.LoadCampaignData(save);
            // Setting modName makes the loading GeoScape load that mod, as the next assert shows.
            // The three calls after it restore the base constants and clear the mod names so later
            // tests see unmodded data.
            data.modName = "example_mod";
            GeoScape loaded = new GeoScape(data, 0, null);
            Assert.Equal("example_mod", Constants.loadedModName);
            Constants.GetManifestDictionary(null);
            Constants.InitializeVariables();
            Constants.loadedModName = Constants.loadedModPath = null;

            // The 2D region grids are compared as flat sequences through Cast<int>.
            Assert.Equal(geo.Regions.Cast<int>(), loaded.Regions.Cast<int>());
            for (int i = 0; i < geo.Territories.Length; i++)
            {
                Territory a = geo.Territories[i], b = loaded.Territories[i];
                Assert.Equal(a.Name, b.Name);
                Assert.Equal(a.Owner, b.Owner);
                Assert.Equal(a.ZombieLevel, b.ZombieLevel);
                Assert.Equal(a.Population, b.Population);
                Assert.Equal(a.Neighbors, b.Neighbors);
                // Only the presence of labs and artillery is compared here, not their locations.
                Assert.Equal(a.LabLocations == null, b.LabLocations == null);
                Assert.Equal(a.ResearchFactor, b.ResearchFactor);
                Assert.Equal(a.ArtyLocations == null, b.ArtyLocations == null);
                // Only the red channel of the land colour is compared.
                Assert.Equal(a.LandColor.R, b.LandColor.R);
            }
            Assert.Equal(77, loaded.player1.Supplies);
            Assert.Equal(1, loaded.player1.controlmodes.OfType<BombMode>().Single().MaxBombs); // a loaded cannon still fires
            // Mines, charges and walls: each squad keeps the count its hire gave.
            Assert.Equal(new[] { 1, 1, 1 }, loaded.player1.controlmodes.OfType<PlacementMode>().Select(m => m.MaxCount));
            Assert.Equal(12, loaded.player1.HumanScore);
            Assert.Equal(1, loaded.DateMonth);
            Assert.Equal(1, loaded.currentAssaultTerritory);
            Assert.Equal(geo.player1.ActiveCard.GetType(), loaded.player1.ActiveCard.GetType());
            // After the stack is cleared, pushing the loaded map resumes the phase it was saved
            // in.
            game.KillAllScreens();
            game.AddScreen(loaded);
            Frames(2);
            Assert.IsType<LLamaMode>(loaded.CurrentMode); // the phase saved in
        }

        [Fact]
        public void ResearchStore_BuysWithScientists_SuperweaponsLockedUntilTheirMilestone()
        {
            GeoScape geo = NewCampaign();
            geo.player1.AddScientists(7);
            StoreScreen store = new StoreScreen(geo.player1);
            // The store's private item list is read by name, so purchases go through each item's
            // OnBuy.
            Purchaseable[] items = Get<Purchaseable[]>(store, "purchaseables");

            // 7 scientists less the first barrage level leave 2, so that level cost 5.
            items.OfType<PU_Barrage>().Single().OnBuy(null, null);
            Assert.Equal(1, geo.player1.UpgradeArray(UpgradeType.barrageLevel));
            Assert.Equal(2, geo.player1.Scientists);
            items.OfType<PU_Barrage>().Single().OnBuy(null, null); // costs 10 now: refused
            Assert.Equal(1, geo.player1.UpgradeArray(UpgradeType.barrageLevel));
            Assert.Equal(2, geo.player1.Scientists);

            // IsLocked is private, so it is read by reflection. The catbird stays locked until its
            // milestone is set.
            MethodInfo isLocked = typeof(Purchaseable).GetMethod("IsLocked", Private);
            Purchaseable catbird = items.OfType<PU_Catbird>().Single();
            Assert.True((bool)isLocked.Invoke(catbird, null));
            geo.player1.SetMilestone(MilestoneTypes.VM_Catbird, true);
            Assert.False((bool)isLocked.Invoke(catbird, null));
        }

        [Fact]
        public void MercsByInput_HiringPaysNamesTheSquadAndClearsTheOffer()
        {
            GeoScape geo = NewCampaign();
            // A captured territory holding an infantry goodie is what makes the mercs screen offer
            // that hire.
            Territory captured = geo.Territories.First(t => !t.IsHumanBase);
            captured.HumanCapture();
            captured.SetGoodie(new GdInfantry());
            geo.player1.AddSupplies(200);
            bool done = false;
            game.AddScreen(new MercsScreen(geo, (s, e) => done = true));
            Frames(30);

            Vector2 center = Helpers.GetScreenCenter();
            // These offsets from the centre pick the second row of the list, then the hire button.
            Click((int)center.X - 470 + 150, (int)center.Y - 200 + 64 + 30); // second row: Infantry (after Evac Heli)
            Click((int)center.X + 165, (int)center.Y + 190);                  // hire
            RunUntil(() => game.GetTopscreenName() == "NameSelector");
            Frames(30);
            // The first name the NameSelector offers becomes the squad's name.
            Click((int)center.X, (int)center.Y + 100);                        // the first name offered
            Frames(30);

            ControlMode infantry = geo.player1.controlmodes.Single(m => m is InfantryMode);
            Assert.False(string.IsNullOrEmpty(infantry.SquadName));
            // Hiring cost the goodie's Cost, taken from the 200 supplies added above.
            Assert.Equal(200 - new GdInfantry().Cost, geo.player1.Supplies);
            // The hired offer is removed from the territory.
            Assert.Null(captured.goodie1);
            Click((int)center.X + 400, (int)center.Y + 300);                  // done
            Assert.True(done);
        }

        [Fact]
        public void VictoryMilestoneEndsTheCampaign_ProfileMarked_TitleCreditsAndLogFollow()
        {
            GeoScape geo = NewCampaign();
            // Bringing the human score to the maximum makes the VictoryTrack play out a win.
            geo.player1.AddHumanScore(geo.player1.MaxVictoryPoints);
            game.AddScreen(new VictoryTrack(null, geo.player1, new[] { new Vector2(100, 100) }, new[] { 1 }, new[] { 0 }));
            for (int i = 0; i < 20 && game.GetTopscreenName() != "LogScreen"; i++)
            {
                Frames(30);
                Keys(game, KeyCode.Return);
            }

            Assert.Equal("LogScreen", game.GetTopscreenName());
            // A win marks the profile as having completed the campaign, unlike the defeat path.
            Assert.True(Constants.profileData.hasCompletedCampaign);
            Assert.Contains("CAMPAIGN VICTORY!", geo.player1.CampaignLog);
            List<Screen> screens = Screens(game);
            // Behind the log screen, the stack holds the title screen and the credits, and the map
            // is gone.
            Assert.Contains(screens, s => s is TitleScreen);
            Assert.Contains(screens, s => s is Credits);
            Assert.DoesNotContain(screens, s => s is GeoScape);
        }

        [Fact]
        public void LlamasBoughtFromTheTopBar_CostScientists_InterruptTheZeppelinOrders()
        {
            GeoScape geo = NewCampaign();
            geo.player1.SetMilestone(MilestoneTypes.VM_LlamaBomb, true);
            geo.player1.SetMilestone(MilestoneTypes.VM_LlamaPurchaseable, true);
            // LLAMA_COST + 2 scientists leave exactly 2 after the purchase.
            geo.player1.AddScientists(Constants.LLAMA_COST + 2);
            // Ending the mercs phase lands in the zeppelin phase, where both milestones make the
            // top bar's llama button available.
            typeof(GeoScape).GetMethod("OnMercsModeDone", Private).Invoke(geo, new object[] { null, null });
            Assert.IsType<ZeppelinMode>(geo.CurrentMode);
            FilterWindow bar = Get<FilterWindow>(geo, "filterwindow");
            Assert.True(bar.llamaButtonAvailable);

            // This private handler is what the confirmation's "Yes" calls; it pays, opens the
            // llama phase and hides the button.
            typeof(FilterWindow).GetMethod("OnClickLlama", Private).Invoke(bar, new object[] { null, null }); // "Yes" of its confirmation
            Assert.Equal(2, geo.player1.Scientists);
            Assert.IsType<LLamaMode>(geo.CurrentMode);
            Assert.False(bar.llamaButtonAvailable);

            // Finishing the llama phase returns to the zeppelin phase with the zeppelin taking
            // orders again.
            typeof(LLamaMode).GetMethod("onClickDone", Private).Invoke(geo.CurrentMode, new object[] { null, null });
            Assert.IsType<ZeppelinMode>(geo.CurrentMode);
            Assert.True(geo.player1.Zeppelins[0].IsInOrderMode);
        }

        [Fact]
        public void FullTerritorySpreadsOneLevelToItsPopulatedUnclaimedNeighbours()
        {
            GeoScape geo = NewCampaign();
            Territory home = geo.Territories.Single(t => t.IsHumanBase);
            // The first territory other than the base that borders the base.
            int full = Array.FindIndex(geo.Territories, t => !t.IsHumanBase && t.Neighbors.Contains(Array.IndexOf(geo.Territories, home)));
            // Partial outbreaks are cleared so only territories at full strength can spread; those
            // already at the maximum stay as they are.
            foreach (Territory t in geo.Territories)
                if (t.ZombieLevel > 0 && t.ZombieLevel < Constants.GAME_MAXZOMBIELEVEL)
                    t.SetZombieLevel(0);
            geo.Territories[full].IncreaseZombieLevel(Constants.GAME_MAXZOMBIELEVEL);
            int[] before = geo.Territories.Select(t => t.ZombieLevel).ToArray();

            bool done = false;
            // Activate spreads the outbreak and calls back within the same call, as the assert
            // below shows.
            new ZombieMode(geo, (s, e) => done = true).Activate(0, new GenericArgs());

            Assert.True(done);
            int[] neighbours = geo.Territories[full].Neighbors;
            int raised = 0;
            for (int i = 0; i < geo.Territories.Length; i++)
            {
                // Every change must be exactly +1, on a neighbour of the full territory that is
                // not human-owned.
                int change = geo.Territories[i].ZombieLevel - before[i];
                if (change == 0)
                    continue;
                Assert.Equal(1, change);
                Assert.Contains(i, neighbours);
                Assert.NotEqual(Faction.human, geo.Territories[i].Owner);
                raised++;
            }
            // The count raised is min(GAME_ASSAULTSPREAD, eligible neighbours). For example, a
            // spread of 2 with 3 populated, non-human neighbours raises 2.
            Assert.Equal(Math.Min(Constants.GAME_ASSAULTSPREAD, neighbours.Count(n => geo.Territories[n].Owner != Faction.human && geo.Territories[n].Population > 0)), raised);
            // The base borders the full territory, but being human-owned keeps it at 0.
            Assert.Equal(0, home.ZombieLevel);
        }

        [Fact]
        public void ResearchFromALabFinishesTheProject_UpgradesAndUnlocksTheNext()
        {
            GeoScape geo = NewCampaign();
            Territory lab = geo.Territories.First(t => t.LabLocations != null);
            lab.HumanCapture();
            // The captured lab's research factor is raised to 3 so the project finishes within the
            // loop's limit.
            lab.SetResearchFactor(3f);

            ResearchMode research = new ResearchMode(geo, (s, e) => { });
            // The private selection is preset to the second item before activation.
            typeof(ResearchMode).GetField("selectedItem", Private).SetValue(research, 1); // RI_SiegeArtillery
            research.Activate(0, new GenericArgs());
            // ResearchMode's input is driven by hand between game frames, at most 600 rounds,
            // until its private state reads "orders".
            for (int i = 0; i < 600 && Get<object>(research, "researchModeState").ToString() != "orders"; i++)
            {
                research.UpdateBaseInput(1 / 60f, true, game.inputmanager, 0, 0, null, 0);
                game.Update(1 / 30f);
            }

            Assert.Equal(1, geo.player1.UpgradeArray(UpgradeType.barrageLevel));
            Assert.Contains(UpgradeType.barrageLevel, geo.player1.newUpgradeAlert);
            // -1 means nothing is selected once the project is done.
            Assert.Equal(-1, Get<int>(research, "selectedItem"));
            List<ResearchItem> researchable = Get<List<ResearchItem>>(research, "researchableItems");
            // Finishing siege artillery unlocks the super artillery, drops siege from the list and
            // leaves scorched earth in the pool.
            Assert.Contains(researchable, r => r is RI_SuperArtillery);
            Assert.DoesNotContain(researchable, r => r is RI_SiegeArtillery);
            Assert.Contains(Get<List<ResearchItem>>(research, "researchPool"), r => r is RI_ScorchedEarth);
            Assert.Contains("Siege artillery", geo.player1.CampaignLog);
        }

        [Fact]
        public void MonthEndScoring_CountsTerritories_ReachesResearchMilestone_ThenNextMonth()
        {
            GeoScape geo = NewCampaign();
            // With outbreaks cleared, three territories captured and one unowned territory at
            // level 2, the score sits one point below MS_RESEARCH.
            foreach (Territory t in geo.Territories)
                t.SetZombieLevel(0);
            Territory[] captured = geo.Territories.Where(t => !t.IsHumanBase).Take(3).ToArray();
            foreach (Territory t in captured)
                t.HumanCapture();
            geo.Territories.Last(t => t.Owner == Faction.none).IncreaseZombieLevel(2);
            geo.player1.IncreaseMissionCount();
            geo.player1.AddHumanScore(Constants.MS_RESEARCH - 1);

            // Ending the zeppelin phase starts territory scoring, which is then clicked through
            // with Return until the card phase.
            typeof(GeoScape).GetMethod("OnZeppelinModeDone", Private).Invoke(geo, new object[] { null, null });
            Assert.IsType<TerritoryScoring>(geo.CurrentMode);
            for (int i = 0; i < 40 && !(geo.CurrentMode is CardMode); i++)
            {
                Frames(30);
                Keys(game, KeyCode.Return);
            }

            Assert.IsType<CardMode>(geo.CurrentMode);
            // The base plus three captures make 4 territories, each adding HUMAN_TERRITORYSCORE.
            // Any positive score pushes the total past MS_RESEARCH - 1.
            Assert.Equal(Constants.MS_RESEARCH - 1 + 4 * Constants.HUMAN_TERRITORYSCORE, geo.player1.HumanScore);
            // The single level-2 territory gives 2 times the multiplier, cast to int.
            Assert.Equal((int)(2 * Constants.GAME_ZOMBIETERRITORY_MULTIPLIER), geo.player1.ZombieScore);
            Assert.True(geo.player1.MilestoneFlag(MilestoneTypes.VM_Research));
            Assert.Contains("END OF JANUARY", geo.player1.CampaignLog);
            Assert.Equal(1, geo.DateMonth);
        }

        [Fact]
        public void Cards_VirulentOutbreaksAtFullStrength_LlamaCardOpensLlamaPhaseOnlyWithMilestone()
        {
            GeoScape geo = NewCampaign();
            geo.player1.SetActiveCard(new EV_Virulent());
            ZombieMode zombies = new ZombieMode(geo, (s, e) => { });
            // Under the virulent card, every new outbreak opens at the maximum level; int01 is
            // passed as 2.
            zombies.Activate(0, new GenericArgs { int01 = 2 });
            Assert.All(Get<int[]>(zombies, "newOutbreakLevels"), level => Assert.Equal(Constants.GAME_MAXZOMBIELEVEL, level));

            int llamaDone = 0;
            geo.player1.SetActiveCard(new EV_LlamaBomb());
            // Without the milestone the llama phase finishes at once.
            new LLamaMode(geo, (s, e) => llamaDone++).Activate(0, new GenericArgs());
            Assert.Equal(1, llamaDone);

            geo.player1.SetMilestone(MilestoneTypes.VM_LlamaBomb, true);
            // With the milestone it opens a popup and waits, so the callback count stays at 1.
            new LLamaMode(geo, (s, e) => llamaDone++).Activate(0, new GenericArgs());
            Assert.Equal(1, llamaDone);
            Assert.Equal("Popup", game.GetTopscreenName());

            geo.player1.SetActiveCard(new EV_Salad());
            // With a different card the phase finishes at once even though the milestone is set.
            new LLamaMode(geo, (s, e) => llamaDone++).Activate(0, new GenericArgs());
            Assert.Equal(2, llamaDone);
        }

        [Fact]
        public void BackFromACapturedCity_TheNextMercWaitsThereForHire()
        {
            GeoScape geo = NewCampaign();
            int target = Array.FindIndex(geo.Territories, t => !t.IsHumanBase);
            geo.currentAssaultTerritory = target;
            // The map is made dormant and a popup takes the city's place on top; no goodie appears
            // while that mission screen is open.
            geo.SetDormant(true);
            game.AddScreen(new Popup("MISSION", "stands in for the city"));
            Frames(5);
            Assert.Null(geo.Territories[target].goodie1);

            // After the capture, closing the top screen brings the map back, and the next merc is
            // placed on the captured territory with it as the origin.
            geo.Territories[target].HumanCapture();
            game.KillTopScreen();
            Frames(5);

            Goodie goodie = geo.Territories[target].goodie1;
            Assert.NotNull(goodie);
            Assert.Equal(target, goodie.originTerritory);
            Assert.Equal(Faction.human, geo.Territories[target].Owner);
        }
    }
}
