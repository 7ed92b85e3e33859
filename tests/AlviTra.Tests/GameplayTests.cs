using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using Logic;
using Logic.Enemies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SyrovioFrontend;
using SyrovioGame;
using SyrovioSetupInfo;
using Xunit;

namespace AlviTra.Tests
{
    /// <summary>
    /// Plays from the start as a user would, with key presses only, on a fresh user folder: the
    /// adventure game's Level 1 to a win (a locked chapter refused and the map's leaderboards opened on the way, the help screens,
    /// a pause) and, replayed, to a win with a lower score, Level 2 to a loss (killed on the drawn
    /// thread, then twice on touch), a level left through the pause menu, and the time trial of
    /// Level 1 on Hard (chosen in Options) to a win and, replayed, to a loss when the time runs out.
    /// Enemies are held still (BaseEnemy.SpeedFactor) while the player draws, so the runs repeat.
    /// </summary>
    public class GameplaySession : IDisposable
    {
        public readonly List<string> Reached = new List<string>();
        public readonly Dictionary<string, object> Seen = new Dictionary<string, object>();
        public string ConfigFolder;
        public bool TimedOut;

        public GameplaySession()
        {
            ConfigFolder = Path.Combine(Path.GetTempPath(), "alvitra-gameplay-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ConfigFolder);
            // Each finished game uploads its metrics: here to a loopback port where nothing listens.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1);
            ProgramFolder.Run(ConfigFolder, () =>
            {
                using (PlayedGame game = new PlayedGame(this))
                {
                    game.Run();
                }
            });
        }

        public string LevelsInfo { get { return Path.Combine(ConfigFolder, "AlviTra", "LevelsInfo.xml"); } }

        public void Dispose()
        {
            try { Directory.Delete(ConfigFolder, true); } catch (IOException) { }
        }
    }

    class PlayedGame : Syrovio.Syrovio
    {
        static readonly MethodInfo setKey = typeof(Keyboard).GetMethod("SetKey", BindingFlags.Static | BindingFlags.NonPublic);
        static readonly FieldInfo metricsEvents = typeof(Logic.Metrics.MetricsManager).GetField("gameEventsBuffer", BindingFlags.Instance | BindingFlags.NonPublic);

        class Step
        {
            public string Name;
            public Func<bool> When;
            public Action Do;
        }

        readonly GameplaySession session;
        readonly Queue<Step> steps = new Queue<Step>();
        readonly List<Keys> tapped = new List<Keys>();
        readonly DateTime started = DateTime.Now;
        float timeScale = 1f;

        public PlayedGame(GameplaySession session)
        {
            this.session = session;
            Script();
        }

        SyrovioFrontendState Frontend { get { return StateMachine.ActiveState as SyrovioFrontendState; } }
        SyrovioGameState GameState { get { return StateMachine.ActiveState as SyrovioGameState; } }
        SyrovioGame.SyrovioGame Game { get { return GameState == null ? null : GameState.Game; } }
        Player Player { get { return Game.PlayerManager.GetPlayer(0); } }
        BaseEnemy Enemy { get { return Game.EnemiesManager.GetEnemy(0); } }
        float Covered { get { return Game.Canvas.CoveredArea / (float)Game.Canvas.TotalArea; } }

        bool OnScreen<T>() { return Frontend != null && Frontend.CurrentScreen is T; }
        bool InGame(InGameUI.State state) { return Game != null && Game.InGameUI.CurrentState == state; }
        bool Playing { get { return InGame(InGameUI.State.Playing) && Player.CurrentState == Player.State.Playing && !Player.ShieldActive; } }

        void At(string name, Func<bool> when, Action action) { steps.Enqueue(new Step { Name = name, When = when, Do = action }); }
        void Tap(string name, Func<bool> when, Keys key) { At(name, when, () => Tap(key)); }
        void Tap(Keys key) { setKey.Invoke(null, new object[] { key, true }); tapped.Add(key); }
        void Hold(params Keys[] keys) { foreach (Keys k in keys) setKey.Invoke(null, new object[] { k, true }); }
        void Release(params Keys[] keys) { foreach (Keys k in keys) setKey.Invoke(null, new object[] { k, false }); }
        void See(string key, object value) { session.Seen[key] = value; }
        void Freeze() { BaseEnemy.SpeedFactor = 0f; }

        Player.KillReason LastKill()
        {
            Player.KillReason reason = Player.KillReason.NotKilled;
            foreach (object e in (System.Collections.IEnumerable)metricsEvents.GetValue(Logic.Metrics.MetricsManager.Instance))
            {
                Logic.Metrics.PlayerKilledEvent killed = e as Logic.Metrics.PlayerKilledEvent;
                if (killed != null) reason = killed.KillMethod;
            }
            return reason;
        }

        // Walks along the web to x, then holds Shift and the arrow until the thread closes.
        void Capture(string name, Keys walk, Func<int, bool> reached, Keys draw)
        {
            At(name + ": walk", () => Playing, () => { Freeze(); Hold(walk); });
            At(name + ": draw", () => reached(Player.Pos.X), () => { Release(walk); Hold(Keys.LeftShift, draw); });
            float before = 0f;
            At(name + ": drawing", () => Player.CreatingThread, () => before = Covered);
            At(name + ": closed", () => !Player.CreatingThread && Covered > before, () => Release(Keys.LeftShift, draw));
        }

        // Walks onto the still enemy from the web with Shift held until a life is lost.
        void TouchKill(string name, int livesAfter)
        {
            Keys draw = Keys.Down;
            At(name, () => Playing, () => { Freeze(); draw = Player.Pos.Y < 0 ? Keys.Down : Keys.Up; Hold(Keys.LeftShift, draw); });
            At(name + ": killed", () => Player.LivesLeft == livesAfter, () => { Release(Keys.LeftShift, draw); See(name, LastKill()); });
        }

        // Three captures on a 1000x560 canvas with the enemy still at (0,0): the left 300 (enemy
        // outside), then the 300 to the left of x=100 (enemy inside: killed), then the 190 right
        // of x=310: 79% covered, above the 75% target.
        void PlayToWin(string prefix)
        {
            Capture(prefix + " capture 1", Keys.Left, x => x <= -200, Keys.Down);
            At(prefix + " capture 1 seen", () => true, () =>
            {
                See(prefix + " covered 1", Covered);
                See(prefix + " web threads 1", Game.Canvas.Web.Threads.Count);
                See(prefix + " enemy dead 1", Enemy.Dead);
                See(prefix + " max enemies 1", Game.Canvas.MaxNumEnemies());
            });
            Capture(prefix + " capture 2", Keys.Right, x => x >= 100, Keys.Up);
            At(prefix + " capture 2 seen", () => true, () =>
            {
                See(prefix + " covered 2", Covered);
                See(prefix + " enemy dead 2", Enemy.Dead);
                See(prefix + " multiplier 2", Player.ScoreMultiplier);
            });
            Capture(prefix + " capture 3", Keys.Right, x => x >= 310, Keys.Down);
            At(prefix + " won", () => InGame(InGameUI.State.Finished), () =>
            {
                WinGameScreen win = Game.InGameUI.WinScreen;
                See(prefix + " win screen", win.Active);
                See(prefix + " finish", Game.SetupInfo.GameFinishedInfo.FinishReason);
                See(prefix + " score", Game.SetupInfo.GameFinishedInfo.PlayerScore);
                See(prefix + " rating", Game.SetupInfo.GameFinishedInfo.Rating);
                See(prefix + " parts", new float[] { win.GameScore, win.TimeScore, win.LivesScore, win.ScoreMultiplier });
                See(prefix + " lives", Player.LivesLeft);
                See(prefix + " records", File.ReadAllText(session.LevelsInfo));
            });
        }

        void Script()
        {
            // The start, and a locked chapter refused.
            Tap("logo", () => OnScreen<CompanyLogoScreen>(), Keys.Space);
            Tap("title", () => OnScreen<InitialScreen>(), Keys.Enter);
            Tap("adventure", () => OnScreen<MainMenuScreen>(), Keys.Enter);
            Tap("chapter 2", () => OnScreen<LevelSelectScreen>(), Keys.Right);
            Tap("chapter 2 enter", () => true, Keys.Enter);
            int frames = 0;
            At("chapter 2 refused", () => ++frames > 30, () => See("after locked chapter", Frontend.CurrentScreen.GetType()));
            Tap("chapter 1", () => true, Keys.Left);
            Tap("chapter 1 enter", () => true, Keys.Enter);
            // The map's Space opens the leaderboards; Esc comes back and a level can be chosen.
            Tap("leaderboards", () => OnScreen<MapSelectScreen>(), Keys.Space);
            At("leaderboard screen", () => OnScreen<LeaderboardScreen>(), () =>
            {
                FieldInfo rows = typeof(LeaderboardScreen).GetField("playerLabels", BindingFlags.Instance | BindingFlags.NonPublic);
                See("leaderboard row", ((Shared.GUI2D.ShadowTextLabel[])rows.GetValue(Frontend.CurrentScreen))[4].Text);
                Tap(Keys.Escape);
            });
            Tap("level 1", () => OnScreen<MapSelectScreen>(), Keys.Enter);

            // Level 1: first-time help, level help, "Press Enter to Start".
            List<InGameUI.State> screens = new List<InGameUI.State>();
            See("level 1 screens", screens);
            At("level 1 loaded", () => Game != null, () => See("medium speed factor", BaseEnemy.SpeedFactor));
            Tap("first-time help", () => InGame(InGameUI.State.FirstTimeHelpScreen), Keys.Enter);
            At("help", () => InGame(InGameUI.State.HelpScreen), () => { screens.Add(InGameUI.State.FirstTimeHelpScreen); Tap(Keys.Enter); });
            At("start", () => InGame(InGameUI.State.WaitingToStart), () => { screens.Add(InGameUI.State.HelpScreen); Tap(Keys.Enter); });
            At("playing", () => Playing, () => { screens.Add(InGameUI.State.WaitingToStart); See("level 1 start", Player.Pos); });

            // A pause and back.
            Tap("pause", () => Playing, Keys.Escape);
            At("paused", () => InGame(InGameUI.State.Paused), () => { See("paused", true); Tap(Keys.Enter); });
            At("resumed", () => InGame(InGameUI.State.Playing), () => See("resumed", true));

            PlayToWin("adventure");

            // Enter skips the count; Space replays Level 1, won again after a life lost on the way,
            // for a lower score; Enter then plays the next level.
            Tap("win count", () => true, Keys.Enter);
            Tap("replay", () => Game.InGameUI.WinScreen.Active, Keys.Space);
            Tap("replay start", () => InGame(InGameUI.State.WaitingToStart), Keys.Enter);
            TouchKill("replay touch kill", 2);
            PlayToWin("adventure replay");
            Tap("replay win count", () => true, Keys.Enter);
            Tap("next level", () => Game.InGameUI.WinScreen.Active, Keys.Enter);

            // Level 2 to a loss: first on the drawn thread, then twice on touch.
            Tap("level 2 start", () => InGame(InGameUI.State.WaitingToStart) && Game.SetupInfo.LevelName == "Level 2", Keys.Enter);
            At("level 2 draw", () => Playing, () => { Freeze(); Hold(Keys.LeftShift, Keys.Down); });
            At("level 2 thread", () => Player.Pos.Y >= -150, () =>
            {
                Release(Keys.Down);
                Enemy.Reset(new Vector2(-40, -215), new Vector2(1, 0));
                BaseEnemy.SpeedFactor = 1f;
            });
            At("level 2 thread kill", () => Player.LivesLeft == 2, () =>
            {
                Release(Keys.LeftShift);
                See("thread kill", LastKill());
                See("lives after thread kill", Player.LivesLeft);
                See("state after thread kill", Player.CurrentState);
                // A kamikaze on the waiting player's respawn point does not start its countdown.
                KamikazeEnemy kamikaze = new KamikazeEnemy(Game.EnemiesManager, new EnemyInstance { EnemyName = "Basic" });
                kamikaze.Reset(Player.ActorPos, new Vector2(1, 0));
                kamikaze.Update(0f);
                See("kamikaze by a waiting player", kamikaze.CurrentState);
                Freeze();
                Enemy.Reset(Vector2.Zero, new Vector2(1, 1));
            });
            TouchKill("touch kill 1", 1);
            TouchKill("touch kill 2", 0);
            At("lost", () => InGame(InGameUI.State.Finished), () =>
            {
                See("lose screen", Game.InGameUI.LoseScreen.Active);
                See("lose finish", Game.SetupInfo.GameFinishedInfo.FinishReason);
                See("records after loss", File.ReadAllText(session.LevelsInfo));
            });
            Tap("lose to menu", () => Game.InGameUI.LoseScreen.Active, Keys.Escape);
            At("after loss", () => Frontend != null && Frontend.CurrentScreen != null, () => See("screen after loss", Frontend.CurrentScreen.GetType()));

            // A level left through the pause menu's second entry, back to the map.
            Tap("replay from the map", () => OnScreen<MapSelectScreen>(), Keys.Enter);
            Tap("replay start", () => InGame(InGameUI.State.WaitingToStart), Keys.Enter);
            Tap("pause again", () => Playing, Keys.Escape);
            Tap("back to map focus", () => InGame(InGameUI.State.Paused), Keys.Down);
            Tap("back to map", () => true, Keys.Enter);
            At("left through pause", () => OnScreen<MapSelectScreen>(), () => See("pause quit", Frontend.SetupInfo.GameFinishedInfo.FinishReason));

            // Time trial of Level 1 on Hard.
            Tap("to chapters", () => OnScreen<MapSelectScreen>(), Keys.Escape);
            Tap("to menu", () => OnScreen<LevelSelectScreen>(), Keys.Escape);
            // Options: Hard is one step right of Medium on the fourth line; Esc saves and leaves.
            Tap("options focus", () => OnScreen<MainMenuScreen>(), Keys.Down);
            Tap("options focus 2", () => true, Keys.Down);
            Tap("options", () => true, Keys.Enter);
            Tap("difficulty focus", () => OnScreen<OptionsScreen>(), Keys.Down);
            Tap("difficulty focus 2", () => true, Keys.Down);
            Tap("difficulty focus 3", () => true, Keys.Down);
            Tap("hard", () => true, Keys.Right);
            Tap("options left", () => true, Keys.Escape);
            Tap("time trial focus", () => OnScreen<MainMenuScreen>(), Keys.Down);
            Tap("time trial", () => true, Keys.Enter);
            Tap("time trial chapter", () => OnScreen<LevelSelectScreen>(), Keys.Enter);
            Tap("time trial level", () => OnScreen<MapSelectScreen>(), Keys.Enter);
            At("time trial loaded", () => Game != null, () =>
            {
                See("time trial type", Game.GameType);
                See("hard factors", new float[] { BaseEnemy.SpeedFactor, Player.PlayerRewindSpeed, EnemiesManager.RespawnTimeFactor });
            });
            Tap("time trial help", () => InGame(InGameUI.State.HelpScreen), Keys.Enter);
            Tap("time trial start", () => InGame(InGameUI.State.WaitingToStart), Keys.Enter);
            At("time trial extra time", () => Playing, () =>
            {
                float before = Game.TimeLeft;
                EnemyInstance instance = new EnemyInstance { EnemyName = "PowerUpTime" };
                Player.StartPowerUpReward(new PowerUp(Game.EnemiesManager, instance));
                See("extra time", new float[] { before, Game.TimeLeft, instance.EnemyDesc.PowerUpExtraTime });
            });
            PlayToWin("time trial");
            Tap("time trial win count", () => true, Keys.Space);
            Tap("time trial replay", () => Game.InGameUI.WinScreen.Active, Keys.Space);
            Tap("replayed", () => InGame(InGameUI.State.WaitingToStart), Keys.Enter);
            At("time runs", () => Playing, () => { See("replayed level", Game.SetupInfo.LevelName); timeScale = 20f; });
            At("time out", () => InGame(InGameUI.State.Finished), () =>
            {
                timeScale = 1f;
                See("time out", new object[] { Game.TimeLeft, Game.InGameUI.LoseScreen.Active, Game.SetupInfo.GameFinishedInfo.FinishReason });
            });
            At("end", () => true, () => Quit());
        }

        protected override void Update(GameTime gameTime)
        {
            // A tapped key is down for one frame and up the next; no step runs on that next frame.
            bool released = tapped.Count > 0;
            foreach (Keys k in tapped) setKey.Invoke(null, new object[] { k, false });
            tapped.Clear();

            if (!released && !StateMachine.Loading && StateMachine.ActiveState != null && steps.Count > 0 && steps.Peek().When())
            {
                Step step = steps.Dequeue();
                session.Reached.Add(step.Name);
                step.Do();
            }

            // A slow frame on a busy machine would move the player past the point a step waits
            // for: a frame counts at most 1/30 s (times the scale that runs the clock out). While
            // a killed player waits to respawn and under his shield, with the enemies held still and
            // no key down, the clock runs ten times as fast.
            long ticks = Math.Min(gameTime.ElapsedGameTime.Ticks, TimeSpan.TicksPerSecond / 30);
            bool respawning = InGame(InGameUI.State.Playing) && !Playing && Player.CurrentState != Player.State.WaitingEnemiesAppear;
            typeof(GameTime).GetProperty("ElapsedGameTime").SetValue(gameTime, TimeSpan.FromTicks((long)(ticks * (respawning ? 10f : timeScale))));
            base.Update(gameTime);

            if ((DateTime.Now - started).TotalSeconds > 240)
            {
                session.TimedOut = true;
                Quit();
            }
        }
    }

    public class GameplayTests : IClassFixture<GameplaySession>
    {
        readonly GameplaySession session;

        public GameplayTests(GameplaySession session) { this.session = session; }

        T Seen<T>(string key)
        {
            Assert.True(session.Seen.ContainsKey(key), "not reached: " + key + "; last step: " + session.Reached[session.Reached.Count - 1]);
            return (T)session.Seen[key];
        }

        [Fact]
        public void TheSessionPlaysEveryStepInTime()
        {
            Assert.False(session.TimedOut, "stopped after: " + string.Join(", ", session.Reached));
            Assert.Equal("end", session.Reached[session.Reached.Count - 1]);
        }

        [Fact]
        public void AdventureLevelOneIsWonAndRecordedAndUnlocksTheNext()
        {
            Assert.Equal(typeof(LevelSelectScreen), Seen<Type>("after locked chapter"));
            Assert.Equal(new[] { InGameUI.State.FirstTimeHelpScreen, InGameUI.State.HelpScreen, InGameUI.State.WaitingToStart },
                         Seen<List<InGameUI.State>>("level 1 screens").ToArray());
            Assert.True(Seen<bool>("paused") && Seen<bool>("resumed"));
            Assert.Equal(GameFinishReason.QuitThroughMenu, Seen<GameFinishReason>("pause quit"));
            Assert.True(Seen<bool>("adventure win screen"));
            Assert.Equal(GameFinishReason.PlayerWins, Seen<GameFinishReason>("adventure finish"));

            // The final score: (area and kill score + 250 per second left + 5000 per life) x 1.5 on Medium.
            float[] parts = Seen<float[]>("adventure parts");
            Assert.Equal(Seen<int>("adventure lives") * 5000, (int)parts[2]);
            Assert.Equal(1.5f, parts[3]);
            int score = Seen<int>("adventure score");
            Assert.Equal((int)(1.5f * (parts[0] + parts[1] + parts[2])), score);

            string records = Seen<string>("adventure records");
            Assert.Contains("<LevelName>Level 1</LevelName>", records);
            Assert.Contains("<BestScoreNormal>" + score + "</BestScoreNormal>", records);
            Assert.Contains("<LevelName>Level 2</LevelName>\n    <Unlocked>\n      <boolean>true</boolean>", records.Replace("\r", ""));
        }

        [Fact]
        public void TheMapsLeaderboardKeyOpensTheLeaderboardsAndEscGoesBack()
        {
            Assert.Equal("Downloading scores...", Seen<string>("leaderboard row"));
            Assert.Contains("level 1", session.Reached);
        }

        [Fact]
        public void RatingFollowsTheLevelsTargetScores()
        {
            // Level 1 in LevelsDesc.xml names no target scores: A from 100000, B from 50000, C from
            // 20000. The win scores about 105000 (more with a power-up caught): an A.
            Assert.True(Seen<int>("adventure score") >= 100000);
            Assert.Equal(GameRating.A, Seen<GameRating>("adventure rating"));
        }

        [Fact]
        public void AWinWithALowerScoreKeepsTheLevelsRecord()
        {
            // The replay loses a life on the way: 7500 points fewer, and a slower win.
            Assert.Equal(GameFinishReason.PlayerWins, Seen<GameFinishReason>("adventure replay finish"));
            Assert.True(Seen<int>("adventure replay score") < Seen<int>("adventure score"));
            Assert.Equal(Seen<string>("adventure records"), Seen<string>("adventure replay records"));
        }

        [Fact]
        public void CapturesKeepTheBiggerPartAndKillWhatIsInTheSmaller()
        {
            // 300 of 1000 columns, the enemy at (0,0) outside: it lives on.
            Assert.Equal(0.3f, Seen<float>("adventure covered 1"), 2);
            Assert.Equal(4, Seen<int>("adventure web threads 1"));
            Assert.False(Seen<bool>("adventure enemy dead 1"));
            // With 70% of the canvas still free, the level's one enemy may respawn after a kill.
            Assert.Equal(1, Seen<int>("adventure max enemies 1"));
            // Then the 300 between x=-200 and x=100 (smaller than the 400 right of it), with the enemy.
            Assert.Equal(0.6f, Seen<float>("adventure covered 2"), 2);
            Assert.True(Seen<bool>("adventure enemy dead 2"));
            // A kill raises the multiplier by 0.5 (a power-up caught on the way may add more).
            Assert.True(Seen<float>("adventure multiplier 2") >= 1.5f);
        }

        [Fact]
        public void EnemiesKillOnTheDrawnThreadAndOnTouchUntilTheLivesAreGone()
        {
            Assert.Equal(Player.KillReason.EnemyHitThread, Seen<Player.KillReason>("thread kill"));
            Assert.Equal(Player.State.WaitingRespawn, Seen<Player.State>("state after thread kill"));
            Assert.Equal(KamikazeEnemy.KamikazeState.SearchingPlayer, Seen<KamikazeEnemy.KamikazeState>("kamikaze by a waiting player"));
            Assert.Equal(Player.KillReason.EnemyHitPlayer, Seen<Player.KillReason>("touch kill 1"));
            Assert.Equal(Player.KillReason.EnemyHitPlayer, Seen<Player.KillReason>("touch kill 2"));
            Assert.True(Seen<bool>("lose screen"));
            Assert.Equal(GameFinishReason.PlayerLoses, Seen<GameFinishReason>("lose finish"));
            // A loss stores nothing.
            Assert.Contains("<LevelName>Level 2</LevelName>", Seen<string>("records after loss"));
            Assert.Equal(Seen<string>("adventure replay records"), Seen<string>("records after loss"));
            Assert.Equal(typeof(MapSelectScreen), Seen<Type>("screen after loss"));
        }

        [Fact]
        public void TimeTrialOnHardCountsDownTakesExtraTimeAndStoresItsOwnBest()
        {
            Assert.Equal(GameType.TimeTrial, Seen<GameType>("time trial type"));
            Assert.Equal(0.9f, Seen<float>("medium speed factor"));
            Assert.Equal(new[] { 1f, 1f, 1f }, Seen<float[]>("hard factors"));
            float[] extra = Seen<float[]>("extra time");
            Assert.Equal(extra[0] + extra[2], extra[1], 1);
            Assert.Equal(2f, Seen<float[]>("time trial parts")[3]);
            Assert.Equal(GameFinishReason.PlayerWins, Seen<GameFinishReason>("time trial finish"));

            string records = Seen<string>("time trial records");
            int score = Seen<int>("time trial score");
            Assert.Contains("<BestScoreNormal>" + Seen<int>("adventure score") + "</BestScoreNormal>", records);
            Assert.Contains("<BestScoreTimeTrial>" + score + "</BestScoreTimeTrial>", records);

            object[] timeOut = Seen<object[]>("time out");
            Assert.Equal("Level 1", Seen<string>("replayed level"));
            Assert.True((float)timeOut[0] <= 0f);
            Assert.True((bool)timeOut[1]);
            Assert.Equal(GameFinishReason.PlayerLoses, (GameFinishReason)timeOut[2]);
        }
    }
}
