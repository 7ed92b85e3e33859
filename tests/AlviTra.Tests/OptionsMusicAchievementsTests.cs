/*
 * Runs the game once inside a test fixture and drives it with scripted key taps through Options,
 * the help pages, Credits, a won level and a final Options visit that quits. OptionsSession points
 * the web proxy at a LoopbackListener, runs OptionsGame inside ProgramFolder.Run, then waits for
 * the metrics upload and the saved achievements file and reloads achievements as a new start
 * would. OptionsGame keeps a queue of (condition, action) steps: each Update runs the head step
 * once its condition holds, and a tap's key is released on the following frame. The tests then
 * only assert on the fields the session recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Logic.Metrics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Shared.GUI2D;
using Shared.Input;
using Shared.Utils;
using Syrovio;
using SyrovioFrontend;
using SyrovioSetupInfo;
using Xunit;

// The game sessions share the process-wide settings folder, singletons and media player: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlviTra.Tests
{
    /// <summary>
    /// Answers one HTTP request on a free loopback port (the program's metrics upload, reached with
    /// this listener as its web proxy) and keeps what it received.
    /// </summary>
    public class LoopbackListener
    {
        /// <summary>
        /// Port 0 makes the system pick a free loopback port; Port reads the chosen one back from
        /// the bound endpoint.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// RequestLine and Body are written by the serving thread, and Received is set only after
        /// both are filled, so readers should wait on Received first.
        /// </summary>
        public string RequestLine;
        public string Body;
        public readonly ManualResetEvent Received = new ManualResetEvent(false);

        /// <summary>
        /// Only meaningful after listener.Start in the constructor has bound the socket.
        /// </summary>
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public LoopbackListener()
        {
            // Started before the thread and before the constructor returns, so OptionsSession can
            // build the proxy URL from Port straight away.
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Accepts a single connection and then stops the listener, so only the first request is
        /// captured.
        /// </summary>
        void Serve()
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.GetEncoding(28591));
                RequestLine = reader.ReadLine();
                int length = 0;
                // The header block ends at the first empty line; a null line from a closed
                // connection also ends the loop.
                for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                {
                    // "Content-Length:" is 15 characters long, so Substring(15) leaves the value,
                    // e.g. " 512", which Trim and Parse turn into 512.
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(line.Substring(15).Trim());
                    // A client that sends Expect waits for an interim 100 Continue before sending
                    // the body; the 25 bytes written are exactly the length of that reply string.
                    if (line.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase))
                        stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
                }
                char[] body = new char[length];
                // Read can return fewer characters than asked for, so it loops until length are
                // in; with no Content-Length header the body stays empty.
                for (int read = 0; read < length; )
                    read += reader.Read(body, read, length - read);
                Body = new string(body);
                byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nOK");
                stream.Write(answer, 0, answer.Length);
                // Set last, after the answer is written, so a waiter sees the complete request.
                Received.Set();
            }
            listener.Stop();
        }
    }

    /// <summary>
    /// One run of the game as Program.Main starts it, with a fresh settings folder, played with key
    /// taps: Options (every setting changed with the arrow keys, a new resolution, Menu on the
    /// graphics notice), the three How to Play pages, Credits, then level 1, whose song is ended
    /// and which is won the way the canvas reports a covered area; back to Options, whose graphics
    /// notice ends the program with Quit.
    /// </summary>
    public class OptionsSession : IDisposable
    {
        /// <summary>
        /// A new folder per session, later used as XDG_CONFIG_HOME, so the game starts with no
        /// saved settings.
        /// </summary>
        public readonly string ConfigFolder = Path.Combine(Path.GetTempPath(), "alvitra-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Created as a field initializer, so it is already listening when the constructor reads
        /// its Port.
        /// </summary>
        public readonly LoopbackListener Metrics = new LoopbackListener();
        /// <summary>
        /// Each frontend screen type in the order shown, with consecutive repeats of the same type
        /// collapsed to one entry.
        /// </summary>
        public readonly List<Type> Screens = new List<Type>();
        public string[] OptionsShown;
        public OptionsInfo OptionsReadBack;
        public int[] GraphicsReadBack;
        public bool FolderCreatedByOptions;
        public List<string> HelpPagesShown = new List<string>();
        public List<string> HelpPagesInLevelData = new List<string>();
        public MusicSelector.MusicType MenuMusic, LevelMusic;
        public float PlayerVolumeAfterOptions;
        public Song SongAfterEnd;
        public List<Song> InGameSongs;
        public MediaState StateAfterEnd;
        public bool AchievedInMemory;
        public bool AchievedAfterRestart;
        public string AchievementsFile;
        /// <summary>
        /// Set when the frame limit ended the run; fields for steps not reached stay at their
        /// defaults.
        /// </summary>
        public bool TimedOut;

        public OptionsSession()
        {
            // The previous proxy is kept and put back in the finally block, so later requests in
            // the process are not routed to the listener.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Metrics.Port);
            try
            {
                // Mono's application-data folder: a new user's, with no AlviTra folder yet.
                ProgramFolder.Run(ConfigFolder, () =>
                {
                    using (OptionsGame game = new OptionsGame(this))
                        game.Run();
                    // Waits up to 10 seconds for the upload; the outcome is not checked here, the
                    // tests inspect RequestLine and Body.
                    Metrics.Received.WaitOne(10000);
                    AchievementsFile = Path.Combine(ConfigFolder, "AlviTra", "Achievements.xml");
                    // Polls at most 100 times with 50 ms pauses, about 5 seconds, until the file
                    // exists and mentions ScreenCleared.
                    for (int i = 0; i < 100 && !(File.Exists(AchievementsFile) && File.ReadAllText(AchievementsFile).Contains("ScreenCleared")); ++i)
                        Thread.Sleep(50);
                    // The next start: a new manager reads the saved achievements.
                    AchievementsManager.Create();
                    // AchievementsReady is tested first, so the indexer is only read when the
                    // manager reports it has loaded.
                    AchievedAfterRestart = AchievementsManager.Instance.AchievementsReady && AchievementsManager.Instance[AchievementType.ScreenCleared].IsAchieved;
                    AchievementsManager.Destroy();
                });
            }
            finally
            {
                // Resets the static graphics settings to 1280x720 and High even if the run throws,
                // so another session starts from the same values.
                Graphics.GraphicsSettings.ScreenResolutionX = 1280;
                Graphics.GraphicsSettings.ScreenResolutionY = 720;
                Graphics.GraphicsSettings.GraphicsDetailLevel = Graphics.GraphicsDetail.High;
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        /// <summary>
        /// Removes the session's settings folder and all its contents once the fixture is disposed.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(ConfigFolder))
                Directory.Delete(ConfigFolder, true);
        }
    }

    class OptionsGame : Syrovio.Syrovio
    {
        /// <summary>
        /// Keyboard's non-public static SetKey, called with true when a tap starts and with false
        /// on the following frame.
        /// </summary>
        static readonly MethodInfo setKey = typeof(Keyboard).GetMethod("SetKey", BindingFlags.Static | BindingFlags.NonPublic);
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        readonly OptionsSession session;
        /// <summary>
        /// Steps run strictly in order: a later step never runs before the head's condition has
        /// held and its action has run.
        /// </summary>
        readonly Queue<KeyValuePair<Func<bool>, Action>> script = new Queue<KeyValuePair<Func<bool>, Action>>();
        /// <summary>
        /// The key pressed in the last frame; the next Update releases it and does nothing else, so
        /// every tap lasts one frame.
        /// </summary>
        Keys? held;
        /// <summary>
        /// Counts Update calls for the 6000-frame limit.
        /// </summary>
        int frames;

        public OptionsGame(OptionsSession session)
        {
            this.session = session;
            On<CompanyLogoScreen>(Keys.Space);
            On<InitialScreen>(Keys.Enter);
            // Each On entry waits for its own screen type, so Down, Down, Enter here only proceed
            // while MainMenuScreen is current.
            On<MainMenuScreen>(Keys.Down, Keys.Down, Keys.Enter);
            // FX 100 -> 90, music 50 -> 60, tips -> Never, difficulty -> Hard, detail -> Medium,
            // resolution 1280x720 -> 1280x960; Esc leaves.
            On<OptionsScreen>(Keys.Left, Keys.Down, Keys.Right, Keys.Down, Keys.Left, Keys.Down, Keys.Right,
                              Keys.Down, Keys.Left, Keys.Down, Keys.Right, Keys.Escape);
            // Right moves off the notice's first choice before Enter; at the end of the script
            // Enter alone selects Quit.
            On<GraphicsSettingsChangedMsgScreen>(Keys.Right, Keys.Enter);
            // Runs when the main menu shows again after the notice, once the settings have been
            // saved.
            Do<MainMenuScreen>(ReadBackSettings);
            On<MainMenuScreen>(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
            On<HelpScreen>(Keys.Enter);
            On<HelpScreen2>(Keys.Enter);
            // The page is read before each Enter and before the Esc, so both enemy pages are
            // recorded.
            Do<HelpEnemiesScreen>(ReadHelpPage);
            On<HelpEnemiesScreen>(Keys.Enter);
            Do<HelpEnemiesScreen>(ReadHelpPage);
            On<HelpEnemiesScreen>(Keys.Escape);
            On<MainMenuScreen>(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
            On<CreditsScreen>(Keys.Escape);
            // Read on the main menu after Credits, before the level starts its own music.
            Do<MainMenuScreen>(() => session.MenuMusic = MusicSelector.Instance.CurrentMusicType);
            On<MainMenuScreen>(Keys.Enter);
            On<LevelSelectScreen>(Keys.Enter);
            On<MapSelectScreen>(Keys.Enter);
            // Before the level reaches Playing, Update taps Enter by itself; this step fires once
            // Playing is reached.
            OnLevel(SyrovioGame.InGameUI.State.Playing, EndSongAndWin);
            // The first Esc skips the score count, the second leaves.
            OnLevel(SyrovioGame.InGameUI.State.Finished, () => Tap(Keys.Escape));
            OnLevel(SyrovioGame.InGameUI.State.Finished, () => Tap(Keys.Escape));
            On<MapSelectScreen>(Keys.Escape);
            On<LevelSelectScreen>(Keys.Escape);
            // Read on the menu after leaving the level, while the same achievements manager is
            // still loaded.
            Do<MainMenuScreen>(() => session.AchievedInMemory = AchievementsManager.Instance[AchievementType.ScreenCleared].IsAchieved);
            // The resolution back to 1280x720, and Quit on the graphics notice ends the program.
            On<MainMenuScreen>(Keys.Down, Keys.Down, Keys.Enter);
            // From the FX box, five Downs reach the sixth box, the resolution, and Left returns it
            // from 1280x960 to 1280x720.
            On<OptionsScreen>(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Left, Keys.Escape);
            On<GraphicsSettingsChangedMsgScreen>(Keys.Enter);
            On<GoodByeScreen>(Keys.Space);
        }

        /// <summary>
        /// Null while the active state is not the frontend.
        /// </summary>
        SyrovioFrontendState Frontend { get { return StateMachine.ActiveState as SyrovioFrontendState; } }
        /// <summary>
        /// Null while the active state is not a level.
        /// </summary>
        SyrovioGame.SyrovioGameState Level { get { return StateMachine.ActiveState as SyrovioGame.SyrovioGameState; } }

        void On<T>(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                // Each step's closure captures its own key.
                Keys k = key;
                Do<T>(() => Tap(k));
            }
        }

        void Do<T>(Action action)
        {
            // Compares exact types, so a screen deriving from T does not satisfy the step.
            script.Enqueue(new KeyValuePair<Func<bool>, Action>(() => Frontend != null && Frontend.CurrentScreen.GetType() == typeof(T), action));
        }

        void OnLevel(SyrovioGame.InGameUI.State state, Action action)
        {
            // Both Level and Level.Game must be non-null before InGameUI is read.
            script.Enqueue(new KeyValuePair<Func<bool>, Action>(() => Level != null && Level.Game != null && Level.Game.InGameUI.CurrentState == state, action));
        }

        void Tap(Keys key)
        {
            // Only presses the key; the release happens at the start of the next Update.
            setKey.Invoke(null, new object[] { key, true });
            held = key;
        }

        void ReadBackSettings()
        {
            // Reads private fields by reflection, so these names must match the fields in
            // SyrovioFrontendState and OptionsScreen.
            OptionsScreen options = (OptionsScreen)typeof(SyrovioFrontendState).GetField("optionsScreen", Private).GetValue(Frontend);
            List<string> shown = new List<string>();
            // The order here is the order the test's expected array uses.
            foreach (string box in new[] { "fxVolume", "musicVolume", "tipsOptions", "difficultyLevel", "graphicsSettings", "screenResolution" })
                shown.Add(((ComboBox)typeof(OptionsScreen).GetField(box, Private).GetValue(options)).SelectedElement);
            session.OptionsShown = shown.ToArray();
            // The music box was set to 60, and the test expects the player volume 0.6 here.
            session.PlayerVolumeAfterOptions = MediaPlayer.Volume;
            // What the next start reads: the options when the user is set up, the graphics settings in Main.
            UserInfo user = new UserInfo(InputType.Keyboard);
            user.LoadUserData();
            session.OptionsReadBack = user.Options;
            // Y is cleared before reloading, so a read-back of 960 can only come from the saved
            // settings and not from the value still in memory.
            Graphics.GraphicsSettings.ScreenResolutionY = 0;
            Graphics.GraphicsSettings.LoadGraphicsSettings();
            session.GraphicsReadBack = new[] { (int)Graphics.GraphicsSettings.GraphicsDetailLevel,
                Graphics.GraphicsSettings.ScreenResolutionX, Graphics.GraphicsSettings.ScreenResolutionY };
        }

        void ReadHelpPage()
        {
            // Collected on the first call only, from every level whose help screen is marked to
            // show.
            if (session.HelpPagesInLevelData.Count == 0)
                foreach (LevelDesc level in LevelManager.Instance.GameLevels)
                    if (level.HelpScreenDesc.ShowHelpScreen)
                        session.HelpPagesInLevelData.Add(level.HelpScreenDesc.Line1);
            object screen = Frontend.CurrentScreen;
            // The text of the private line1 label on the current help page.
            session.HelpPagesShown.Add(((ShadowTextLabel)typeof(HelpEnemiesScreen).GetField("line1", Private).GetValue(screen)).Text);
        }

        void EndSongAndWin()
        {
            session.LevelMusic = MusicSelector.Instance.CurrentMusicType;
            // The song ends (the player stops it, as at the end of its length): the next one starts.
            session.InGameSongs = new List<Song>(MusicSelector.Instance.InGameSongs);
            // The test expects the state read straight after Stop to be Playing again, with a song
            // from InGameSongs.
            MediaPlayer.Stop();
            session.StateAfterEnd = MediaPlayer.State;
            // The song held in MediaPlayer's non-public static song field.
            session.SongAfterEnd = (Song)typeof(MediaPlayer).GetField("song", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // The canvas reports the area covered: the level is won.
            Level.Game.InGameUI.OnGameFinishedEvent(Level.Game.Canvas);
        }

        protected override void Update(GameTime gameTime)
        {
            // A release frame runs no script step.
            if (held.HasValue)
            {
                setKey.Invoke(null, new object[] { held.Value, false });
                held = null;
            }
            else if (StateMachine != null && !StateMachine.Loading && StateMachine.ActiveState != null)
            {
                if (Frontend != null)
                {
                    Type screen = Frontend.CurrentScreen.GetType();
                    // A screen is appended only when it differs from the last one recorded.
                    if (session.Screens.Count == 0 || session.Screens[session.Screens.Count - 1] != screen)
                        session.Screens.Add(screen);
                }
                // Only the head of the queue is checked; its action runs once and is removed.
                if (script.Count > 0 && script.Peek().Key())
                    script.Dequeue().Value();
                else if (Level != null && Level.Game != null && Level.Game.InGameUI.CurrentState < SyrovioGame.InGameUI.State.Playing)
                    Tap(Keys.Enter); // through the level's help screens to "Press Enter to Start"
            }

            // Runs after the key is set, so the game reads the tap in this same frame.
            base.Update(gameTime);

            // After 6000 Update calls the game quits and TimedOut records that the script did not
            // finish.
            if (++frames > 6000 && StateMachine != null)
            {
                session.TimedOut = true;
                Quit();
            }
        }
    }

    /// <summary>
    /// All tests share one OptionsSession, so the game runs once, in the fixture's constructor, and
    /// the tests only read its results.
    /// </summary>
    public class OptionsMusicAchievementsTests : IClassFixture<OptionsSession>
    {
        readonly OptionsSession session;

        public OptionsMusicAchievementsTests(OptionsSession session) { this.session = session; }

        [Fact]
        public void OptionsChangedWithTheArrowKeysAreSavedInANewFolderAndReadBack()
        {
            Assert.False(session.TimedOut);
            // Same order as the boxes read in ReadBackSettings.
            Assert.Equal(new[] { "90", "60", "Never", "Hard", "Medium", "1280x960" }, session.OptionsShown);
            Assert.Contains(typeof(GraphicsSettingsChangedMsgScreen), session.Screens);
            OptionsInfo options = session.OptionsReadBack;
            Assert.Equal(new object[] { 90f, 60f, TipsShowingOptions.Never, GameDifficulty.Hard },
                         new object[] { options.FXVolume, options.MusicVolume, options.TipsShowing, options.Difficulty });
            Assert.Equal(new[] { (int)Graphics.GraphicsDetail.Medium, 1280, 960 }, session.GraphicsReadBack);
            // The notice's Menu goes back to the main menu, its Quit to the good-bye and the end.
            Assert.Equal(new[] { typeof(GraphicsSettingsChangedMsgScreen), typeof(MainMenuScreen) },
                         session.Screens.GetRange(session.Screens.IndexOf(typeof(GraphicsSettingsChangedMsgScreen)), 2));
            // The last two recorded screens: the second notice, then the good-bye screen.
            Assert.Equal(new[] { typeof(GraphicsSettingsChangedMsgScreen), typeof(GoodByeScreen) },
                         session.Screens.GetRange(session.Screens.Count - 2, 2));
        }

        [Fact]
        public void HowToPlayPagesThroughTheHelpOfEveryLevelMarkedToShow()
        {
            // Level 1 and Level 10 are marked to show: Enter pages from the first to the second.
            Assert.Equal(session.HelpPagesInLevelData.GetRange(0, 2), session.HelpPagesShown);
            // Credits is reached from the main menu after the help pages.
            Assert.Contains(typeof(CreditsScreen), session.Screens);
        }

        [Fact]
        public void MusicIsTheFrontendsInMenusTheLevelsInALevelFollowsTheVolumeAndGoesOnWhenASongEnds()
        {
            Assert.Equal(MusicSelector.MusicType.FrontendMusic, session.MenuMusic);
            Assert.Equal(MusicSelector.MusicType.InGameMusic, session.LevelMusic);
            Assert.Equal(0.6f, session.PlayerVolumeAfterOptions, 3);
            // Read straight after MediaPlayer.Stop in EndSongAndWin.
            Assert.Equal(MediaState.Playing, session.StateAfterEnd);
            // The song playing after the stop must be one of the level's songs.
            Assert.Contains(session.SongAfterEnd, session.InGameSongs);
        }

        [Fact]
        public void AnAchievementEarnedInALevelIsSavedAndStillAchievedAfterARestart()
        {
            Assert.True(session.AchievedInMemory);
            Assert.Contains("<AchievementType>ScreenCleared</AchievementType>", File.ReadAllText(session.AchievementsFile));
            Assert.True(session.AchievedAfterRestart);
        }

        [Fact]
        public void AtTheEndOfAGameTheMetricsFileIsWrittenInTheEventsFormatAndUploaded()
        {
            // Exactly one metrics file is expected for the single level played.
            string[] files = Directory.GetFiles(Path.Combine(session.ConfigFolder, "AlviTra", "Metrics"), "Metrics_*.txt");
            Assert.Single(files);
            string[] lines = File.ReadAllLines(files[0]);
            // The first line must parse as a start event and the last as a finish event.
            Assert.True(new StartGameEvent().LoadFromString(lines[0]));
            FinishGameEvent finish = new FinishGameEvent();
            Assert.True(finish.LoadFromString(lines[lines.Length - 1]));

            // The request went through the proxy, so its request line carries the full metrics
            // URL.
            Assert.Equal("POST " + MetricsManager.MetricsURL + " HTTP/1.1", session.Metrics.RequestLine);
            Assert.Contains("name=\"file\"; filename=\"" + Path.GetFileName(files[0]) + "\"", session.Metrics.Body);
            // The whole file text must appear inside the multipart body.
            Assert.Contains(File.ReadAllText(files[0]), session.Metrics.Body);
        }
    }
}
