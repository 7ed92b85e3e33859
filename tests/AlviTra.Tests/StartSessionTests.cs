/*
 * Starts the game once in a test fixture and plays its opening with key taps, recording what
 * appears. StartSession runs a ScriptedGame inside ProgramFolder.Run with a new settings folder
 * and removes that folder on Dispose. ScriptedGame's Update releases the previous frame's key,
 * otherwise calls Observe, which records the first active state, the screen sequence and the user
 * name, and presses the next key once its screen is current. The tests assert on that record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Shared.GUI2D;
using SyrovioFrontend;
using SyrovioSetupInfo;
using Xunit;

namespace AlviTra.Tests
{
    /// <summary>
    /// Runs the game once the way Program.Main starts it (settings, Syrovio, Run) in a window under
    /// Xvfb, and plays the start as a user would with key presses: skip the logo, Enter on the title,
    /// Down in the main menu, Esc and No (back to the menu), Esc and Yes, skip the good-bye screen.
    /// </summary>
    public class StartSession : IDisposable
    {
        /// <summary>
        /// Each screen type in the order shown, with consecutive repeats collapsed.
        /// </summary>
        public readonly List<Type> Screens = new List<Type>();
        public Type FirstActiveState;
        public bool FrontendContentReady;
        /// <summary>
        /// -1 until the first Observe call reads the level count.
        /// </summary>
        public int GameLevels = -1;
        public bool HasFrontendScene;
        public bool TimeTrialFocusedAfterDown;
        public string UserName;
        public bool QuitGame;
        public bool RunReturned;
        public bool TimedOut;

        public StartSession()
        {
            // configFolder is declared below, but field initializers run before the constructor
            // body, so it is already set here.
            ProgramFolder.Run(configFolder, () =>
            {
                using (ScriptedGame game = new ScriptedGame(this))
                {
                    game.Run();
                }
                // Set only after Run returns and the game is disposed without an exception.
                RunReturned = true;
            });
        }

        readonly string configFolder = Path.Combine(Path.GetTempPath(), "alvitra-start-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // An IOException while deleting the folder is ignored.
            try { Directory.Delete(configFolder, true); } catch (IOException) { }
        }
    }

    class ScriptedGame : Syrovio.Syrovio
    {
        static readonly MethodInfo setKey = typeof(Keyboard).GetMethod("SetKey", BindingFlags.Static | BindingFlags.NonPublic);

        readonly StartSession session;
        // (screen to wait for, key to tap there); the last tap ends the good-bye screen.
        readonly Queue<KeyValuePair<Type, Keys>> script = new Queue<KeyValuePair<Type, Keys>>(new[]
        {
            new KeyValuePair<Type, Keys>(typeof(CompanyLogoScreen), Keys.Space),
            new KeyValuePair<Type, Keys>(typeof(InitialScreen), Keys.Enter),
            new KeyValuePair<Type, Keys>(typeof(MainMenuScreen), Keys.Down),
            new KeyValuePair<Type, Keys>(typeof(MainMenuScreen), Keys.Escape),
            new KeyValuePair<Type, Keys>(typeof(ConfirmExitScreen), Keys.Right),
            new KeyValuePair<Type, Keys>(typeof(ConfirmExitScreen), Keys.Enter),
            new KeyValuePair<Type, Keys>(typeof(MainMenuScreen), Keys.Escape),
            new KeyValuePair<Type, Keys>(typeof(ConfirmExitScreen), Keys.Enter),
            new KeyValuePair<Type, Keys>(typeof(GoodByeScreen), Keys.Space),
        });
        /// <summary>
        /// The key pressed last frame; released at the start of the next Update so a tap lasts one
        /// frame.
        /// </summary>
        Keys? held;
        int frames;

        public ScriptedGame(StartSession session) { this.session = session; }

        /// <summary>
        /// Nothing is observed or pressed while the state machine is loading or during a release
        /// frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            if (held.HasValue)
            {
                setKey.Invoke(null, new object[] { held.Value, false });
                held = null;
            }
            else if (!StateMachine.Loading)
            {
                Observe();
            }

            base.Update(gameTime);

            // QuitGame is copied after base.Update, so the frontend's value from the final frame
            // is kept.
            SyrovioFrontendState frontend = StateMachine == null ? null : StateMachine.ActiveState as SyrovioFrontendState;
            if (frontend != null)
                session.QuitGame = frontend.QuitGame;

            // After 3000 Update calls the game quits and TimedOut records that the script did not
            // finish.
            if (++frames > 3000 && StateMachine != null)
            {
                session.TimedOut = true;
                Quit();
            }
        }

        void Observe()
        {
            SyrovioFrontendState frontend = StateMachine.ActiveState as SyrovioFrontendState;
            // A one-time snapshot of the first active state once loading has finished.
            if (session.FirstActiveState == null)
            {
                session.FirstActiveState = StateMachine.ActiveState.GetType();
                session.FrontendContentReady = frontend != null && frontend.ContentReady;
                session.GameLevels = LevelManager.Instance.GameLevels.Count;
                session.HasFrontendScene = LevelManager.Instance.GetLevel("FrontendScene") != null;
            }
            // Screens are only recorded while the frontend is active.
            if (frontend == null)
                return;

            Type screen = frontend.CurrentScreen.GetType();
            if (session.Screens.Count == 0 || session.Screens[session.Screens.Count - 1] != screen)
                session.Screens.Add(screen);
            if (frontend.SetupInfo.User != null)
                session.UserName = frontend.SetupInfo.User.Name;

            // A key is pressed only when the head's screen type is current, one step per frame.
            if (script.Count > 0 && script.Peek().Key == screen)
            {
                Keys key = script.Dequeue().Value;
                // Focus is read just before the first Esc, one step after Down was tapped on the
                // main menu.
                if (screen == typeof(MainMenuScreen) && key == Keys.Escape && !session.TimeTrialFocusedAfterDown)
                    session.TimeTrialFocusedAfterDown = Focused(frontend.CurrentScreen, "timeTrialButton");
                setKey.Invoke(null, new object[] { key, true });
                held = key;
            }
        }

        /// <summary>
        /// Reads a private control field by name and returns its Focus flag.
        /// </summary>
        static bool Focused(Screen screen, string buttonField)
        {
            FieldInfo field = screen.GetType().GetField(buttonField, BindingFlags.Instance | BindingFlags.NonPublic);
            return ((IControl)field.GetValue(screen)).Focus;
        }
    }

    public class StartSessionTests : IClassFixture<StartSession>
    {
        readonly StartSession session;

        public StartSessionTests(StartSession session) { this.session = session; }

        [Fact]
        public void LoadingLoadsTheDataAndTheStatesThenOpensTheFrontend()
        {
            Assert.Equal(typeof(SyrovioFrontendState), session.FirstActiveState);
            Assert.True(session.FrontendContentReady);
            // The level count read at the first observation; the test expects 36.
            Assert.Equal(36, session.GameLevels);
            Assert.True(session.HasFrontendScene);
            Assert.Equal(typeof(CompanyLogoScreen), session.Screens[0]);
        }

        [Fact]
        public void KeysLeadFromTheLogoThroughTheTitleToTheMainMenuWhoseEntriesMove()
        {
            // The first three recorded screens must be the logo, the title and the main menu.
            Assert.Equal(new[] { typeof(CompanyLogoScreen), typeof(InitialScreen), typeof(MainMenuScreen) },
                         session.Screens.GetRange(0, 3).ToArray());
            Assert.Equal(Environment.UserName, session.UserName);
            Assert.True(session.TimeTrialFocusedAfterDown);
        }

        [Fact]
        public void ConfirmExitGoesBackOnNoAndEndsTheGameOnYes()
        {
            // Everything after those three: Esc and No return to the menu, Esc and Yes lead to the
            // good-bye screen.
            Assert.Equal(new[] { typeof(ConfirmExitScreen), typeof(MainMenuScreen), typeof(ConfirmExitScreen), typeof(GoodByeScreen) },
                         session.Screens.GetRange(3, session.Screens.Count - 3).ToArray());
            Assert.True(session.QuitGame);
            Assert.False(session.TimedOut);
            Assert.True(session.RunReturned);
        }
    }
}
