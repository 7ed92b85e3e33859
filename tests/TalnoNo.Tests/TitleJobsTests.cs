/*
 * Exercises the screens the title screen opens, each test building its own game up to TitleScreen
 * in a new settings folder. RunUntil and Run advance frames at 1/60 s and pump Steam.RunCallbacks.
 * Screens, Top, Get, Set and Call reach private fields and handlers by reflection, so tests can
 * pick rows and answer dialogs without clicking. Raise and Keys feed events to the InputManager's
 * handlers, and PopupTitle reads the newest open popup. Constants (profileData, optionsData,
 * loadedModName, TILESIZE) is shared process-wide, so tests reset what they change before ending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SFML.Window;
using Xunit;

namespace TalnoNo.Tests
{
    /// <summary>
    /// The title screen's jobs through the screens the title screen opens, with a fresh settings
    /// folder and a profile made the way a first run makes it.
    /// </summary>
    public class TitleJobsTests : Settings
    {
        /// <summary>
        /// Builds a first-run game at 1024x768 and presses NewGameScreen's first button to reach
        /// TitleScreen; the Constants resets stop a profile, mod or options left by an earlier test
        /// from leaking in.
        /// </summary>
        internal static ScreenManager StartToTitle()
        {
            string settings = NewSettingsFolder();
            Constants.profileData = null;
            Constants.loadedModName = null;
            Constants.optionsData = new OptionsData();
            ScreenManager screenManager = new ScreenManager(new[] { "-width", "1024", "-height", "768", "-fullscreen", "0", "-telemetry", "0", "-social", "0" });
            screenManager.AddScreen(new LoadScreen());
            RunUntil(screenManager, () => screenManager.GetTopscreenName() == "NewGameScreen");
            Top<NewGameScreen>(screenManager).menubuttons[0].DoClick();
            RunUntil(screenManager, () => screenManager.GetTopscreenName() == "TitleScreen");
            return screenManager;
        }

        /// <summary>
        /// One game for all of a class's tests: started up to the title with a new profile the
        /// first time (and again once it closed or another game took its place), then emptied.
        /// </summary>
        internal static ScreenManager StartOnce(ref ScreenManager shared, string[] args, float frame)
        {
            if (shared == null || Assets.screenManager != shared || !shared.App.IsOpened())
            {
                NewSettingsFolder();
                Constants.profileData = null;
                shared = new ScreenManager(args);
                shared.AddScreen(new LoadScreen());
                // Waits up to 1500 frames of the given length for the first-run screen; unlike
                // RunUntil, reaching it is not asserted.
                for (int i = 0; i < 1500 && shared.GetTopscreenName() != "NewGameScreen"; i++)
                    shared.Update(frame);
            }
            // On a fresh start this finishes the first-run profile the same way StartToTitle does.
            if (shared.GetTopscreenName() == "NewGameScreen")
                Top<NewGameScreen>(shared).menubuttons[0].DoClick();
            // Whether new or reused, the game is handed back with its screens killed and two
            // frames run.
            shared.KillAllScreens();
            for (int i = 0; i < 2; i++)
                shared.Update(frame);
            return shared;
        }

        /// <summary>
        /// Steps up to 1500 frames and fails the test if done is still false after the last check.
        /// From the 62nd frame on, each frame also sleeps 5 ms, so a full run adds about 7.2 s of
        /// real time (1439 × 5 ms).
        /// </summary>
        internal static void RunUntil(ScreenManager screenManager, Func<bool> done)
        {
            for (int i = 0; i < 1500 && !done(); i++)
            {
                screenManager.Update(1 / 60f);
                Steam.RunCallbacks();
                if (i > 60)
                    System.Threading.Thread.Sleep(5);
            }
            Assert.True(done());
        }

        /// <summary>
        /// A fixed count of frames with callbacks, no condition and no sleep, for giving a screen
        /// time to come in or react.
        /// </summary>
        internal static void Run(ScreenManager screenManager, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                screenManager.Update(1 / 60f);
                Steam.RunCallbacks();
            }
        }

        internal static List<Screen> Screens(ScreenManager screenManager)
        {
            // Reads ScreenManager's private screens list; the last element is treated as the
            // topmost screen.
            return (List<Screen>)typeof(ScreenManager).GetField("screens", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screenManager);
        }

        internal static T Top<T>(ScreenManager screenManager) where T : Screen
        {
            List<Screen> screens = Screens(screenManager);
            // Throws when the list is empty or when the top screen is not a T.
            return (T)screens[screens.Count - 1];
        }

        internal static T Open<T>(ScreenManager screenManager, T screen) where T : Screen
        {
            // The 30 frames (half a second) let the screen come in before the test presses its
            // buttons.
            screenManager.AddScreen(screen);
            Run(screenManager, 30);
            return screen;
        }

        internal static T Get<T>(object o, string field)
        {
            // GetField on the runtime type misses private fields declared in a base class, and a
            // wrong name gives a NullReferenceException.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        internal static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(o, value);
        }

        internal static object Call(object o, string method, params object[] args)
        {
            // A name shared by overloads makes GetMethod throw AmbiguousMatchException; most
            // handlers called here take a sender and event args.
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Hands an input event to the InputManager's handler, as the window's event would.
        /// </summary>
        internal static void Raise(ScreenManager screenManager, string handler, EventArgs e)
        {
            // The sender is passed as null, and an exception from the handler arrives wrapped in
            // TargetInvocationException.
            typeof(InputManager).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screenManager.inputmanager, new object[] { null, e });
        }

        /// <summary>
        /// Presses the keys together for a frame, then lets them go.
        /// </summary>
        internal static void Keys(ScreenManager screenManager, params KeyCode[] codes)
        {
            // All presses are raised before the single frame, so combinations such as LControl+F11
            // are down together when input is read.
            foreach (KeyCode code in codes)
                Raise(screenManager, "OnKeyPressed", new KeyEventArgs(code, false, false, false));
            Run(screenManager, 1);
            foreach (KeyCode code in codes)
                Raise(screenManager, "OnKeyReleased", new KeyEventArgs(code, false, false, false));
            Run(screenManager, 1);
        }

        internal static string PopupTitle(ScreenManager screenManager)
        {
            // Popups that are deactivated or fading out are skipped, so one closed earlier in a
            // test can't answer for a new one; null means none is showing.
            Popup popup = Screens(screenManager).OfType<Popup>().LastOrDefault(p => p.State != ScreenState.Deactivated && p.State != ScreenState.TransitionOff);
            return popup == null ? null : Get<string>(popup, "displayTitle");
        }

        [Fact]
        public void GlobalKeys_DebugMenuManifestReloadShowDemoAndFullscreen()
        {
            ScreenManager sm = StartToTitle();
            Keys(sm, KeyCode.LControl, KeyCode.F11);
            Assert.Equal("DebugMenu", sm.GetTopscreenName());

            // F12 reads the loaded mod's manifest again.
            int tileSize = Constants.TILESIZE;
            string manifest = Path.Combine(StorageManager.GetModFullPath("example_mod"), StorageManager.MODFILE);
            string original = File.ReadAllText(manifest);
            // Set by hand so F12 has a mod to reload, and cleared at the end so later tests don't
            // inherit it.
            Constants.loadedModName = "example_mod";
            // Only a line exactly matching the current size changes: with a size of 16, the line
            // TILESIZE 16 becomes TILESIZE 24. If no such line exists, the assert fails.
            File.WriteAllText(manifest, original.Replace("\nTILESIZE " + tileSize + "\n", "\nTILESIZE " + (tileSize + 8) + "\n"));
            Keys(sm, KeyCode.F12);
            Assert.Equal(tileSize + 8, Constants.TILESIZE);
            // Restored and reloaded so the global TILESIZE is back to its value before the next
            // step.
            File.WriteAllText(manifest, original);
            Keys(sm, KeyCode.F12);
            Assert.Equal(tileSize, Constants.TILESIZE);
            Constants.loadedModName = null;

            // Tab held 1.5 s starts the kiosk mode.
            Raise(sm, "OnKeyPressed", new KeyEventArgs(KeyCode.Tab, false, false, false));
            // 80 frames is about 1.33 s at 1/60 s, short of the 1.5 s needed, so the debug menu
            // must still be on top.
            Run(sm, 80);
            Assert.Equal("DebugMenu", sm.GetTopscreenName());
            RunUntil(sm, () => sm.GetTopscreenName() == "PAXLoading");
            // Released so Tab is not left down for the Alt+Enter step.
            Raise(sm, "OnKeyReleased", new KeyEventArgs(KeyCode.Tab, false, false, false));

            // Alt+Enter builds the window again in the other mode.
            object window = sm.App;
            Keys(sm, KeyCode.LAlt, KeyCode.Return);
            // The game started windowed (-fullscreen 0), so the toggle must end in fullscreen on a
            // new window object.
            Assert.True(Constants.optionsData.fullscreen);
            Assert.NotSame(window, sm.App);
            Assert.True(sm.App.IsOpened());
            sm.App.Close();
        }

        [Fact]
        public void OptionsAndPlayers_SavedAndReadBack()
        {
            ScreenManager sm = StartToTitle();
            // Read first so the test flips whatever value the fresh options hold.
            bool colorblind = Constants.optionsData.colorblind;
            OptionsMenu options = Open(sm, new OptionsMenu());
            MenuButton[] buttons = Get<MenuButton[]>(options, "menuButtons");
            ((CheckboxButton)buttons[6]).SetCheck(!colorblind);
            buttons[6].DoClick(); // colour-blind
            ((SliderButton)buttons[1]).SetSliderTransition(25, 100);
            buttons[1].DoClick(); // music volume
            buttons[9].DoClick(); // add/remove players
            Run(sm, 30);
            ControlSetup controls = Top<ControlSetup>(sm);
            // Three adds from the default player count; the assert below expects the count to stop
            // at Constants.MAXPLAYERS.
            controls.menubuttons[0].DoClick(); // add player
            controls.menubuttons[0].DoClick();
            controls.menubuttons[0].DoClick(); // past MAXPLAYERS: refused
            MenuButton[,] mapping = Get<MenuButton[,]>(controls, "mapButtons");
            // The assert below reads this change back as p2_select equal to its default plus one,
            // with p1_select left at its default.
            mapping[1, 0].DoClick(); // player 3's select: next button
            controls.menubuttons[2].DoClick(); // done
            buttons[10].DoClick(); // done
            sm.App.Close();

            // LoadOptions reads from disk, so the changes must be saved by the time the window has
            // closed.
            OptionsData saved = StorageManager.LoadOptions();
            Assert.Equal(!colorblind, saved.colorblind);
            Assert.Equal(25, saved.musicVolume);
            Assert.Equal(Constants.MAXPLAYERS, saved.playerCount);
            Assert.Equal(new OptionsData().p2_select + 1, saved.p2_select);
            Assert.Equal(new OptionsData().p1_select, saved.p1_select);
        }

        [Fact]
        public void Resolution_FromTheListAndCustom()
        {
            ScreenManager sm = StartToTitle();
            ResolutionMenu menu = Open(sm, new ResolutionMenu());
            // Any listed mode with a real width other than the starting 1024, so the click is a
            // real change.
            MenuButton mode = Get<MenuButton[]>(menu, "menuButtons").First(b => b.parameter1 > 0 && b.parameter1 != 1024);
            mode.DoClick();
            Assert.Equal(mode.parameter1, Constants.optionsData.VideoWidth);
            Assert.Equal(mode.parameter2, Constants.optionsData.VideoHeight);
            Assert.Equal((uint)mode.parameter2, sm.App.Height);

            CustomResolution custom = Open(sm, new CustomResolution());
            // The apply at the end saves " 900 " as 900, which shows the spaces are trimmed; here
            // it is the empty height that is refused.
            Get<TextBox>(custom, "widthbox").SetFinalString(" 900 ");
            Get<TextBox>(custom, "heightbox").SetFinalString("");
            Get<MenuButton[]>(custom, "menuButtons")[1].DoClick(); // apply: a field is empty
            Assert.Equal("EMPTY FIELDS", PopupTitle(sm));
            Get<TextBox>(custom, "heightbox").SetFinalString("700");
            // A width of 99999 is refused with INVALID SIZE instead of resizing.
            Get<TextBox>(custom, "widthbox").SetFinalString("99999");
            Get<MenuButton[]>(custom, "menuButtons")[1].DoClick(); // apply: the width is too large
            Assert.Equal("INVALID SIZE", PopupTitle(sm));
            Get<TextBox>(custom, "widthbox").SetFinalString(" 900 ");
            Get<MenuButton[]>(custom, "menuButtons")[1].DoClick();
            // The accepted size both resizes the window and is saved.
            Assert.Equal(700u, sm.App.Height);
            OptionsData saved = StorageManager.LoadOptions();
            Assert.Equal(new[] { 900, 700 }, new[] { saved.VideoWidth, saved.VideoHeight });
            sm.App.Close();
        }

        [Fact]
        public void FileManager_ListsRenamesAndDeletesSaves()
        {
            ScreenManager sm = StartToTitle();
            foreach (string name in new[] { "alpha", "beta" })
                StorageManager.SaveCampaignData(new CampaignData { savefile = name, player = new Player(new bool[Constants.MAXMODIFIERS]) }, Constants.profileData.name);
            FileManager files = Open(sm, new FileManager(null));
            FileButton[] rows = Get<FileButton[]>(files, "fileButtons");
            // Sorted before comparing, because the listing order is not under test.
            Assert.Equal(new[] { "alpha", "beta" }, rows.Select(r => r.name).OrderBy(n => n).ToArray());

            int alpha = Array.FindIndex(rows, r => r.name == "alpha");
            // The handlers act on selectedFile, which is set here instead of clicking a row.
            Set(files, "selectedFile", alpha);
            Call(files, "OnRenameFile", files, new GenericArgs { string01 = "beta" }); // taken: refused
            Assert.Equal("FILE ERROR", PopupTitle(sm));
            // The earlier attempt was refused, so alpha still exists and is the file renamed here.
            Call(files, "OnRenameFile", files, new GenericArgs { string01 = "gamma" });
            string dir = Path.GetDirectoryName(rows[alpha].fullpath);
            Assert.True(File.Exists(Path.Combine(dir, "gamma" + StorageManager.SAVESUFFIX)));
            Assert.False(File.Exists(Path.Combine(dir, "alpha" + StorageManager.SAVESUFFIX)));
            // The same row object now carries the new name.
            Assert.Equal("gamma", rows[alpha].name);

            // Deletes the still-selected row, now gamma; fileButtons is read again because the
            // field ends up holding one row.
            Call(files, "OnClickDelete", null, EventArgs.Empty);
            Assert.Equal(new[] { "beta" }, StorageManager.GetCleanCampaignNames(StorageManager.GetCampaignArray(Constants.profileData.name), Constants.profileData.name));
            Assert.Single(Get<FileButton[]>(files, "fileButtons"));
            sm.App.Close();
        }

        [Fact]
        public void ProfileManager_MakesChoosesAndDeletesProfiles()
        {
            ScreenManager sm = StartToTitle();
            string first = Constants.profileData.name;
            bool done = false;
            // The callback only records that choosing a profile handed control back.
            ProfileManager profiles = Open(sm, new ProfileManager((s, e) => done = true));

            // Surrounding spaces and the slash are dropped to give Second, which becomes the
            // current profile at once.
            Call(profiles, "OnNewProfileName", null, new GenericArgs { string01 = " Second/ " });
            Assert.Equal("Second", Constants.profileData.name);
            Call(profiles, "OnNewProfileName", null, new GenericArgs { string01 = "second" }); // same name, other case
            Assert.Equal("PROFILE EXISTS", PopupTitle(sm));

            // Read once after Second exists and used for both lookups below.
            string[] names = StorageManager.GetProfileNames();
            Set(profiles, "selectedIndex", Array.IndexOf(names, "Second"));
            Call(profiles, "OnClickDelete", null, EventArgs.Empty); // the one in use
            Assert.Equal("PROFILE IN USE", PopupTitle(sm));

            Set(profiles, "selectedIndex", Array.IndexOf(names, first));
            // Choosing switches Constants.profileData, fires the callback and makes that profile
            // the latest on disk.
            Call(profiles, "OnClickChoose", null, EventArgs.Empty);
            Assert.Equal(first, Constants.profileData.name);
            Assert.True(done);
            Assert.Equal(first, StorageManager.LoadLatestProfile().name);

            profiles = Open(sm, new ProfileManager(null));
            Set(profiles, "selectedIndex", Array.IndexOf(StorageManager.GetProfileNames(), "Second"));
            // Calling the confirm handler directly stands in for answering yes; Second is no
            // longer in use and goes.
            Call(profiles, "OnConfirmDelete", null, EventArgs.Empty);
            Assert.Equal(new[] { first }, StorageManager.GetProfileNames());
            sm.App.Close();
        }

        [Fact]
        public void Mods_NewActivateDiffAndDelete()
        {
            ScreenManager sm = StartToTitle();
            int tileSize = Constants.TILESIZE;
            ModManager mods = Open(sm, new ModManager());
            // The mod folder becomes big_tiles: outer spaces and the '!' dropped, the inner space
            // turned into an underscore.
            Call(mods, "OnSelectModName", null, new GenericArgs { string01 = " big tiles! " });
            string folder = StorageManager.GetModFullPath("big_tiles");
            string manifest = File.ReadAllText(Path.Combine(folder, StorageManager.MODFILE));
            Assert.StartsWith("NAME big_tiles\nAUTHOR " + Constants.profileData.name, manifest);
            // The copy gets a TILESIZE 8 larger plus a key, ONLYINMOD, that example_mod lacks,
            // which is used by the diff check.
            File.WriteAllText(Path.Combine(folder, StorageManager.MODFILE), manifest.Replace("\nTILESIZE " + tileSize + "\n", "\nTILESIZE " + (tileSize + 8) + "\n") + "\nONLYINMOD 1\n");
            // Closed and opened again so the new manager lists the mods from disk.
            mods.ExitScreen();
            Run(sm, 30);

            mods = Open(sm, new ModManager());
            ModEntry[] entries = Get<ModEntry[]>(mods, "modEntries");
            Assert.Equal(new[] { "big_tiles", "example_mod" }, entries.Select(m => m.name).ToArray());
            Set(mods, "selectedIndex", 0);
            Keys(sm, KeyCode.E); // edit: no program opens a .txt file here
            Assert.Equal("ERROR", PopupTitle(sm));
            // Activating loads the manifest, so TILESIZE takes the mod's value.
            Call(mods, "OnClickDone", null, EventArgs.Empty); // activate
            Assert.Equal(tileSize + 8, Constants.TILESIZE);
            Assert.Equal("big_tiles", Constants.loadedModName);

            DiffViewer diff = Open(sm, new DiffViewer(Constants.loadedModName));
            // displayValues stays null until the diff is ready, so the test waits for it.
            RunUntil(sm, () => Get<object>(diff, "displayValues") != null);
            // The diff lists the values the mod changes from the example mod; keys only the mod has are left out.
            var values = ((System.Collections.IList)Get<object>(diff, "displayValues")).Cast<object>().ToList();
            // AUTHOR and NAME count as changes because they differ from example_mod's.
            Assert.Equal(new[] { "AUTHOR", "NAME", "TILESIZE" }, values.Select(v => Get<string>(v, "key")).OrderBy(k => k).ToArray());
            diff.ExitScreen();

            mods = Open(sm, new ModManager());
            // The active mod is the first entry, big_tiles.
            Assert.Equal(0, Get<int>(mods, "activeIndex"));
            Set(mods, "selectedIndex", 0);
            Call(mods, "HandleDoubleClick"); // double click on the active mod unloads it
            // Unloading restores the default TILESIZE.
            Assert.Equal(tileSize, Constants.TILESIZE);
            Assert.Null(Constants.loadedModName);
            // Set again before deleting so the handler acts on big_tiles.
            Set(mods, "selectedIndex", 0);
            Call(mods, "OnClickDelete", null, EventArgs.Empty);
            // 30 frames let the confirmation popup come in before its OnOK is called.
            Run(sm, 30);
            Call(Screens(sm).OfType<YesNoPopup>().Last(), "OnOK", null, EventArgs.Empty); // yes
            Assert.False(Directory.Exists(folder));
            sm.App.Close();
        }

        [Fact]
        public void ExtrasMoreGamesCreditsAndShowDemo_OpenTheirScreens()
        {
            ScreenManager sm = StartToTitle();
            ExtrasScreen extras = Open(sm, new ExtrasScreen());
            // The extras buttons push their screens with no frames run in between.
            extras.menubuttons[0].DoClick();
            Assert.IsType<VersionHistoryScreen>(Screens(sm).Last());
            extras.menubuttons[1].DoClick();
            Assert.IsType<DevnotesScreen>(Screens(sm).Last());

            MoreGamesScreen moreGames = Open(sm, new MoreGamesScreen());
            moreGames.menubuttons[0].DoClick(); // no browser here: the address in a popup
            Assert.Equal(Resources.TeltavelSite, PopupTitle(sm));

            Credits credits = Open(sm, new Credits());
            // With quarter-second frames, 200 of them give 50 s of game time for the credits to
            // finish.
            for (int i = 0; i < 200 && Screens(sm).Contains(credits); i++)
                sm.Update(0.25f); // the lines scroll by, then the credits close themselves
            Assert.DoesNotContain(credits, Screens(sm));

            // ShowDemo on: the title's demo button leads through PAXLoading into a fresh campaign.
            Constants.optionsData.IsPaxDemo = true;
            sm.KillAllScreens();
            // A new TitleScreen is opened after the demo flag is set.
            TitleScreen title = Open(sm, new TitleScreen());
            Get<MenuButton>(title, "paxButton").DoClick();
            RunUntil(sm, () => sm.GetTopscreenName() == "GeoScape");
            // Reset so later tests don't start in demo mode.
            Constants.optionsData.IsPaxDemo = false;
            sm.App.Close();
        }

        [Fact]
        public void DebugMenuTools_OpenThroughItsButtons()
        {
            ScreenManager sm = StartToTitle();
            DebugMenu debug = Open(sm, new DebugMenu());
            // Single fails when a name is absent or repeated.
            Func<string, MenuButton> button = name => Get<MenuButton[]>(debug, "buttons").Single(b => b.name == name);

            button("comic file listing").DoClick();
            Assert.Contains("intro.txt", Get<string[]>(debug, "comicfilenames"));
            button("TeltavelComic").DoClick();
            NameCustomizer comicName = Top<NameCustomizer>(sm);
            // The comic is named without its .txt.
            Get<TextBox>(comicName, "textBox").SetFinalString("intro");
            Call(comicName, "OnOK", null, EventArgs.Empty);
            // Checked right after OnOK, while the comic is still coming in.
            Assert.Equal(ScreenState.TransitionOn, Assert.IsType<ComicScreen>(Screens(sm).Last()).State);
            button("font viewer").DoClick();
            Assert.IsType<FontViewer>(Screens(sm).Last());
            button("input test").DoClick();
            Assert.IsType<InputViewer>(Screens(sm).Last());
            button("imagepopup test").DoClick();
            Assert.Equal("TERRITORY CAPTURED!", PopupTitle(sm));
            button("zedpedia test").DoClick();
            Zedpedia zedpedia = Assert.IsType<Zedpedia>(Screens(sm).Last());
            // One entry per .zep file under content/zedpedia in the working directory that
            // Settings sets.
            Assert.Equal(Directory.GetFiles(Path.Combine("content", "zedpedia"), "*.zep").Length, Get<ZedpediaEntry[]>(zedpedia, "entries").Length);

            int tileSize = Constants.TILESIZE;
            // TILESIZE is changed by hand so the reload's effect is visible.
            Constants.TILESIZE = tileSize + 8;
            button("reload Manifest file").DoClick(); // no mod loaded: the defaults
            Assert.Equal(tileSize, Constants.TILESIZE);

            // The culler deletes the files in ./modculler that change at most one value of the example mod.
            string example = File.ReadAllText(Path.Combine(StorageManager.GetModFullPath("example_mod"), StorageManager.MODFILE));
            Directory.CreateDirectory("modculler");
            // one.txt differs from example_mod only in NAME (one value), so it is deleted; two.txt
            // also changes TILESIZE (two values), so it stays.
            File.WriteAllText(Path.Combine("modculler", "one.txt"), example.Replace("NAME example_mod", "NAME one"));
            File.WriteAllText(Path.Combine("modculler", "two.txt"), example.Replace("NAME example_mod", "NAME two").Replace("\nTILESIZE " + tileSize + "\n", "\nTILESIZE 24\n"));
            button("Mod culler").DoClick();
            Assert.Equal(new[] { "two.txt" }, Directory.GetFiles("modculler").Select(Path.GetFileName).ToArray());
            // Removed so no folder is left in the working directory.
            Directory.Delete("modculler", true);

            button("Toggle ShowDemo mode").DoClick();
            Assert.True(Constants.optionsData.IsPaxDemo);
            Run(sm, 2);
            // The title is on top two frames after the toggle.
            Assert.Equal("TitleScreen", sm.GetTopscreenName());
            Constants.optionsData.IsPaxDemo = false;
            sm.App.Close();
        }

        [Fact]
        public void MultiplayerBeta_CreatesJoinsAndLeavesALobby_ThenFindsNone()
        {
            ScreenManager sm = StartToTitle();
            Open(sm, new DebugMenu());
            MenuButton multiplayer = Get<MenuButton[]>(Top<DebugMenu>(sm), "buttons").Single(b => b.name == "Multiplayer Beta");
            multiplayer.DoClick();
            Run(sm, 30);
            MultiplayerMenu menu = Top<MultiplayerMenu>(sm);
            Get<MenuButton[]>(menu, "buttons")[1].DoClick(); // create lobby
            RunUntil(sm, () => sm.GetTopscreenName() == "LobbyScreen");
            LobbyScreen lobby = Top<LobbyScreen>(sm);
            // For the new lobby's id the count is 1, and it drops to 0 once the lobby is left
            // below.
            Assert.Equal(1, Steam.GetLobbyCount(lobby.LobbyID));
            Get<MenuButton[]>(lobby, "buttons")[0].DoClick(); // invite page: no overlay here, nothing opens
            Run(sm, 1);
            // The invite button leaves the same lobby on top.
            Assert.Same(lobby, Top<LobbyScreen>(sm));
            MenuButton member = Get<MenuButton[]>(lobby, "friendButtons").Single();
            // The only member row is the local user.
            Assert.Equal(Environment.UserName, member.name);
            member.DoClick(); // the member's page: no overlay here
            Assert.Equal("PROFILE ERROR", PopupTitle(sm));

            menu = Open(sm, new MultiplayerMenu());
            Get<MenuButton[]>(menu, "buttons")[0].DoClick(); // find: joins the lobby made above
            // Waits for a LobbyScreen other than the first, so the join has pushed a screen of its
            // own.
            RunUntil(sm, () => sm.GetTopscreenName() == "LobbyScreen" && Top<LobbyScreen>(sm) != lobby);
            lobby = Top<LobbyScreen>(sm);
            Assert.Equal(1, Steam.GetLobbyCount(lobby.LobbyID));
            Get<MenuButton[]>(lobby, "buttons")[1].DoClick(); // exit lobby
            // The count reads 0 straight after the exit click, with no frames run.
            Assert.Equal(0, Steam.GetLobbyCount(lobby.LobbyID));

            menu = Open(sm, new MultiplayerMenu());
            Get<MenuButton[]>(menu, "buttons")[0].DoClick(); // find
            // With the lobby gone, the search ends in NO GAMES FOUND.
            RunUntil(sm, () => PopupTitle(sm) == "NO GAMES FOUND");
            sm.App.Close();
        }
    }
}
