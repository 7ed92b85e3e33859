using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Shared.Input;
using Shared.GUI2D;
using SyrovioSetupInfo;

namespace SyrovioFrontend
{
    // ==============================================================
    /// <summary>
    /// The Initial screen for the game
    /// </summary>
    /// <date>2-1-2010</date>
    // ==============================================================
    public class InitialScreen : SyrovioScreen
    {
        /// <summary>
        /// Constants used for the sign-in process
        /// </summary>
        public enum ScreenState
        {
            /// <summary>
            /// Order of the flow: wait for start, sign in, pick storage, then finish and load the
            /// profile.
            /// </summary>
            WaitingForButtonPress,
            SigningInUser,
            SelectingStorage,
            Finished,
        }

        #region Private vars...

        ///<summary>
        ///Minimum time for allowing quit message box (in seconds)
        ///</summary>
        private const float MinTimeToAllowAnotherExitMessageBox = 0.15f;

        //
        // How long the fade in of the screen lasts
        public const float FadeInTime = 2.0f;

        //
        // The amount of time for the flashing
        private float flashingTimer = 0.0f;

        // 
        // The time to fade in the screen
        private float fadeInTimer = 0.0f;

        // 
        // Storage related vars
        private GameSetupInfo setupInfo;
        /// <summary>
        /// Cleared by the sign-in paths; nothing in this class ever assigns a real device.
        /// </summary>
        private StorageDevice device;
        private StorageContainer container;
        /// <summary>
        /// Guards StartSelectingStorageDevice so it runs once per activation while Update keeps
        /// calling it each frame.
        /// </summary>
        private bool storageSelectorStarted = false;

        // the time since the last time the quit dialog was shown
        private float timerToAllowAnotherQuit = 0.0f;

        // 
        // The state of the screen
        private ScreenState state = ScreenState.WaitingForButtonPress;

        // 
        // Controls on the screen
        private ShadowTextLabel pressAToStartLabel;
        private ShadowTextLabel pressBToExitLabel;
        private Label aButtonLabel;
        private Label bButtonLabel;

        #endregion

        #region Public vars...

        //
        // The events that can happen on the screen
        private ScreenEventDelegate screenFinishedEvent;
        private ScreenEventDelegate quitGameEvent;

        /// <summary>
        /// Not read anywhere in this class; the user name comes from the environment in Activate.
        /// </summary>
        public static string DefaultUserName = "user";

        // 
        // Public properties of the screen
        /// <summary>
        /// The Screen state
        /// </summary>
        public ScreenState State
        {
            get { return state; }
        }
        /// <summary>
        /// The string name of the signed in user or "User" if none
        /// is signed in
        /// </summary>
        public string SignedInUserName 
        {
            get; private set;
        }
        /// <summary>
        /// The type of the input that the user will use to access the 
        /// menu system with initially
        /// </summary>
        public InputType ActiveUserInputType
        {
            get; private set;
        }
        /// <summary>
        /// The signed in user provided by the xbox system
        /// </summary>
        public SignedInGamer SignedInUser
        {
            // Always null here, so SignedIn takes its no-user branch and OnSignIn never calls it.
            get
            {
                return null;
            }
        }
        /// <summary>
        /// The storage container that was selected during the startup
        /// </summary>
        public StorageContainer StorageContainer
        {
            get { return container; }
        }

        #endregion

        #region Events...

        // ==============================================================
        /// <summary>
        /// An event that is fired on when the screen is finished
        /// </summary>
        // ==============================================================
        public event ScreenEventDelegate ScreenFinishedEvent
        {
            // Lock-free compare-and-swap subscribe, retried until no other thread changed the
            // field in between.
            add
            {
                ScreenEventDelegate temp;
                do
                {
                    temp = screenFinishedEvent;
                }
                while (temp != System.Threading.Interlocked.CompareExchange(
                    ref screenFinishedEvent,
                    (ScreenEventDelegate)Delegate.Combine(temp, value), temp));

            }
            remove
            {
                ScreenEventDelegate temp;
                do
                {
                    temp = screenFinishedEvent;
                }
                while (temp != System.Threading.Interlocked.CompareExchange(
                    ref screenFinishedEvent,
                    (ScreenEventDelegate)Delegate.Remove(temp, value), temp));

            }
        }

        // ==============================================================
        /// <summary>
        /// An event that is fired when someone says they want to quit
        /// the game
        /// </summary>
        // ==============================================================
        public event ScreenEventDelegate QuitGameEvent
        {
            // Same compare-and-swap pattern as ScreenFinishedEvent.
            add
            {
                ScreenEventDelegate temp;
                do
                {
                    temp = quitGameEvent;
                }
                while (temp != System.Threading.Interlocked.CompareExchange(
                    ref quitGameEvent,
                    (ScreenEventDelegate)Delegate.Combine(temp, value), temp));

            }
            remove
            {
                ScreenEventDelegate temp;
                do
                {
                    temp = quitGameEvent;
                }
                while (temp != System.Threading.Interlocked.CompareExchange(
                    ref quitGameEvent,
                    (ScreenEventDelegate)Delegate.Remove(temp, value), temp));

            }
        }
        #endregion
        
        // ==============================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="content">The content manager that contains all 
        /// game assets to draw the screen</param>
        /// <param name="graphics">The graphics device used for drawing</param>
        /// <param name="spriteBatch">The spritebatch used for 2d 
        /// rendering</param>
        /// <param name="inputManager">The input manager to that handles 
        /// input for the screen</param>
        /// <param name="windowRect">The rectangle that is used to draw 
        /// the window image</param>
        /// <param name="setupInfo">The setup info for this game</param>
        /// <param name="backgroundScene">The background rendering scene</param>
        // ==============================================================
        public InitialScreen(ContentManager content, GraphicsDevice graphics,
                    SpriteBatch spriteBatch, InputManager inputManager, 
                    Rectangle windowRect, GameSetupInfo setupInfo,
                    BackgroundScene backgroundScene) : 
                    base(content, graphics, spriteBatch, inputManager, 
                    windowRect, "Initial Screen", backgroundScene)
        {
            // Only checked in debug builds; a release build stores the null and SetUpUser would
            // then fail.
            System.Diagnostics.Debug.Assert(setupInfo != null,
                            "You can't pass a null setup info to the screens");
            this.setupInfo = setupInfo;
            // Default until Enter, A or Start records which input began the game.
            ActiveUserInputType = InputType.KEYBOARD;

            // Add in the logo
            Label logo = new Label(this, "Frontend/Labels/Logo_First_Screen",
                                   new Vector2(0.5f, 0.35f), 
                                   GUILocation.CENTERED_BOTH);
            AddControl(logo);
            // The controller button graphics are hidden on every Activate and not shown again in
            // this class.
            aButtonLabel = new Label(this, 
                                    "Frontend/Labels/xboxControllerButtonABig",
                                    new Vector2(0.37f, 0.72f), 
                                    GUILocation.CENTERED_BOTH);
            AddControl(aButtonLabel);
            bButtonLabel = new Label(this,
                                    "Frontend/Labels/xboxControllerButtonB",
                                    new Vector2(0.414f, 0.873f),
                                    GUILocation.CENTERED_BOTH);
            AddControl(bButtonLabel);

            // Tell the user how to start the game            
            pressAToStartLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont",
                                              "Enter to Start", Color.White, Color.Black, 2,
                                              new Vector2(0.5f, 0.725f),
                                              GUILocation.CENTERED_BOTH);
            AddControl(pressAToStartLabel);

            // Tell the user they can press B to exit
            pressBToExitLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", 
                                              "Esc to Exit", Color.White, Color.Black, 2,
                                              new Vector2(0.5f, 0.875f),
                                              GUILocation.CENTERED_BOTH);
            AddControl(pressBToExitLabel);
        }

        // ==============================================================
        /// <summary>
        /// Destructor
        /// </summary>
        // ==============================================================
        ~InitialScreen()
        {
            // Finalizer runs on the finalizer thread; it unhooks input events only if the screen
            // was left active.
            if (Active == true)
                Deactivate();
        }

        // ==============================================================
        /// <summary>
        /// Loads the resources from the content manager
        /// </summary>
        // ==============================================================
        public override void LoadResources()
        {
            base.LoadResources();
        }

        // ==============================================================
        /// <summary>
        /// Activates the screen
        /// </summary>
        /// <param name="inputType">The input type that the screen can 
        /// be accessed from</param>
        // ==============================================================
        public override void Activate(InputType inputType)
        {
            //
            // Always use local gamer now, regardless of controller
            SignedInUserName = System.Environment.UserName;

            //
            // Reset the visible bits
            aButtonLabel.Visible = false;
            bButtonLabel.Visible = false;

            //
            // Zero all items
            state = ScreenState.WaitingForButtonPress;
            storageSelectorStarted = false;

            //
            // Register the events
            if (Active == false)
                RegisterCallbacks(true);

            //
            // Dispose of the old container
            if (container != null && container.IsDisposed == false)
            {
                // A container left from an earlier run is released before the flow restarts.
                container.Dispose();
                container = null;
            }

            // 
            // Zero the timers
            flashingTimer = 0.0f;
            fadeInTimer = 0.0f;

            // 
            // Start the background fully masked
            BackgroundImageColorMask = Color.Black;

            
            //
            // Reset the time since last quit prompt, so pressing start
            // right away doesn't also trigger immediate quit after return
            // from signing in.
            timerToAllowAnotherQuit = 0.0f;
            
            // Called last because the Active check above must still see the state from before this
            // activation.
            base.Activate(inputType);
        }

        // ==============================================================
        /// <summary>
        /// Deactivates the screen
        /// </summary>
        // ==============================================================
        public override void Deactivate()
        {
            if (Active == true)
                RegisterCallbacks(false);

            base.Deactivate();
        }

        // ==============================================================
        /// <summary>
        /// Updates the state of the screen
        /// </summary>
        /// <param name="elapsedInSecs">The amount of time that has 
        /// elapsed since the last frame</param>
        // ==============================================================
        public override void Update(float elapsedInSecs)
        {
            // Update always ticks the quit timer, whatever state the screen is in.
            base.Update(elapsedInSecs);

            //
            // Keep counting since last quit prompt activation
            timerToAllowAnotherQuit += elapsedInSecs;

            //
            // Based on the state of the screen update it
            switch (state)
            {
                case ScreenState.WaitingForButtonPress:
                    UpdateWaitingForButtonPress(elapsedInSecs);
                    break;
                case ScreenState.SigningInUser:
                    UpdateSigningInUser(elapsedInSecs);
                    break;
                case ScreenState.SelectingStorage:
                    UpdateSelectingStorage(elapsedInSecs);
                    break;
                case ScreenState.Finished:
                    UpdateFinished(elapsedInSecs);
                    break;
            }
        }

        // ==============================================================
        /// <summary>
        /// Renders the screen 
        /// </summary>
        /// <param name="elapsedInSecs">The amount of time that has 
        /// elapsed since the last frame</param>
        /// <param name="finalRenderTarget">The final render target to render to</param>
        // ==============================================================
        public override void Render(float elapsedInSecs, RenderTarget2D finalRenderTarget)
        {
            // Writes to the console every frame.
            Console.WriteLine("Render Initial Scren!");
            SpriteBatch.Begin();
            RenderBackground(elapsedInSecs);
            // Controls are drawn in the order they were added, so later labels draw over earlier
            // ones.
            foreach (IControl control in Controls)
                control.Render(elapsedInSecs);
            SpriteBatch.End();
        }

        #region State update functions...

        // ==============================================================
        /// <summary>
        /// Controls the updating of the screen while waiting for a 
        /// button press
        /// </summary>
        /// <param name="elapsedInSecs">The amount of time that has 
        /// elapsed since the last frame</param>
        // ==============================================================
        private void UpdateWaitingForButtonPress(float elapsedInSecs)
        {
            //
            // Update the fading in timer
            {
                fadeInTimer += elapsedInSecs;
                // Ramps from 0 to 1 over FadeInTime and is clamped at 1; for example 0.5 s gives a
                // mask of 0.25.
                float maskLevel = Math.Min(1.0f, fadeInTimer / FadeInTime);
                BackgroundImageColorMask = new Color(maskLevel, maskLevel, maskLevel);
            }

            //
            // Update the flashing
            flashingTimer += elapsedInSecs;
            // Keeps the timer in the range 0 to 1 even after a long frame; a loop rather than a
            // single subtraction handles frames longer than a second.
            while (flashingTimer > 1.0f)
                flashingTimer--;
            // Visible for the first half of each second, so the prompt blinks once a second.
            pressAToStartLabel.Visible = flashingTimer <= 0.50f;
        }

        // ==============================================================
        /// <summary>
        /// Controls the updating of the screen while signing in
        /// </summary>
        /// <param name="elapsedInSecs">The amount of time that has 
        /// elapsed since the last frame</param>
        // ==============================================================
        private void UpdateSigningInUser(float elapsedInSecs)
        {
            // Guide.IsVisible is from the XNA gamer services; the references are cleared once the
            // system guide is closed.
            if(Guide.IsVisible==false)
            {
                device=null;
                container=null;
            }
        }

        // ==============================================================
        /// <summary>
        /// Controls the updating of the screen while selecting storage 
        /// for the user
        /// </summary>
        /// <param name="elapsedInSecs">The amount of time that has 
        /// elapsed since the last frame</param>
        // ==============================================================
        private void UpdateSelectingStorage(float elapsedInSecs)
        {
            // Runs every frame in this state, but the flag inside limits it to one attempt.
            if (storageSelectorStarted == false)
                StartSelectingStorageDevice();
        }

        // ==============================================================
        /// <summary>
        /// Controls the updating of the screen if it is finished
        /// </summary>
        /// <param name="elapsedInSecs">The amount of time that has 
        /// elapsed since the last frame</param>
        // ==============================================================
        private void UpdateFinished(float elapsedInSecs)
        {
            // The profile is built and loaded before the event, so subscribers see the finished
            // setupInfo.User.
            SetUpUser();

            // 
            // Fire off the event
            if (screenFinishedEvent != null)
                screenFinishedEvent(this);
        }
        #endregion

        #region Event Registration...

        // ==============================================================
        /// <summary>
        /// Registers the event callbacks
        /// </summary>
        // ==============================================================
        private void RegisterCallbacks(bool register)
        {
            // All register and unregister lists must stay the same, or handlers pile up on the
            // static SignedInGamer events across activations.
            if (register == true)
            {
                InputManager.KeyReleasedEvent += OnKeyReleased;
                InputManager.AGamePadButtonReleasedEvent +=OnGamePadAButtonReleased;
                InputManager.BGamePadButtonReleasedEvent +=OnGamePadBButtonReleased;
                InputManager.StartGamePadButtonReleasedEvent +=OnGamePadStartButtonReleased;

                SignedInGamer.SignedIn += OnSignIn;
                SignedInGamer.SignedOut += OnSignOut;
            }
            else
            {
                InputManager.KeyReleasedEvent -= OnKeyReleased;
                InputManager.AGamePadButtonReleasedEvent -=OnGamePadAButtonReleased;
                InputManager.BGamePadButtonReleasedEvent -=OnGamePadBButtonReleased;
                InputManager.StartGamePadButtonReleasedEvent -=OnGamePadStartButtonReleased;

                SignedInGamer.SignedIn -= OnSignIn;
                SignedInGamer.SignedOut -= OnSignOut;
            }
        }

        // ==============================================================
        /// <summary>
        /// Starts the SignIn process
        /// </summary>
        // ==============================================================
        private void StartSignInProcess()
        {
            // Skips real sign-in and goes to storage selection, so the SigningInUser state set by
            // callers lasts only until this runs.
            state = ScreenState.SelectingStorage;
            
        }

        // ==============================================================
        /// <summary>
        /// Fires when the sign in process is finished
        /// </summary>
        // ==============================================================
        private void SignedIn()
        {
            // SignedInUser is always null, so this always sets the fallback name "User",
            // overwriting the environment name.
            if (SignedInUser != null)
            {
                SignedInUserName = SignedInUser.Gamertag;
                state = ScreenState.SelectingStorage;
                StartSelectingStorageDevice();
            }
            else
            {
                device = null;
                container = null;
                state = ScreenState.Finished;
                SignedInUserName = "User";
            }
        }

        // ==============================================================
        /// <summary>
        /// Starts up the FinishedSelectingStorage process
        /// </summary>
        // ==============================================================
        private void StartSelectingStorageDevice()
        {
            // Re-entry guard; Activate clears the flag for the next run.
            if (storageSelectorStarted == true)
                return;
            storageSelectorStarted = true;

            // Called directly, so the state moves to Finished in the same frame.
            StorageDeviceSelected();
           
            
        }

        // ==============================================================
        /// <summary>
        /// Fires when the storage device has been selected
        /// </summary>
        // ==============================================================
        private void StorageDeviceSelected()
        {
            state = ScreenState.Finished;
        }

        // ==============================================================
        /// <summary>
        /// Sets up the user
        /// </summary>
        // ==============================================================
        private void SetUpUser()
        {
            // A new UserInfo replaces any earlier one, keyed to the input type that started the
            // game.
            setupInfo.User = new UserInfo(ActiveUserInputType);
            setupInfo.User.Name = SignedInUserName;
            setupInfo.User.LoadUserData();
        }

        // ==============================================================
        /// <summary>
        /// When a key is released.  This will control if we start 
        /// the first storage selector event.  If we aren't waiting 
        /// on the button we aren't going to start it.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The keyboard event arguments</param>
        // ==============================================================
        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Escape and Enter are ignored while inactive, even though the handler may still be
            // subscribed.
            if (this.Active == false)
                return;

            // Start on enter
            if (args.key == Keys.Enter)
            {
                // Start only counts while waiting; repeated Enter during the flow is ignored.
                if (state == ScreenState.WaitingForButtonPress)
                {
                    ActiveUserInputType = InputType.KEYBOARD;
                    state = ScreenState.SigningInUser;
                    StartSignInProcess();
                }
            }

            // Exit on escape
            if (args.key == Keys.Escape)
            {
                // Quit needs both the waiting state and at least 0.15 s since activation, so a key
                // released right after returning cannot trigger quit.
                if (   state == ScreenState.WaitingForButtonPress
                    && timerToAllowAnotherQuit >= MinTimeToAllowAnotherExitMessageBox)
                {
                    if (quitGameEvent != null)
                        quitGameEvent(this);
                }
            }
        }

        // ==============================================================
        /// <summary>
        /// When the action button is pressed on the gamepad.  This will 
        /// control if we start the first storage selector event.  If 
        /// we aren't waiting on the button we aren't going to start it.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The gamepad event arguments</param>
        // ==============================================================
        public void OnGamePadAButtonReleased(object sender, 
                                             GamePadEventArgs args)
        {
            if (this.Active == false)
                return;

            if (state == ScreenState.WaitingForButtonPress)
            {
                // The pad's input type becomes the active input type, which later screens
                // compare with args.inputType.
                ActiveUserInputType = args.inputType;
                state = ScreenState.SigningInUser;
                StartSignInProcess();
            }
        }
        
        // ==============================================================
        /// <summary>
        /// When the B button is released on the gamepad.  This will 
        /// ask to quit the game if we are waiting on the button.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The gamepad event arguments</param>
        // ==============================================================
        public void OnGamePadBButtonReleased(object sender,
                                             GamePadEventArgs args)
        {
            // Unlike the other handlers, this one has no Active check and relies only on the state
            // and the timer.
            if (state == ScreenState.WaitingForButtonPress)
            {
                if(timerToAllowAnotherQuit >= MinTimeToAllowAnotherExitMessageBox
                    && quitGameEvent != null)
                        quitGameEvent(this);
            }
        }

        // ==============================================================
        /// <summary>
        /// When the start button is pressed on the gamepad.  This will 
        /// control if we start the first storage selector event.  If 
        /// we aren't waiting on the button we aren't going to start it.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The gamepad event arguments</param>
        // ==============================================================
        public void OnGamePadStartButtonReleased(object sender,
                                                 GamePadEventArgs args)
        {
            if (this.Active == false)
                return;

            // Start does the same as A, so either button begins the game.
            if (state == ScreenState.WaitingForButtonPress)
            {
                ActiveUserInputType = args.inputType;
                state = ScreenState.SigningInUser;
                StartSignInProcess();
            }
        }

        // ==============================================================
        /// <summary>
        /// When a user signs in.  
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The signed in event arguments</param>
        // ==============================================================
        public void OnSignIn(object sender, SignedInEventArgs args)
        {
            // SignedInUser is always null, so this never calls SignedIn.
            if (SignedInUser != null && state != ScreenState.WaitingForButtonPress)
                SignedIn();
        }

        // ==============================================================
        /// <summary>
        /// When a user signs out.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The signed out event arguments</param>
        // ==============================================================
        public void OnSignOut(object sender, SignedOutEventArgs args)
        {
            
        }

        // ==============================================================
        /// <summary>
        /// Finished selecting the storage 
        /// </summary>
        // ==============================================================
        public void FinishedSelectingStorage(IAsyncResult result)
        {
        }

        public void FinishedOpeningContainer(IAsyncResult result)
        {
        }

        #endregion
    }
}
