/*
 * Runs the in-game overlay: a state machine that moves from optional help screens through a start
 * screen into play, pause and a win or lose ending, and draws the heads-up display over the game.
 * The game calls Update and one of the render paths each frame and reads DeltaTimeMultiplier to
 * scale its own time, so any state other than Playing freezes or slows the game. Player, canvas,
 * input and screen events enter through the callback methods, which move the state and raise
 * GoBackToMenu, RestartLevel, PlayNexttLevel, WinGameEvent and LoseGameEvent for the owner.
 * Winning computes the final score and rating and writes them to the setup info and the user's
 * saved level records. The constructor must run before LoadContent, and UnloadContent detaches
 * every handler before it drops the screens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Logic;
using Shared.Input;
using Shared.Graphics;
using Shared.Utils;
using SyrovioSetupInfo;
using Logic.Metrics;

namespace SyrovioGame
{
    /// <summary>
    /// Owns every in-game screen and one SpriteBatch shared by all of them, so the HUD and the
    /// screens draw in the same coordinate space.
    /// </summary>
    public class InGameUI
    {
        #region Nested Structures

        /// <summary>
        /// A floating "+0.25"-style label shown when the score multiplier rises. Because it is a
        /// struct, list elements are copies, so UpdateMultiplierInc reads each one, changes it and
        /// writes it back.
        /// </summary>
        public struct MultiplierIncNotification
        {
            public MultiplierIncNotification(string msg, Color color, Vector2 pos)
            {
                this.msg = msg;
                // initialColor is kept apart from color so the fade can always scale from the
                // starting colour instead of compounding frame after frame.
                this.initialColor = color;
                this.color = color;
                this.pos = pos;
                time = 0f;
            }

            public string msg;
            /// <summary>
            /// Seconds since the label was created; it drives both the fade and the label's
            /// removal.
            /// </summary>
            public float time;
            public Color initialColor;
            public Color color;
            public Vector2 pos;

            /// <summary>
            /// The label stays fully opaque for its first second, fades over the next second, and
            /// is removed once time reaches the sum, 2 seconds.
            /// </summary>
            public const float StartFadeOutTime = 1f;
            public const float FadeOutDuration = 1f;
            /// <summary>
            /// Pixels per second added to the label's Y, so it drifts down the screen while it
            /// fades.
            /// </summary>
            public const float MovementVelocity = 25f;
        }

        /// <summary>
        /// Update, Render and RenderToRenderTarget switch on these values; the callback methods are
        /// the only places that change the state after construction, apart from WinGame and
        /// LoseGame.
        /// </summary>
        public enum State
        {
            FirstTimeHelpScreen = 0,
            HelpScreen = 1,
            WaitingToStart = 2,
            Playing = 3,
            Paused = 4,
            Finished = 5,
        }

        #endregion

        #region Members

        /// <summary>
        /// Win bonus per remaining life; with 2 lives left WinGame adds 2 * 5000 = 10000 before the
        /// difficulty multiplier.
        /// </summary>
        public const int ScorePerLifeLeft = 5000;
        /// <summary>
        /// Win bonus per whole second left under the level's target time, as computed in
        /// CalculateTimeScore.
        /// </summary>
        public const int ScorePerSecondLeft = 250;

        /// <summary>
        /// HUD positions and sizes are fractions of the win screen's window rectangle; for a
        /// 1280x720 window the HUD row sits at y = 0.05 * 720 = 36.
        /// </summary>
        public const float HUDPosY = 0.05f;
        public const float TimeCenterPosX = 0.5f;
        /// <summary>
        /// Right edge of the score text, because the score is right-aligned there; the multiplier
        /// text starts at 0.65 of the width, so at 1280 wide the score ends at x = 1184 and the
        /// multiplier starts at x = 832.
        /// </summary>
        public const float ScoreRightPosX = 0.925f;
        public const float ScoreMultLeftPosX = 0.65f;

        public const float AreaLeftPosX = 0.075f;
        public const float LifesLeftPosX = 0.275f;
        /// <summary>
        /// Fish head icon edge as a fraction of width: at 1280 wide it is 0.03125 * 1280 = 40
        /// pixels square.
        /// </summary>
        public const float FishHeadSize = 0.03125f;

        private SyrovioGame game;
        private SpriteBatch spriteBatch;

        private PauseScreen pauseScreen;
        private State state;
        private WinGameScreen winScreen;
        private LoseGameScreen loseScreen;
        /// <summary>
        /// helpScreen and firstTimeHelpScreen stay null when their help is not shown, so every use
        /// outside their own states checks for null first.
        /// </summary>
        private WaitingToStartScreen startScreen;
        private HelpScreen helpScreen;
        private FirstTimeHelpScreen firstTimeHelpScreen;

        private SpriteFont hudFont;
        private Texture2D fishHead;

        /// <summary>
        /// The HUD can be drawn into this native-size target by RenderToRenderTarget and later
        /// stretched onto the screen by PresentHUDRenderTarget.
        /// </summary>
        private RenderTarget2D hudRenderTarget;

        /// <summary>
        /// Time scale handed to the game: 1 while playing, 0 while a help, start or pause screen is
        /// up, and easing from 1 to 0 after a loss.
        /// </summary>
        private float deltaTimeMultiplier = 1f;
        /// <summary>
        /// Grows only in the Finished state and feeds the slowdown after a loss.
        /// </summary>
        private float timeSinceGameFinished = 0f;
        /// <summary>
        /// Makes the very first Update end with the multiplier at 1 whatever state is active.
        /// </summary>
        private bool firstTickDone = false;
        /// <summary>
        /// Last seen score multiplier of player 0; a rise above it spawns a notification. It starts
        /// at 1, so a player whose multiplier already exceeds 1 gets a notification on the first
        /// playing update.
        /// </summary>
        private float lastMultiplier = 1f;

        #endregion

        #region Properties

        /// <summary>
        /// These forward to the owning game on every access, so they stop working once
        /// UnloadContent clears the game field.
        /// </summary>
        private Canvas Canvas { get { return game.Canvas; } }
        private PlayerManager PlayerManager { get { return game.PlayerManager; } }
        private EnemiesManager EnemiesManager { get { return game.EnemiesManager; } }
        private GraphicsDevice Graphics { get { return game.Graphics; } }
        private InputManager InputManager { get { return game.InputManager; } }
        private DrawHelper Drawer { get { return game.Drawer; } }

        public State CurrentState { get { return state; } }
        public bool Paused { get { return state == State.Paused; } }
        public PauseScreen PauseScreen { get { return pauseScreen; } }
        public float DeltaTimeMultiplier { get { return deltaTimeMultiplier; } }
        public bool GameFinished { get { return state == State.Finished; } }
        public WinGameScreen WinScreen { get { return winScreen; } }
        public LoseGameScreen LoseScreen { get { return loseScreen; } }
        public WaitingToStartScreen StartScreen { get { return startScreen; } }
        public HelpScreen HelpScreen { get { return helpScreen; } }
        public FirstTimeHelpScreen FirstTimeHelpScreen { get { return firstTimeHelpScreen; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the screens and chooses the starting state but activates none of them;
        /// LoadContent or the first Update does that.
        /// </summary>
        public InGameUI(SyrovioGame game)
        {
            this.game = game;

            //Render Target Usage
            hudRenderTarget = new RenderTarget2D(Graphics,GameConstants.NativeGameWidth,GameConstants.NativeGameHeight,false,Graphics.PresentationParameters.BackBufferFormat ,Graphics.PresentationParameters.DepthStencilFormat);

            // One SpriteBatch is handed to every screen and used for the HUD, so their Begin/End
            // calls must not overlap.
            spriteBatch = new SpriteBatch(this.Graphics);
            
            //Init all the screens
            Rectangle fullScreen = new Rectangle(0, 0, GameConstants.NativeGameWidth, GameConstants.NativeGameHeight);
            // The four screens built here always exist until UnloadContent, unlike the two help
            // screens below.
            pauseScreen = new PauseScreen(game.SetupInfo, spriteBatch,fullScreen);
            winScreen = new WinGameScreen(game.SetupInfo, spriteBatch,fullScreen);
            loseScreen = new LoseGameScreen(game.SetupInfo, spriteBatch,fullScreen);
            startScreen = new WaitingToStartScreen(game.SetupInfo, spriteBatch,fullScreen);

            //Should we show the first level help screen?
            bool showFirstLevelHelp = game.SetupInfo.GameType == GameType.NormalGame && game.SetupInfo.Level.LevelPosition == 1 && game.SetupInfo.User.ShowTipsOnLevel(game.SetupInfo.LevelName, game.SetupInfo.GameType);
            if (showFirstLevelHelp)
            {
                firstTimeHelpScreen = new FirstTimeHelpScreen(game.SetupInfo, spriteBatch, fullScreen);
            }
            else
            {
                firstTimeHelpScreen = null;
            }

            //Should we show the per-level help screen?
            bool showLevelHelpScreen = game.SetupInfo.Level.HelpScreenDesc.ShowHelpScreen && game.SetupInfo.User.ShowTipsOnLevel(game.SetupInfo.LevelName, game.SetupInfo.GameType);
            if (showLevelHelpScreen)
            {
                helpScreen = new HelpScreen(game.SetupInfo, spriteBatch,fullScreen);
            }
            else
            {
                helpScreen = null;
            }

            //Define the initial state depending on which help screens should be displayed
            if (showFirstLevelHelp)
            {
                state = State.FirstTimeHelpScreen;
            }
            else if (showLevelHelpScreen)
            {
                state = State.HelpScreen;
            }
            else
            {
                state = State.WaitingToStart;
            }

            // Handlers are attached only after every screen field is set, because
            // RegisterCallbacks subscribes to each non-null screen.
            RegisterCallbacks(true);
        }

        #region Callbacks

        /// <summary>
        /// Raised without arguments; the owner decides how to leave the level, restart it or load
        /// the next one.
        /// </summary>
        public event InGameScreensDelegate GoBackToMenu;
        public event InGameScreensDelegate RestartLevel;
        public event InGameScreensDelegate PlayNexttLevel;

        /// <summary>
        /// Raised after the finish data has been written to the setup info, so handlers can read
        /// the final score.
        /// </summary>
        public event InGameUIDelegate WinGameEvent;
        public event InGameUIDelegate LoseGameEvent;

        #endregion

        /// <summary>
        /// Loads every screen that exists, then activates the one for the initial state with the
        /// input type stored in the user's profile.
        /// </summary>
        public void LoadContent()
        {
            pauseScreen.LoadResources();
            winScreen.LoadResources();
            loseScreen.LoadResources();
            startScreen.LoadResources();

            if (helpScreen != null)
            {
                helpScreen.LoadResources();
            }

            if (firstTimeHelpScreen!=null)
            {
                firstTimeHelpScreen.LoadResources();
            }

            //We need to check this here because gamepad may not be initialized on the constructor
            if (state == State.WaitingToStart)
            {
                startScreen.Activate(game.SetupInfo.User.InputType);
            }
            else if (state == State.HelpScreen)
            {
                helpScreen.Activate(game.SetupInfo.User.InputType);
            }
            else if (state == State.FirstTimeHelpScreen)
            {
                firstTimeHelpScreen.Activate(game.SetupInfo.User.InputType);
            }
            else
            {
                System.Diagnostics.Debug.Assert(false, "What's the initial state?!: " + state);
            }

            // The HUD font and the fish head icon are loaded last; RenderHUD and
            // UpdateMultiplierInc use them, so neither may run before this.
            hudFont = game.Content.Load<SpriteFont>("Fonts/FrontendBigFont");
            fishHead = game.Content.Load<Texture2D>("Characters/Player/Fish-Head");
        }

        /// <summary>
        /// Tears down in an order that matters: handlers are detached first, while the screen
        /// fields they reference are still set, then active screens are deactivated before being
        /// dropped.
        /// </summary>
        public void UnloadContent()
        {
            // RegisterCallbacks(false) dereferences pauseScreen, winScreen, loseScreen and
            // startScreen, so it has to run before those fields are nulled.
            RegisterCallbacks(false);

            if (loseScreen.Active)
                loseScreen.Deactivate();
            loseScreen = null;

            if(winScreen.Active)
               winScreen.Deactivate();
            winScreen = null;

            if (pauseScreen.Active)
                pauseScreen.Deactivate();
            pauseScreen = null;

            if (startScreen.Active)
                startScreen.Deactivate();
            startScreen = null;

            if ((helpScreen != null) && helpScreen.Active)
                helpScreen.Deactivate();
            helpScreen = null;

            if ((firstTimeHelpScreen != null) && firstTimeHelpScreen.Active)
                firstTimeHelpScreen.Deactivate();
            firstTimeHelpScreen = null;

            hudFont = null;
            fishHead = null;

            hudRenderTarget = null;
            spriteBatch = null;
            // After this the instance cannot be used again, since every property reaches through
            // the now-null game field.
            game = null;
        }

        /// <summary>
        /// With true it attaches this object to player, canvas, input and screen events; with false
        /// it detaches the same handlers, so the two branches must be kept in step when a
        /// subscription is added.
        /// </summary>
        protected void RegisterCallbacks(bool register)
        {
            if (register)
            {
                // Only the players present at call time are subscribed; players added later would
                // not report lives lost to this UI.
                for (int i = 0; i < PlayerManager.NumPlayers; i++)
                {
                    Player player = PlayerManager.GetPlayer(i);
                    player.PlayerFilledSpaceEvent += this.OnPlayerFillsSpace;
                    player.PlayerKillsEnemyEvent += this.OnPlayerKillsEnemy;
                    player.PlayerKillsPlayerEvent += this.OnPlayerKillsPlayer;
                    player.PlayerKilledEvent += this.OnPlayerLosesALife;
                }
                // The canvas reporting the game finished is treated as a win, through
                // OnGameFinishedEvent.
                game.Canvas.GameFinishedEvent += this.OnGameFinishedEvent;
                // Pause input arrives as released-button and released-key events, not by polling
                // in Update.
                InputManager.StartGamePadButtonReleasedEvent += this.OnGamepadPauseGame;
                InputManager.KeyReleasedEvent += this.OnKeyReleasedEvent;

                pauseScreen.HidePauseScreenEvent += this.OnResumeGame;
                pauseScreen.GoBackToMenuEvent += this.OnPauseGoBackToMenu;
                winScreen.GoBackToMenuEvent += this.OnGoBackToMenu;
                winScreen.PlayAgainEvent += this.OnPlayAgainLevel;
                winScreen.PlayNextLevelEvent += this.OnPlayNextLevel;
                loseScreen.GoBackToMenuEvent += this.OnGoBackToMenu;
                loseScreen.PlayAgainEvent += this.OnPlayAgainLevel;
                startScreen.StartGameEvent += this.OnStartGame;

                // The help screens may be null, so they are only subscribed when they exist.
                if ( helpScreen != null )
                {
                    helpScreen.LeaveScreenEvent += this.OnLeaveHelpScreen;
                }
                
                if ( firstTimeHelpScreen != null )
                {
                    firstTimeHelpScreen.LeaveScreen += this.OnLeaveFirstTimeHelpScreen;
                }
            }
            else
            {
                for (int i = 0; i < PlayerManager.NumPlayers; i++)
                {
                    Player player = PlayerManager.GetPlayer(i);
                    player.PlayerFilledSpaceEvent -= this.OnPlayerFillsSpace;
                    player.PlayerKillsEnemyEvent -= this.OnPlayerKillsEnemy;
                    player.PlayerKillsPlayerEvent -= this.OnPlayerKillsPlayer;
                    player.PlayerKilledEvent -= this.OnPlayerLosesALife;
                }
                game.Canvas.GameFinishedEvent -= this.OnGameFinishedEvent;
                InputManager.StartGamePadButtonReleasedEvent -= this.OnGamepadPauseGame;
                InputManager.KeyReleasedEvent -= this.OnKeyReleasedEvent;

                pauseScreen.HidePauseScreenEvent -= this.OnResumeGame;
                pauseScreen.GoBackToMenuEvent -= this.OnPauseGoBackToMenu;
                winScreen.GoBackToMenuEvent -= this.OnGoBackToMenu;
                winScreen.PlayAgainEvent -= this.OnPlayAgainLevel;
                winScreen.PlayNextLevelEvent -= this.OnPlayNextLevel;
                loseScreen.GoBackToMenuEvent -= this.OnGoBackToMenu;
                loseScreen.PlayAgainEvent -= this.OnPlayAgainLevel;
                startScreen.StartGameEvent -= this.OnStartGame;

                if ( helpScreen != null )
                {
                    helpScreen.LeaveScreenEvent -= this.OnLeaveHelpScreen;
                }
            }
        }

        /// <summary>
        /// Advances whichever screen belongs to the current state and sets deltaTimeMultiplier for
        /// this frame; the game is expected to read that value after this call.
        /// </summary>
        public void Update(float deltaTime)
        {
            switch (state)
            {
                // If LoadContent did not activate the help screen, it is activated here with
                // player 0's input type; the same pattern repeats for the other help screen and
                // the start screen.
                case State.FirstTimeHelpScreen:
                    //Are we sure we have the object in here?
                    Debug.Assert(firstTimeHelpScreen != null, "Are we in the help screen state but don't have a help screen?!");

                    //Wasn't help screen activated on load content?
                    if (!firstTimeHelpScreen.Active)
                    {
                        //Activate Help Screen with the first player's input
                        firstTimeHelpScreen.Activate(game.PlayerManager.GetPlayer(0).InputType);
                    }

                    //Let the help screen update itself
                    firstTimeHelpScreen.Update(deltaTime);

                    //Pause because we are in the help screen
                    deltaTimeMultiplier = 0f;

                    // Each pre-game state ends by forcing the time scale to 0, so the world stays
                    // frozen behind the screen.
                    break;

                case State.HelpScreen:
                {
                    //Are we sure we have the object in here?
                    Debug.Assert(helpScreen != null, "Are we in the help screen state but don't have a help screen?!");

                    //Wasn't help screen activated on load content?
                    if (!helpScreen.Active)
                    {
                        //Activate Help Screen with the first player's input
                        helpScreen.Activate(game.PlayerManager.GetPlayer(0).InputType);
                    }

                    //Let the help screen update itself
                    helpScreen.Update(deltaTime);

                    //Pause because we are in the help screen
                    deltaTimeMultiplier = 0f;

                    break;
                }

                case State.WaitingToStart:
                {
                    if (!startScreen.Active)
                    {
                        //Activate Start Screen with the first player's input
                        startScreen.Activate(game.PlayerManager.GetPlayer(0).InputType);
                    }

                    //Let the start screen update itself
                    startScreen.Update(deltaTime);

                    //Pause because we are in the start screen
                    deltaTimeMultiplier = 0f;

                    break;
                }

                case State.Playing:
                {
                    // Full speed while playing, plus the drift and fade of any multiplier labels.
                    deltaTimeMultiplier = 1f;
                    UpdateMultiplierInc(deltaTime);
                    break;
                }

                // The pause screen updates while the world is frozen; leaving the pause goes
                // through SetPause or OnResumeGame.
                case State.Paused:
                {
                    pauseScreen.Update(deltaTime);
                    deltaTimeMultiplier = 0f;
                    break;
                }

                case State.Finished:
                    // Counts even after a win, but only a loss turns this into a slowdown below.
                    timeSinceGameFinished += deltaTime;

                    //Only update the winScreen if we are active! this is needed as we prevent the winScreen from being updated when using touch screen
                    //If we don't do this we may set the winScreen highestButton to -1 erroneously in the TouchScreenMenu!!
                    //Same goes for the loseScreen
                    if (winScreen.Active)
                        winScreen.Update(deltaTime);
                    if (loseScreen.Active)
                        loseScreen.Update(deltaTime);

                    // Labels spawned just before the finish keep moving and fading on the end
                    // screens.
                    UpdateMultiplierInc(deltaTime);

                    //Only modify delta time multiplier if we have lost the game
                    if (loseScreen.Active)
                    {
                        // After a loss the game eases to a stop instead of freezing at once; after
                        // a win deltaTimeMultiplier keeps whatever value it had when the game
                        // ended, normally 1.
                        UpdateDeltaTimeMultiplierWhenFinished();
                    }
                    break;

                default:
                    Debug.Assert(false, "Invalid state?: " + state);
                    break;
            }

            // On the first call this overrides the 0 set by any pre-game state, so the first frame
            // always runs at full speed.
            if (!firstTickDone)
            {
                firstTickDone = true;
                deltaTimeMultiplier = 1f;
            }
        }

        /// <summary>
        /// Draws the HUD first and the state's screen on top of it, straight to whatever render
        /// target is current.
        /// </summary>
        public void Render(float deltaTime)
        {
            // Player 0's values are always the ones shown in the HUD.
            RenderHUD(0);

            switch (state)
            {
                case State.FirstTimeHelpScreen:
                    firstTimeHelpScreen.Render(deltaTime);
                    break;

                case State.HelpScreen:
                {
                    helpScreen.Render(deltaTime);
                    break;
                }

                case State.WaitingToStart:
                {
                    startScreen.Render(deltaTime);
                    break;
                }

                // While playing only the HUD is drawn.
                case State.Playing:
                    break;

                case State.Paused:
                {
                    pauseScreen.Render(deltaTime);
                    break;
                }

                case State.Finished:
                    if (winScreen.Active)
                        winScreen.Render(deltaTime);
                    if (loseScreen.Active)
                        loseScreen.Render(deltaTime);
                    break;

                default:
                    Debug.Assert(false, "Invalid state?: " + state);
                    break;
            }
        }

        /// <summary>
        /// Same drawing as Render, but into hudRenderTarget cleared to transparent, so the HUD can
        /// later be composited over the scene by PresentHUDRenderTarget.
        /// </summary>
        public void RenderToRenderTarget(float deltaTime)
        {

            // The previous render targets are saved so they can be restored at the end; without
            // that, later drawing would keep going into the HUD target.
            var lastRenderTargets = Graphics.GetRenderTargets();

            Graphics.SetRenderTarget(hudRenderTarget);
            Graphics.Clear(Color.Transparent);

           
            RenderHUD(0);

            switch (state)
            {
                case State.FirstTimeHelpScreen:
                    firstTimeHelpScreen.Render(deltaTime);
                    break;

                case State.HelpScreen:
                    {
                        helpScreen.Render(deltaTime);
                        break;
                    }

                case State.WaitingToStart:
                    {
                        startScreen.Render(deltaTime);
                        break;
                    }

                case State.Playing:
                    break;

                case State.Paused:
                    {
                        pauseScreen.Render(deltaTime);
                        break;
                    }

                case State.Finished:
                    if (winScreen.Active)
                        winScreen.Render(deltaTime);
                    if (loseScreen.Active)
                        loseScreen.Render(deltaTime);
                    break;

                default:
                    Debug.Assert(false, "Invalid state?: " + state);
                    break;
            }

            // Restores the targets that were bound before this call, whether that was the back
            // buffer or another target.
            Graphics.SetRenderTargets(lastRenderTargets);


        }

        /// <summary>
        /// Writes per-player lives and the covered-area percentage through the shared debug drawer.
        /// </summary>
        public void DebugRender()
        {
            #region Show player stats

            for (int i = 0; i < PlayerManager.NumPlayers; i++)
            {          
                Player player = PlayerManager.GetPlayer(i);               
                Drawer.DrawTextLine("Player " + i + " has " + player.LivesLeft + " lives left");
            }
            // Coverage is derived from the uncovered area: 2500 uncovered of 10000 gives (1 -
            // 0.25) * 100 = 75.
            float percAreaCovered = (1 - ((float)Canvas.UncoveredArea / (float)Canvas.TotalArea)) * 100f;
            Drawer.DrawTextLine("Percetange of Area Covered: " + (percAreaCovered) + "%");

            #endregion
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true if the specified type is being used by some player.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool ValidInputType(InputType type)
        {
            // Stops at the first player using the type; with no players it returns false, so pause
            // input is then ignored.
            bool valid = false;
            for (int i = 0; i < PlayerManager.NumPlayers && !valid; ++i)
                valid = PlayerManager.GetPlayer(i).InputType == type;
            return valid;
        }

        /// <summary>
        /// Only moves Playing to Paused or Paused to Playing; in any other state the call does
        /// nothing, so pause input during help, start or end screens is ignored. The input type is
        /// only used when pausing.
        /// </summary>
        private void SetPause(bool pause, InputType inputType)
        {
            if (pause && state == State.Playing)
            {
                state = State.Paused;
                pauseScreen.Activate(inputType);
            }
            else if (!pause && state == State.Paused)
            {
                state = State.Playing;
                pauseScreen.Deactivate();
            }
        }

        /// <summary>
        /// Stores the Score after an user wins a level. Does nothing when the level was not won
        /// </summary>
        /// <param name="score">The final score</param>
        /// <returns>The top score on the level or user profile.</returns>
        private int SaveGameResultsInUserInfo(int score)
        {
            //Only store results when the game has been won
            if ( game.SetupInfo.GameFinishedInfo.FinishReason != GameFinishReason.PlayerWins )
                return -1;

            //Get the info for passing to the next level
            LevelManager levels = LevelManager.Instance;
            // The next level is the one after the current level in the manager's list of game
            // levels.
            LevelDesc currLevel = levels.GetLevel(game.SetupInfo.LevelName);
            int nextLevelPos = levels.GameLevels.IndexOf(currLevel) + 1;

            //Get user's info
            UserInfo user = game.SetupInfo.User;
            LevelUserRecords levelInfo = user.GetLevelInfo(game.SetupInfo.LevelName);

            // Stays -1 if the game type matches none of the cases below.
            int topScore = -1;

            //Update Scores
            switch (game.SetupInfo.GameType)
            {
                case GameType.NormalGame:
                    // The best score is only raised, never lowered: a score of 8000 against a
                    // stored 9000 leaves 9000 and the rating is recomputed from 9000.
                    if (levelInfo.BestScoreNormal < score)
                        levelInfo.BestScoreNormal = score;
                    topScore = levelInfo.BestScoreNormal;
                    levelInfo.RatingNormal = GetGameRating(topScore);
                    break;

                case GameType.TimeTrial:
                    if (levelInfo.BestScoreTimeTrial < score)
                        levelInfo.BestScoreTimeTrial = score;
                    topScore = levelInfo.BestScoreTimeTrial;
                    levelInfo.RatingTimeTrial = GetGameRating(topScore);
                    break;

                case GameType.CoopGame:
                    if (levelInfo.BestScoreCoop < score)
                        levelInfo.BestScoreCoop = score;
                    topScore = levelInfo.BestScoreCoop;
                    levelInfo.RatingCoop = GetGameRating(topScore);
                    break;

                default:
                    Debug.Assert(false, "Invalid game type! Review this code");
                    break;
            }

            //Update next level's info
            if (nextLevelPos < levels.TotalGameLevels)
            {
                LevelUserRecords nextlevelInfo = user.GetLevelInfo(levels.GetGameLevel(nextLevelPos).Name);
                // Unlocking is per game type, so winning a time trial only unlocks the next
                // level's time trial.
                nextlevelInfo.UnlockLevel(game.SetupInfo.GameType);
            }

            //Save User Profile
            user.SaveLevelRecords();

            return topScore;
        }

        /// <summary>
        /// Computes the final score, writes the result to the setup info and the user's profile,
        /// shows the win screen and raises WinGameEvent; it is reached from the canvas finished
        /// event.
        /// </summary>
        public void WinGame()
        {
            int playerScore = game.PlayerManager.GetPlayer(0).Score;
            int timeScore = CalculateTimeScore();
            int lifeBonus = game.PlayerManager.GetPlayer(0).LivesLeft * InGameUI.ScorePerLifeLeft;
            // The difficulty setting indexes a multiplier table, so the enum values must stay
            // valid indices into it.
            float scoreMultiplier = GameDifficultySettings.ScoreMultiplier[(int)game.UserInfo.Options.Difficulty];
            // Example: score 10000, time bonus 5000 and 2 lives (10000) sum to 25000; with a
            // multiplier of 1.5 the final score is 37500. The cast truncates any fraction.
            int finalScore = (int)(scoreMultiplier * (playerScore + timeScore + lifeBonus));
            
            //Determine the rating
            GameRating rating = GetGameRating(finalScore);
            
            //Save results in the game's level
            game.SetupInfo.GameFinishedInfo.FinishReason = GameFinishReason.PlayerWins;
            game.SetupInfo.GameFinishedInfo.PlayerScore = finalScore;
            game.SetupInfo.GameFinishedInfo.Rating = rating;
            game.SetupInfo.GameFinishedInfo.ScreenAfterGame = ScreenAfterGame.InGameEndScreen;
            // Marks the canvas as finished in step with the switch to the Finished state below.
            game.Canvas.Finished = true;

            //Save results in user's profile
            int topScore = SaveGameResultsInUserInfo(finalScore);

            //Activate the win game screen
            state = State.Finished;
            // The win screen receives the parts of the score before the difficulty multiplier,
            // together with the multiplier itself.
            winScreen.GameScore = playerScore;
            winScreen.TimeScore = timeScore;
            winScreen.LivesScore = lifeBonus;
            winScreen.ScoreMultiplier = scoreMultiplier;
            winScreen.TopScore = topScore;
            winScreen.Rating = rating;
            winScreen.Activate(game.PlayerManager.GetPlayer(0).InputType);

            if (WinGameEvent != null)
                WinGameEvent(this);

            //Ask metrics to log the event
            MetricsManager.Instance.AddMetricsEvent(new FinishGameEvent(game.TimeElapsed, game.PlayerManager.GetPlayer(0).ActorPos, true, finalScore, game.PlayerManager.GetPlayer(0).LivesLeft));
            MetricsManager.Instance.GameFinished();
        }

        /// <summary>
        /// Records a loss for player 0, shows the lose screen and raises LoseGameEvent; unlike
        /// WinGame nothing is written to the user's profile and no rating is set.
        /// </summary>
        public void LoseGame()
        {
            //Save results in the game's level
            game.SetupInfo.GameFinishedInfo.FinishReason = GameFinishReason.PlayerLoses;
            game.SetupInfo.GameFinishedInfo.PlayerScore = game.PlayerManager.GetPlayer(0).Score;
            game.SetupInfo.GameFinishedInfo.ScreenAfterGame = ScreenAfterGame.InGameEndScreen;
            game.Canvas.Finished = true;

            //Unpause the game (Take care of this especially if the game is lost due to time running out)
            state = State.Finished;
            loseScreen.Activate(game.PlayerManager.GetPlayer(0).InputType);

            if (LoseGameEvent != null)
                LoseGameEvent(this);

            //Ask metrics to log the event
            MetricsManager.Instance.AddMetricsEvent(new FinishGameEvent(game.TimeElapsed, game.PlayerManager.GetPlayer(0).ActorPos, false, game.PlayerManager.GetPlayer(0).Score, 0));
            MetricsManager.Instance.GameFinished();
        }

        private void UpdateDeltaTimeMultiplierWhenFinished()
        {
            // Linear ease over 4 seconds after the loss: 1 second in gives 1 - 0.25 = 0.75, and
            // from 4 seconds on it stays at 0.
            deltaTimeMultiplier = Math.Max(0f, 1f - timeSinceGameFinished / 4f);
        }
        /// <summary>
        /// Bonus for finishing under the level's target time; finishing late gives 0 because the
        /// time left is clamped.
        /// </summary>
        private int CalculateTimeScore()
        {
            float targetTime = game.SetupInfo.Level.TargetTime;
            float time = game.TimeElapsed;

            float timeLeft = targetTime - time;
            timeLeft = Math.Max(0f, timeLeft);

            // Partial seconds round up: target 120 and elapsed 100.3 leave 19.7, counted as 20
            // seconds, so 20 * 250 = 5000.
            int wholeSecondsLeft = (int)Math.Ceiling(timeLeft);

            int timeBonus = wholeSecondsLeft * ScorePerSecondLeft;

            return timeBonus;
        }
        /// <summary>
        /// Thresholds are checked from A downward and each one is inclusive: a score equal to
        /// TargetScoreB is rated B, anything below TargetScoreC is D.
        /// </summary>
        private GameRating GetGameRating(int score)
        {
            //Determine the rating
            LevelDesc level = game.SetupInfo.Level;
            GameRating rating;
            if (score >= level.TargetScoreA)
                rating = GameRating.A;
            else if (score >= level.TargetScoreB)
                rating = GameRating.B;
            else if (score >= level.TargetScoreC)
                rating = GameRating.C;
            else
                rating = GameRating.D;
            return rating;
        }

        /// <summary>
        /// Ages, fades and moves the existing multiplier labels, then spawns a new label when
        /// player 0's score multiplier has risen since the last call.
        /// </summary>
        private void UpdateMultiplierInc(float deltaTime)
        {
            //Move the elements
            for (int i = 0; i < multiplierIncs.Count; )
            {
                //Copy from the list... modify here.. and copy back (a note as this is a struct member access won't be possible)
                MultiplierIncNotification mi = multiplierIncs[i];

                // Fade example: at time 1.5 the fraction is (1.5 - 1) / 1 = 0.5, so the colour is
                // half of the initial one, alpha included.
                mi.time += deltaTime;
                if (mi.time > MultiplierIncNotification.StartFadeOutTime)
                {
                    float dt = (mi.time - MultiplierIncNotification.StartFadeOutTime) / MultiplierIncNotification.FadeOutDuration;
                    mi.color = mi.initialColor * (1f - dt);
                }
                mi.pos.Y += deltaTime * MultiplierIncNotification.MovementVelocity;

                // An element is kept and the index advanced only while time is below 2 seconds;
                // otherwise it is removed and the index stays put, so the next element slides into
                // slot i without being skipped.
                if (mi.time < MultiplierIncNotification.StartFadeOutTime + MultiplierIncNotification.FadeOutDuration)
                {
                    multiplierIncs[i] = mi;
                    ++i;
                }
                else
                {
                    multiplierIncs.RemoveAt(i);
                }
            }

            //Generate notification if needed
            float currMult = game.PlayerManager.GetPlayer(0).ScoreMultiplier;
            // Only increases spawn a label; a drop just updates lastMultiplier.
            if (currMult > lastMultiplier)
            {
                float diff = currMult - lastMultiplier;

                Color color = Color.Yellow;

                scoreMultStr.Length = 0;
                // Going from 1.00 to 1.25 produces "+0.25". scoreMultStr is also used by
                // RenderScore, and each use clears it first.
                scoreMultStr.AppendFormat("+{0:0.00}", diff);

                int y = (int)(HUDPosY*winScreen.WindowRect.Height);
                int scoreMultLeftX = (int)(ScoreMultLeftPosX * winScreen.WindowRect.Width);
                string msg = scoreMultStr.ToString();
                {

                    // Starts one text height below the HUD row, under the multiplier shown by
                    // RenderScore.
                    Vector2 strLen = hudFont.MeasureString(msg);
                    MultiplierIncNotification mi = new MultiplierIncNotification(msg, color, new Vector2(scoreMultLeftX, y + strLen.Y));
                    multiplierIncs.Add(mi);
                }
            }
            lastMultiplier = currMult;
        }

        #endregion

        #region In Game UI Render

        /// <summary>
        /// These builders are cleared and refilled each frame rather than creating new strings for
        /// the HUD text.
        /// </summary>
        private StringBuilder scoreStr = new StringBuilder(16);
        private StringBuilder scoreMultStr = new StringBuilder(8);

        private StringBuilder timeStr = new StringBuilder(8);

        private StringBuilder areaStr = new StringBuilder(16);
        private StringBuilder livesStr = new StringBuilder(8);

        /// <summary>
        /// Live multiplier labels, read by RenderMultiplierNotifications and trimmed by
        /// UpdateMultiplierInc.
        /// </summary>
        List<MultiplierIncNotification> multiplierIncs = new List<MultiplierIncNotification>();

        /// <summary>
        /// All HUD parts share one Begin/End pair on the shared SpriteBatch, so they must not begin
        /// their own batch.
        /// </summary>
        void RenderHUD(int playerIndex)
        {
            spriteBatch.Begin();
            RenderScore(playerIndex);
            RenderLivesLeft(playerIndex);
            RenderTime();
            RenderAreaCovered();
            RenderMultiplierNotifications();
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the multiplier left-aligned at 0.65 of the width and the score right-aligned at
        /// 0.925, measuring the score text so its right edge stays fixed as the digits grow.
        /// </summary>
        private void RenderScore(int playerIndex)
        {
            //Get variables for drawing
            int y = (int)(HUDPosY * winScreen.WindowRect.Height);
            float screenWidthToUse = winScreen.WindowRect.Width;
            Player player = game.PlayerManager.GetPlayer(playerIndex);

            //Draw Score Mult
            scoreMultStr.Length = 0;
            scoreMultStr.AppendFormat("x{0:0.00}", player.ScoreMultiplier);
            int x = (int)(ScoreMultLeftPosX*screenWidthToUse);
            spriteBatch.DrawString(hudFont, scoreMultStr, new Vector2(x, y), Color.White);

            //Draw Score
            scoreStr.Length = 0;
            StringUtils.AppendInt(ref scoreStr, player.Score);
            Vector2 dim = hudFont.MeasureString(scoreStr);
            x = (int)(ScoreRightPosX*screenWidthToUse - dim.X);
            spriteBatch.DrawString(hudFont, scoreStr, new Vector2(x, y), Color.White);
        }

        /// <summary>
        /// Time trials show the time left and other modes the time elapsed; negative values are
        /// clamped to 0.
        /// </summary>
        private void RenderTime()
        {
            float time;
            if (game.GameType == GameType.TimeTrial)
            {
                time = game.TimeLeft;
            }
            else
            {
                time = game.TimeElapsed;
            }
            time = Math.Max(0f, time);

            // Splits whole seconds into mm:ss digits: 754 gives 4, then 75 % 6 = 3, then 12 which
            // gives 2 and 1, shown as "12:34". Fractions are truncated, so 59.9 shows as "00:59".
            int timeToCompute = (int)time;
            int digitSeconds = timeToCompute % 10;
            timeToCompute /= 10;
            int tensSeconds = timeToCompute % 6;
            timeToCompute /= 6;
            int digitMinutes = timeToCompute % 10;
            int tensMinutes = timeToCompute / 10;

            Debug.Assert(digitSeconds < 10 && tensSeconds < 6 && digitMinutes < 10 && tensMinutes < 10, "The time has something wrong or we have been playing more than 100 minutes!?");

            timeStr.Length = 0;
            StringUtils.AppendInt(ref timeStr, tensMinutes);
            StringUtils.AppendInt(ref timeStr, digitMinutes);
            timeStr.Append(":");
            StringUtils.AppendInt(ref timeStr, tensSeconds);
            StringUtils.AppendInt(ref timeStr, digitSeconds);

            int x;
            int y = (int)(HUDPosY * winScreen.WindowRect.Height);

            Vector2 dim = hudFont.MeasureString(timeStr);
            // Centred on the window by subtracting half the measured text width from the middle.
            x = (int)((winScreen.WindowRect.Width / 2f) - 0.5f * dim.X);

            spriteBatch.DrawString(hudFont, timeStr, new Vector2(x, y), Color.White);
        }

        /// <summary>
        /// Draws the fish head icon and then "x" with player's lives right of it.
        /// </summary>
        private void RenderLivesLeft(int playerIndex)
        {
            //Get variables for drawing evertthing
            int y = (int)(HUDPosY * winScreen.WindowRect.Height);
            int x = (int)(LifesLeftPosX * winScreen.WindowRect.Width);
            int headSize = (int)Math.Round((FishHeadSize * winScreen.WindowRect.Width));
            
            //We need to offset the fishhead a bit so it seems to be more centered
            int HeadYOffset = -6;

            //Draw the head
            spriteBatch.Draw(fishHead, new Rectangle(x, y - HeadYOffset, headSize, headSize), Color.White);

            //Draw Number of lives
            Player player = game.PlayerManager.GetPlayer(playerIndex);
            livesStr.Length = 0;
            livesStr.Append("x");
            StringUtils.AppendInt(ref livesStr, player.LivesLeft);

            // The count starts where the icon ends, 40 pixels to the right for a 1280-wide window.
            x += headSize;
            spriteBatch.DrawString(hudFont,livesStr, new Vector2(x, y), Color.White);
        }

        /// <summary>
        /// Shows the covered percentage in white followed by the required percentage in light
        /// coral, for example "45%-" and "75%".
        /// </summary>
        private void RenderAreaCovered()
        {
            //Get variables for drawing evertthing
            int x = (int)(AreaLeftPosX * winScreen.WindowRect.Width);
            int y = (int)(HUDPosY * winScreen.WindowRect.Height);

            int coveredArea = game.Canvas.CoveredArea;
            int totalArea = game.Canvas.TotalArea;
            // Integer maths truncates: 4599 covered of 10000 gives 45, not 46.
            int coveredPercent = (100 * coveredArea) / totalArea;
            
            //Needed to convert to percentage
            int needToCover = (int)(100f*game.Canvas.PercentageNeededToFinishLevel);

            //Show the percentages
            areaStr.Length = 0;
            StringUtils.AppendInt(ref areaStr, coveredPercent);
            areaStr.Append("%-");
            spriteBatch.DrawString(hudFont, areaStr, new Vector2(x, y), Color.White);

            // The second string starts where the first one ends, using the font's measured width.
            x += (int)hudFont.MeasureString(areaStr).X;

            areaStr.Length = 0;
            StringUtils.AppendInt(ref areaStr, needToCover);
            areaStr.Append("%");            
            spriteBatch.DrawString(hudFont, areaStr, new Vector2(x, y), Color.LightCoral);
        }

        private void RenderMultiplierNotifications()
        {
            for (int i = 0; i < multiplierIncs.Count; i++)
            {
                spriteBatch.DrawString(hudFont, multiplierIncs[i].msg, multiplierIncs[i].pos, multiplierIncs[i].color);
            }
        }

        /// <summary>
        /// Stretches the HUD target over the setup info's render target size and flips it
        /// vertically while drawing; it only shows something useful after RenderToRenderTarget has
        /// filled the target.
        /// </summary>
        public void PresentHUDRenderTarget()
        {
            //Draw the rendertarget to the screen 
            int width = game.SetupInfo.RenderTargetWidth;
            int height = game.SetupInfo.RenderTargetHeight;
            Rectangle dest = new Rectangle(0, 0, width, height);
            spriteBatch.Begin();
            spriteBatch.Draw(hudRenderTarget, dest, null, Color.White, 0f, new Vector2(0, 0), SpriteEffects.FlipVertically, 0f);
            spriteBatch.End();
        }

        #endregion

        #region Callback Methods

        /// <summary>
        /// These three player events are subscribed but currently cause no UI change.
        /// </summary>
        public void OnPlayerFillsSpace(object sender)
        {
        }

        public void OnPlayerKillsEnemy(object sender)
        {
        }

        public void OnPlayerKillsPlayer(object sender)
        {
        }
        
        /// <summary>
        /// Raised when any player loses a life; the loss only counts once every player has no lives
        /// left.
        /// </summary>
        public void OnPlayerLosesALife(object sender)
        {
            //Any player alive!?
            bool allDead = true;
            // The loop stops at the first player who still has lives, leaving allDead false.
            for (int i = 0; allDead && i < game.PlayerManager.NumPlayers; ++i)
                allDead = game.PlayerManager.GetPlayer(i).LivesLeft <= 0;
            //If the game was already won before a player loses, then it shouldn't count as a loss
            if (allDead && !GameFinished)
                LoseGame();
        }

        /// <summary>
        /// The canvas finishing is always treated as a win.
        /// </summary>
        public void OnGameFinishedEvent(object sender)
        {
            WinGame();
        }

        /// <summary>
        /// Escape toggles the pause only when some player uses the keyboard; SetPause ignores it
        /// outside Playing and Paused.
        /// </summary>
        public void OnKeyReleasedEvent(object sender, KeyEventArgs args)
        {
            if (!ValidInputType(InputType.KEYBOARD))
                return;
            if (args.key == Keys.Escape)
            {
                SetPause(!Paused, InputType.KEYBOARD);
            }
        }

        /// <summary>
        /// The start button toggles the pause only when the pad's input type belongs to a player,
        /// and the pause screen is activated with that input type.
        /// </summary>
        public void OnGamepadPauseGame(object sender, GamePadEventArgs args)
        {
            InputType t = args.inputType;
            if (!ValidInputType(t))
                return;
            SetPause(!Paused, t);
        }

        /// <summary>
        /// Raised by the pause screen; the input type passed is ignored because SetPause only uses
        /// it when pausing.
        /// </summary>
        public void OnResumeGame()
        {
            pauseScreen.Deactivate();
            SetPause(false, InputType.INVALID);
        }

        /// <summary>
        /// Quitting from the pause menu records a quit with no score and sends the player to the
        /// level section before raising GoBackToMenu.
        /// </summary>
        public void OnPauseGoBackToMenu()
        {
            game.SetupInfo.GameFinishedInfo.FinishReason = GameFinishReason.QuitThroughMenu;
            game.SetupInfo.GameFinishedInfo.PlayerScore = -1;
            game.SetupInfo.GameFinishedInfo.ScreenAfterGame = ScreenAfterGame.LevelSection;
            OnGoBackToMenu();
        }

        /// <summary>
        /// The win and lose screens call this directly, leaving the finish data written by WinGame
        /// or LoseGame as it is.
        /// </summary>
        public void OnGoBackToMenu()
        {
            if (GoBackToMenu != null)
                GoBackToMenu();
        }

        public void OnPlayAgainLevel()
        {
            if (RestartLevel != null)
                RestartLevel();
        }

        public void OnPlayNextLevel()
        {
            if (PlayNexttLevel != null)
                PlayNexttLevel();
        }

        /// <summary>
        /// Moves from the start screen into play; Update then sets the time scale to 1 on the next
        /// frame.
        /// </summary>
        public void OnStartGame()
        {
            Debug.Assert(state == State.WaitingToStart, "How are we receiving this event if we are not in that screen?!");

            if (state == State.WaitingToStart)
            {
                state = State.Playing;
                startScreen.Deactivate();
                //Reset initial frame counter to wait before starting performance counters (GC already performed so this will happen at the most conveninent time)
                //We still need to call tick when the first frame starts
                FrameCounter.Instance.Reset();
            }
        }

        /// <summary>
        /// Leaving the level help always goes to the start screen, which Update activates on the
        /// next frame because it is not yet active.
        /// </summary>
        public void OnLeaveHelpScreen()
        {
            Debug.Assert(state == State.HelpScreen, "How are we receiving this event if we are not in the help screen state?!");
            if (state == State.HelpScreen)
            {
                state = State.WaitingToStart;
                helpScreen.Deactivate();
            }
        }

        /// <summary>
        /// The next screen is not activated here; Update activates it on the next frame because it
        /// is not yet active.
        /// </summary>
        public void OnLeaveFirstTimeHelpScreen()
        {
            Debug.Assert(state == State.FirstTimeHelpScreen, "How are we receiving this event if we are not in the first time help screen state?!");

            if (state == State.FirstTimeHelpScreen)
            {
                //Check if we should show a second help screen after this one
                if (helpScreen != null)
                {
                    state = State.HelpScreen;
                }
                else
                {
                    state = State.WaitingToStart;
                }

                firstTimeHelpScreen.Deactivate();
            }
        }
        #endregion
    }
}
