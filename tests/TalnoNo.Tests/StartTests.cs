/*
 * Drives start-up end to end through a ScreenManager given fixed command-line switches. The first
 * run, in an empty settings folder, must stop at NewGameScreen and write the example mod. After
 * NewGameScreen's first button it must reach TitleScreen, with a profile named after the OS user
 * and a saved options file. A second start on the same folder must go straight to TitleScreen, and
 * a mouse move and left press on the last title button must close the window. A separate test
 * checks how Helpers.ParseCommandline matches keys and reads numbers.
 */
using System;
using System.IO;
using SFML.Window;
using Xunit;
using static TalnoNo.Tests.TitleJobsTests;

namespace TalnoNo.Tests
{
    public class StartTests : Settings
    {
        /// <summary>
        /// Asks for an 800x600 window, not fullscreen, with telemetry and the social switch off;
        /// the first test checks the first four of these in Constants right after construction.
        /// </summary>
        static readonly string[] args = { "-width", "800", "-height", "600", "-fullscreen", "0", "-telemetry", "0", "-social", "0" };

        /// <summary>
        /// Makes a new game from args with LoadScreen pushed; the tests then step it frame by frame
        /// with RunUntil and Run.
        /// </summary>
        static ScreenManager Start()
        {
            ScreenManager screenManager = new ScreenManager(args);
            screenManager.AddScreen(new LoadScreen());
            return screenManager;
        }

        [Fact]
        public void FirstRunMakesProfileThenTitle_NextRunShowsTitle_QuitCloses()
        {
            // A fresh folder makes LoadScreen see a first run, and the second start below reuses
            // this same folder.
            string settings = NewSettingsFolder();

            ScreenManager first = Start();
            Assert.Equal(800, Constants.optionsData.VideoWidth);
            Assert.Equal(600, Constants.optionsData.VideoHeight);
            Assert.False(Constants.optionsData.fullscreen);
            Assert.False(Constants.telemetry);
            RunUntil(first, () => first.GetTopscreenName() == "NewGameScreen");
            Assert.True(File.Exists(Path.Combine(settings, "mods", "example_mod", StorageManager.MODFILE)));

            Top<NewGameScreen>(first).menubuttons[0].DoClick(); // "Main menu"
            RunUntil(first, () => first.GetTopscreenName() == "TitleScreen");
            Assert.Equal(Environment.UserName, StorageManager.LoadLatestProfile().name);
            Assert.True(StorageManager.OptionsFileExists());
            first.App.Close();

            // Cleared so the name asserted after the second start can only come from that start's
            // own loading.
            Constants.profileData = null;
            ScreenManager second = Start();
            RunUntil(second, () => second.GetTopscreenName() == "TitleScreen");
            Assert.Equal(Environment.UserName, Constants.profileData.name);

            MenuButton[] buttons = Get<MenuButton[]>(Top<TitleScreen>(second), "menuButtons");
            MenuButton quit = buttons[buttons.Length - 1];
            Assert.Equal("Quit", quit.name);
            Run(second, 30); // the title screen takes input once it is in
            Raise(second, "OnMouseMoved", new MouseMoveEventArgs(quit.PositionX, quit.PositionY));
            Run(second, 1);
            Assert.True(quit.IsHovering);
            Raise(second, "OnMouseButtonPressed", new MouseButtonEventArgs(MouseButton.Left, quit.PositionX, quit.PositionY));
            Run(second, 1);
            Assert.False(second.App.IsOpened());
        }

        [Fact]
        public void CommandLineSwitchesNeedKeyAndNumber()
        {
            int value;
            // The key matches regardless of case ("-X" for "-x") and the value is the next
            // element; a non-number, a missing value, an absent key and a null array each give
            // false.
            Assert.True(Helpers.ParseCommandline(new[] { "-X", "7", "-y", "3" }, "-x", out value));
            Assert.Equal(7, value);
            Assert.False(Helpers.ParseCommandline(new[] { "-width", "wide" }, "-width", out value));
            Assert.False(Helpers.ParseCommandline(new[] { "-width" }, "-width", out value));
            Assert.False(Helpers.ParseCommandline(new[] { "-height", "600" }, "-width", out value));
            Assert.False(Helpers.ParseCommandline(null, "-width", out value));
        }
    }
}
