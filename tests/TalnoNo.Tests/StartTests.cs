using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SFML.Window;
using Xunit;

namespace TalnoNo.Tests
{
    public class StartTests : Settings
    {
        static readonly string[] args = { "-width", "800", "-height", "600", "-fullscreen", "0", "-telemetry", "0", "-social", "0" };

        static ScreenManager Start()
        {
            ScreenManager screenManager = new ScreenManager(args);
            screenManager.AddScreen(new LoadScreen());
            return screenManager;
        }

        static void RunUntil(ScreenManager screenManager, string screen)
        {
            for (int i = 0; i < 1500 && screenManager.GetTopscreenName() != screen; i++)
                screenManager.Update(1 / 60f);
            Assert.Equal(screen, screenManager.GetTopscreenName());
        }

        static T Top<T>(ScreenManager screenManager) where T : Screen
        {
            List<Screen> screens = (List<Screen>)typeof(ScreenManager).GetField("screens", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screenManager);
            return (T)screens[screens.Count - 1];
        }

        [Fact]
        public void FirstRunMakesProfileThenTitle_NextRunShowsTitle_QuitCloses()
        {
            string settings = NewSettingsFolder();

            ScreenManager first = Start();
            Assert.Equal(800, Constants.optionsData.VideoWidth);
            Assert.Equal(600, Constants.optionsData.VideoHeight);
            Assert.False(Constants.optionsData.fullscreen);
            Assert.False(Constants.telemetry);
            RunUntil(first, "NewGameScreen");
            Assert.True(File.Exists(Path.Combine(settings, "mods", "example_mod", StorageManager.MODFILE)));

            Top<NewGameScreen>(first).menubuttons[0].DoClick(); // "Main menu"
            RunUntil(first, "TitleScreen");
            Assert.Equal(Environment.UserName, StorageManager.LoadLatestProfile().name);
            Assert.True(StorageManager.OptionsFileExists());
            first.App.Close();

            Constants.profileData = null;
            ScreenManager second = Start();
            RunUntil(second, "TitleScreen");
            Assert.Equal(Environment.UserName, Constants.profileData.name);

            MenuButton[] buttons = (MenuButton[])typeof(TitleScreen).GetField("menuButtons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Top<TitleScreen>(second));
            MenuButton quit = buttons[buttons.Length - 1];
            Assert.Equal("Quit", quit.name);
            TitleJobsTests.Run(second, 30); // the title screen takes input once it is in
            TitleJobsTests.Raise(second, "OnMouseMoved", new MouseMoveEventArgs(quit.PositionX, quit.PositionY));
            TitleJobsTests.Run(second, 1);
            Assert.True(quit.IsHovering);
            TitleJobsTests.Raise(second, "OnMouseButtonPressed", new MouseButtonEventArgs(MouseButton.Left, quit.PositionX, quit.PositionY));
            TitleJobsTests.Run(second, 1);
            Assert.False(second.App.IsOpened());
        }

        [Fact]
        public void CommandLineSwitchesNeedKeyAndNumber()
        {
            int value;
            Assert.True(Helpers.ParseCommandline(new[] { "-X", "7", "-y", "3" }, "-x", out value));
            Assert.Equal(7, value);
            Assert.False(Helpers.ParseCommandline(new[] { "-width", "wide" }, "-width", out value));
            Assert.False(Helpers.ParseCommandline(new[] { "-width" }, "-width", out value));
            Assert.False(Helpers.ParseCommandline(new[] { "-height", "600" }, "-width", out value));
            Assert.False(Helpers.ParseCommandline(null, "-width", out value));
        }
    }
}
