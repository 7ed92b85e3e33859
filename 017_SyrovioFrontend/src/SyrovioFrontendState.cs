/*
 * Runs the menu side of the game as one state of the state machine. LoadContent builds the shared
 * background scene and fourteen screens: the background gets progress 0 to 50 and the screens 50
 * to 100 in even steps, and each screen's events are then connected to the handlers below.
 * Activate chooses the first screen from the setup info. A handler only records nextScreen, and
 * the next Update makes the switch. Starting a game or quitting sets StateFinished; no further
 * screen change is accepted after that, and the screen stops updating.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared.GameStateMachine;
using Shared.Input;
using Shared.Utils;
using SyrovioSetupInfo;

namespace SyrovioFrontend
{
    /// <summary>
    /// The menu state: owns the frontend screens and the animated background scene behind them,
    /// and chains the screens along the events each one raises (logo -> initial screen -> main
    /// menu -> level select -> map select -> game; options, help pages, credits, confirm exit ->
    /// good-bye). It finishes when a game is to start, or, with QuitGame set, when the program is
    /// to end.
    /// </summary>
    public class SyrovioFrontendState : SyrovioBaseState
    {
        /// <summary>
        /// Set at the end of Activate and cleared first in Deactivate; while it is false,
        /// ChangeScreen, OnStartGame and OnQuitGame do nothing.
        /// </summary>
        private bool active = false;
        /// <summary>
        /// Once true, Update stops updating the current screen and screen changes are refused; only
        /// Activate clears it.
        /// </summary>
        private bool stateFinished = false;
        private bool contentReady = false;
        private bool quitGame = false;

        private BackgroundScene backgroundScene;

        private CompanyLogoScreen companyLogoScreen;
        private InitialScreen initialScreen;
        private MainMenuScreen mainMenuScreen;
        private LevelSelectScreen levelSelectScreen;
        private MapSelectScreen mapSelectScreen;
        private LeaderboardScreen leaderboardScreen;
        private OptionsScreen optionsScreen;
        private GraphicsSettingsChangedMsgScreen graphicsSettingsChangedMsgScreen;
        private HelpScreen helpScreen;
        private HelpScreen2 helpScreen2;
        private HelpEnemiesScreen helpEnemiesScreen;
        private CreditsScreen creditsScreen;
        private ConfirmExitScreen confirmExitScreen;
        private GoodByeScreen goodByeScreen;
        private List<SyrovioScreen> screens = new List<SyrovioScreen>();

        /// <summary>
        /// Null until Activate. Update and Render use it without a check, so Activate must be
        /// called before them.
        /// </summary>
        private SyrovioScreen currentScreen = null;
        /// <summary>
        /// The screen shown before the current one (where "No" on the confirm-exit screen goes back to).
        /// </summary>
        private SyrovioScreen previousScreen = null;
        /// <summary>
        /// Screen changes asked for by the screens' events are made at the start of the next
        /// Update, outside the input events that raised them.
        /// </summary>
        private SyrovioScreen nextScreen = null;

        public SyrovioFrontendState(GameSetupInfo setupInfo)
        {
            this.setupInfo = setupInfo;

            // The sprite batch is made here, before LoadContent, because every screen is
            // constructed with it there.
            SpriteBatch = new SpriteBatch(Graphics);
        }

        #region Properties
        public override bool Active
        {
            get { return active; }
        }

        public override bool StateFinished
        {
            get { return stateFinished; }
        }

        public override bool ContentReady
        {
            get { return contentReady; }
        }

        /// <summary>
        /// Set with StateFinished when the player chose to leave the program.
        /// </summary>
        public bool QuitGame
        {
            get { return quitGame; }
        }

        public SyrovioScreen CurrentScreen
        {
            // A pending change comes first, so callers see the screen that will be shown from the
            // next Update on.
            get { return nextScreen ?? currentScreen; }
        }

        public BackgroundScene BackgroundScene
        {
            get { return backgroundScene; }
        }
        #endregion

        #region State methods
        public override void LoadContent(ILoadingProgressMgr loadingProgressMgr)
        {
            Log.WriteLine("Frontend State LoadContent()");

            // The render target must exist before windowRect below, which takes its size from it.
            CreateFinalRenderTarget();

            // The background gets the first half of this state's progress. StartRange reports 0 at
            // once, and the explicit 50 after LoadContent marks the half as done whatever the
            // scene itself reported.
            backgroundScene = new BackgroundScene(Graphics, Content, InputManager,
                NestedLoadingProgressMgr.StartRange(loadingProgressMgr, 0f, 50f));
            backgroundScene.LoadContent();
            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 50f);

            Rectangle windowRect = new Rectangle(0, 0, finalRenderTarget.Width, finalRenderTarget.Height);

            companyLogoScreen = new CompanyLogoScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, backgroundScene);
            initialScreen = new InitialScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            mainMenuScreen = new MainMenuScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            levelSelectScreen = new LevelSelectScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            mapSelectScreen = new MapSelectScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            leaderboardScreen = new LeaderboardScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            optionsScreen = new OptionsScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            graphicsSettingsChangedMsgScreen = new GraphicsSettingsChangedMsgScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, backgroundScene);
            helpScreen = new HelpScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            helpScreen2 = new HelpScreen2(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            helpEnemiesScreen = new HelpEnemiesScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            creditsScreen = new CreditsScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, setupInfo, backgroundScene);
            confirmExitScreen = new ConfirmExitScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, backgroundScene);
            goodByeScreen = new GoodByeScreen(Content, Graphics, SpriteBatch, InputManager, windowRect, backgroundScene);

            screens.AddRange(new SyrovioScreen[] { companyLogoScreen, initialScreen, mainMenuScreen, levelSelectScreen,
                mapSelectScreen, leaderboardScreen, optionsScreen, graphicsSettingsChangedMsgScreen, helpScreen,
                helpScreen2, helpEnemiesScreen, creditsScreen, confirmExitScreen, goodByeScreen });

            for (int i = 0; i < screens.Count; ++i)
            {
                screens[i].LoadResources();
                // Each screen adds an equal share of the second half. With 14 screens, the report
                // after the seventh is 50 + 50 * 7 / 14 = 75, and after the last it is 100.
                NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 50f + 50f * (i + 1) / screens.Count);
            }

            RegisterScreenEvents();

            contentReady = true;
            Log.WriteLine("Successfully Finished Loading content for the Frontend State");
        }

        public override void UnloadContent()
        {
            currentScreen = null;
            nextScreen = null;
            screens.Clear();

            if (backgroundScene != null)
            {
                backgroundScene.UnloadContent();
                backgroundScene = null;
            }
            DestroyRenderTargets();
            contentReady = false;
            setupInfo = null;
        }

        public override void Activate(ILoadingProgressMgr loadingProgressMgr)
        {
            Log.WriteLine("Activating Frontend State");

            // Cleared so that a state activated again after a game starts fresh and can finish
            // again.
            stateFinished = false;
            quitGame = false;

            MusicSelector.Instance.PlayFrontendMusic();

            // The screen history of the last activation is dropped. Until the first switch, going
            // back from confirm exit therefore falls to the main menu.
            previousScreen = null;
            nextScreen = null;
            // Which screen opens depends on how the last game ended; any value other than the
            // three listed in GetScreenAfterGame gives the map select screen.
            currentScreen = GetScreenAfterGame(setupInfo.GameFinishedInfo.ScreenAfterGame);
            currentScreen.Activate(ScreensInputType);

            active = true;
            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 100f);
        }

        public override void Deactivate(ILoadingProgressMgr loadingProgressMgr)
        {
            active = false;

            // Only an active screen is deactivated, so calling Deactivate before Activate or twice
            // does not deactivate a screen again.
            if (currentScreen != null && currentScreen.Active)
                currentScreen.Deactivate();
            nextScreen = null;

            Log.WriteLine("Frontend State Successfully Deactivated");
        }

        public override void Update(GameTime gameTime)
        {
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Example: the main menu raises GoToOptionsEvent in its Update, and OnGoToOptions sets
            // nextScreen. On the next Update the main menu is deactivated and becomes
            // previousScreen. The options screen is then activated and updated in the same call.
            if (nextScreen != null)
            {
                currentScreen.Deactivate();
                previousScreen = currentScreen;
                currentScreen = nextScreen;
                nextScreen = null;
                currentScreen.Activate(ScreensInputType);
            }

            backgroundScene.Update(deltaTime);
            if (!stateFinished)
                currentScreen.Update(deltaTime);
        }

        public override void Render(float timeElapsedInSecs)
        {
            // The background is drawn first, to whatever target is set. The screen then draws into
            // the final render target, which it is also given.
            backgroundScene.Render(timeElapsedInSecs);

            Graphics.SetRenderTarget(finalRenderTarget);
            currentScreen.Render(timeElapsedInSecs, finalRenderTarget);
            // In XNA null selects the back buffer again, so the final target is no longer bound
            // when it is presented.
            Graphics.SetRenderTarget(null);

            PresentFinalRenderTarget();
        }
        #endregion

        #region Screen flow
        /// <summary>
        /// The input type the screens listen to: the user's once one has started, else the keyboard.
        /// </summary>
        private InputType ScreensInputType
        {
            get { return User != null ? User.InputType : InputType.Keyboard; }
        }

        private SyrovioScreen GetScreenAfterGame(ScreenAfterGame screenAfterGame)
        {
            switch (screenAfterGame)
            {
                case ScreenAfterGame.CompanyLogo:
                    return companyLogoScreen;
                case ScreenAfterGame.InitialScreen:
                    return initialScreen;
                case ScreenAfterGame.MainMenu:
                    return mainMenuScreen;
                default:
                    // Back from a level (its end screen or the pause menu): the map of its chapter.
                    return mapSelectScreen;
            }
        }

        private void ChangeScreen(SyrovioScreen screen)
        {
            // Requests are refused while the state is inactive or finished, so a screen event
            // raised after a game was started cannot queue a screen. Two requests in one frame
            // leave only the later one, since nextScreen is overwritten.
            if (active && !stateFinished)
                nextScreen = screen;
        }

        private void FinishState(bool quit)
        {
            // No screen change is made here: the current screen stays shown and just stops
            // updating.
            quitGame = quit;
            stateFinished = true;
        }

        /// <summary>
        /// Several events share a handler; for example, the initial screen's quit and the main
        /// menu's exit both lead to the confirm-exit screen.
        /// </summary>
        private void RegisterScreenEvents()
        {
            companyLogoScreen.ScreenFinishedEvent += OnGoToInitialScreen;

            initialScreen.ScreenFinishedEvent += OnGoToMainMenu;
            initialScreen.QuitGameEvent += OnGoToConfirmExit;

            mainMenuScreen.GoToNormalGameEvent += OnGoToNormalGame;
            mainMenuScreen.GoToTimeTrialEvent += OnGoToTimeTrial;
            mainMenuScreen.GoToCoopGameEvent += OnGoToCoopGame;
            mainMenuScreen.GoToOptionsEvent += OnGoToOptions;
            mainMenuScreen.GoToHelpEvent += OnGoToHelp;
            mainMenuScreen.GoToCreditsEvent += OnGoToCredits;
            mainMenuScreen.ExitEvent += OnGoToConfirmExit;

            levelSelectScreen.StartGame += OnGoToMapSelect;
            levelSelectScreen.GoBackToMainMenu += OnGoToMainMenu;

            mapSelectScreen.StartGame += OnStartGame;
            mapSelectScreen.GoBackToLevelSelect += OnGoToLevelSelect;
            mapSelectScreen.GoToLeaderboards += OnGoToLeaderboards;

            leaderboardScreen.GoBackToMapSelect += OnGoToMapSelect;

            optionsScreen.GoBackToMainMenu += OnGoToMainMenu;
            optionsScreen.GoToGraphicsChangedMessage += OnGoToGraphicsChangedMessage;
            graphicsSettingsChangedMsgScreen.GoBackEvent += OnGoToMainMenu;
            // After a graphics change, the player can go straight to the good-bye screen without
            // the confirm-exit step.
            graphicsSettingsChangedMsgScreen.QuitGameEvent += OnGoToGoodBye;

            helpScreen.GoBackToMainMenu += OnGoToMainMenu;
            helpScreen.GoToNextHelpScreen += OnGoToHelp2;
            helpScreen2.GoBackToMainMenu += OnGoToMainMenu;
            helpScreen2.GoToNextHelpScreen += OnGoToHelpEnemies;
            helpEnemiesScreen.GoBackToMainMenu += OnGoToMainMenu;

            creditsScreen.GoBackToMainMenu += OnGoToMainMenu;

            confirmExitScreen.QuitGameEvent += OnGoToGoodBye;
            // "No" returns to previousScreen, which the switch into the confirm-exit screen set to
            // the screen it was opened from.
            confirmExitScreen.GoBackEvent += OnGoBackFromConfirmExit;

            goodByeScreen.ScreenFinishedEvent += OnQuitGame;
        }
        #endregion

        #region Screen event handlers
        public void OnGoToInitialScreen(object sender) { ChangeScreen(initialScreen); }
        public void OnGoToMainMenu(object sender) { ChangeScreen(mainMenuScreen); }
        public void OnGoToLevelSelect(object sender) { ChangeScreen(levelSelectScreen); }
        public void OnGoToMapSelect(object sender) { ChangeScreen(mapSelectScreen); }
        public void OnGoToLeaderboards(object sender) { ChangeScreen(leaderboardScreen); }
        public void OnGoToOptions(object sender) { ChangeScreen(optionsScreen); }
        public void OnGoToGraphicsChangedMessage(object sender) { ChangeScreen(graphicsSettingsChangedMsgScreen); }
        public void OnGoToHelp(object sender) { ChangeScreen(helpScreen); }
        public void OnGoToHelp2(object sender) { ChangeScreen(helpScreen2); }
        public void OnGoToHelpEnemies(object sender) { ChangeScreen(helpEnemiesScreen); }
        public void OnGoToCredits(object sender) { ChangeScreen(creditsScreen); }
        public void OnGoToConfirmExit(object sender) { ChangeScreen(confirmExitScreen); }
        public void OnGoToGoodBye(object sender) { ChangeScreen(goodByeScreen); }

        public void OnGoBackFromConfirmExit(object sender)
        {
            // previousScreen is null only before the first switch since activation; the main menu
            // is the fallback then.
            ChangeScreen(previousScreen ?? mainMenuScreen);
        }

        public void OnGoToNormalGame(object sender)
        {
            // The same setupInfo object was given to the level select screen, so it sees this game
            // type when it is activated on the next Update. The two handlers below differ only in
            // the type they set.
            setupInfo.GameType = GameType.NormalGame;
            ChangeScreen(levelSelectScreen);
        }

        public void OnGoToTimeTrial(object sender)
        {
            setupInfo.GameType = GameType.TimeTrial;
            ChangeScreen(levelSelectScreen);
        }

        public void OnGoToCoopGame(object sender)
        {
            setupInfo.GameType = GameType.CoopGame;
            ChangeScreen(levelSelectScreen);
        }

        /// <summary>
        /// The map select screen has filled the setup info (level, players): the game state takes over.
        /// </summary>
        public void OnStartGame(object sender)
        {
            // The same guard as in ChangeScreen: once the state has finished, a later start or
            // quit leaves the flags alone. A start followed by a quit in one frame therefore still
            // ends with QuitGame false.
            if (active && !stateFinished)
                FinishState(false);
        }

        public void OnQuitGame(object sender)
        {
            if (active && !stateFinished)
                FinishState(true);
        }
        #endregion
    }
}
