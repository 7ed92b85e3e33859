/*
 * Runs the game window and a stack of screens, and defines a draggable slider button.
 * ScreenManager creates the input, draw, particle, message, audio, console and name managers. It
 * then builds the SFML window from saved options and command-line switches, and registers itself
 * in Assets.screenManager so other code, SliderButton included, reaches those managers through it.
 * Each Update call pumps window events, handles global hotkeys, updates every screen from bottom
 * to top, gives input only to the top screen, removes Deactivated screens and then calls Draw. The
 * screen list keeps the top screen last; AddScreen pushes, and KillScreen marks screens for the
 * sweep in Update.
 */
using System;
using System.Drawing;
using SFML.Graphics;
using SFML.Window;
using System.Collections.Generic;
using Color = SFML.Graphics.Color;
using Image = SFML.Graphics.Image;

namespace TalnoNo
{
    /// <summary>
    /// This is the main "CORE" of the game engine.
    /// This class does EVERYTHING basically.
    /// This class holds the current game window.
    /// This class initializes all the game logic, drawing, audio, input, particles, and even menus.
    /// This class runs all the screens of the game, anything you see on the screen starts from here.
    /// This class also handles switching screens and adding screens which is what menus are. 
    /// This is essentially the entire game engine itself.
    /// </summary>
    public class ScreenManager
    {
        private RenderWindow app;
        /// <summary>
        /// Screen stack in draw order: index 0 is drawn first, and the last entry is the top
        /// screen, the only one that receives input.
        /// </summary>
        private List<Screen> screens = new List<Screen>();
        private AudioManager audioManager;
        private ParticleManager particleManager;
        private MessageQueue messageQueue;
        private DrawManager drawManager;
        private NameGenerator nameGenerator;
        private DebugConsole debugconsole;
        private InputManager inputManager;

        /// <summary>
        /// Cursor shapes that ChangeCursor maps to a sprite and a hotspot origin.
        /// </summary>
        public enum MouseCursor
        {
            normal,
            finger,
            move
        }

        /// <summary>
        /// Cursor sprite and hotspot origin for each player, indexed by player. Both arrays are
        /// sized Constants.MAXPLAYERS, and Draw reads indices up to 2 when three players are
        /// configured.
        /// </summary>
        private SpriteData[] mouseImage;
        private Vector2[] mouseOrigin;

        /// <summary>
        /// Seconds Tab has been held without release. Update restarts the screen stack once this
        /// reaches 1.5, and isPAXResetting stops that from repeating while Tab stays down.
        /// </summary>
        private float PAXResetTimer;
        private bool isPAXResetting;

        public ScreenManager(string[] args)
        {
            // The managers must exist before ChangeAppWindow runs, because it hooks inputManager's
            // events onto the new window.
            inputManager = new InputManager();
            drawManager = new DrawManager();
            particleManager = new ParticleManager();
            messageQueue = new MessageQueue();
            audioManager = new AudioManager();
            debugconsole = new DebugConsole();
            nameGenerator = new NameGenerator();

            ChangeAppWindow(true, args);

            // Published globally after the window exists; OnClosed, Update and SliderButton all
            // reach the managers through Assets.screenManager.
            Assets.screenManager = this;

            Helpers.random = new Random();

            // Every player starts with the normal cursor and a (0, 0) origin, matching the normal
            // case in ChangeCursor.
            mouseImage = new SpriteData[Constants.MAXPLAYERS];
            for (int i = 0; i < mouseImage.Length; i++)
            {
                mouseImage[i] = Sprites.menu.cursor;
            }
            mouseOrigin = new Vector2[Constants.MAXPLAYERS];
            for (int i = 0; i < mouseOrigin.Length; i++)
                mouseOrigin[i] = new Vector2(0, 0);
        }

        public RenderWindow App { get { return app; } }

        public AudioManager audiomanager { get { return audioManager; } }
        public ParticleManager particlemanager { get { return particleManager; } }
        public MessageQueue messagequeue { get { return messageQueue; } }
        public DrawManager drawmanager { get { return drawManager; } }
        public NameGenerator namegenerator { get { return nameGenerator; } }
        public DebugConsole console { get { return debugconsole; } }
        public InputManager inputmanager { get { return inputManager; } }


        #region Window And Focus Events
        public void OnClosed(object sender, EventArgs e)
        {
            // Playtime is recorded and music stopped before the window closes, so both happen
            // while the window still exists.
            TelemetryManager.Playtime();
            Assets.screenManager.audiomanager.KillAllMusic();//to make sure any OpenAL stuff is stopped before exiting.
            App.Close();
        }
        /// <summary>
        /// Compares by reference against the last list entry, so only the exact instance on top
        /// returns true. An empty stack returns false.
        /// </summary>
        public bool IsTopScreen(Screen screen)
        {
            if (screens == null)
                return false;
            if (screens.Count <= 0)
                return false;
            if (screens[screens.Count - 1] == screen)
                return true;
            return false;
        }
        /// <summary>
        /// Muting works through the global volume modifier rather than by stopping sounds, and
        /// every screen, not only the top one, is told that focus was lost.
        /// </summary>
        public void OnLostFocus(object sender, EventArgs e)
        {
            Constants.systemVolumeModifier = 0;
            if (screens == null)
                return;
            if (screens.Count <= 0)
                return;
            for (int i = 0; i < screens.Count; i++)
            {
                screens[i].LostFocus();
            }
        }
        /// <summary>
        /// Restores full volume and asks every screen to lay out its menu items again; screens get
        /// no separate gain-focus call.
        /// </summary>
        void OnGainFocus(object sender, EventArgs e)
        {
            Constants.systemVolumeModifier = 1.0f;
            if (screens == null)
                return;
            if (screens.Count <= 0)
                return;
            for (int i = 0; i < screens.Count; i++)
            {
                screens[i].PositionMenuItems();
            }
        }
        
        /// <summary>
        /// Creates the window at startup (firstInitialization true) or recreates it after an
        /// options change. Both paths apply the same style, vsync, framerate, event hooks, icon and
        /// input setup, then re-lay out the screens' menu items.
        /// </summary>
        public void ChangeAppWindow(bool firstInitialization, string[] args)
        {
            uint framerate = 60;
            int posX = -1, posY = -1;

            // On a later call the old window is closed and args are never read, so command-line
            // switches, including -framerate and the -x/-y position, apply only at startup; a
            // recreated window uses 60 fps.
            if (!firstInitialization)
                App.Close();
            else
            {
                VideoMode vm = VideoMode.DesktopMode;

                // With no saved options file, the game starts fullscreen at the desktop
                // resolution.
                if ((!StorageManager.OptionsFileExists()) && vm.IsValid())
                {
                    Constants.optionsData.VideoWidth = (int)vm.Width;
                    Constants.optionsData.VideoHeight = (int)vm.Height;
                    Constants.optionsData.fullscreen = true;
                }
                VideoMode vmTest = new VideoMode((uint)Constants.optionsData.VideoWidth, (uint)Constants.optionsData.VideoHeight, 32);

                // A saved size larger than the desktop is fixed only for windowed mode. For
                // example, 2560x1440 windowed on a 1920x1080 desktop becomes 1024x768, while a
                // desktop smaller than 1024x768 switches to fullscreen instead.
                if (Constants.optionsData.VideoWidth > vm.Width || Constants.optionsData.VideoHeight > vm.Height)
                {
                    if (!Constants.optionsData.fullscreen)
                    {
                        if (vm.Width >= 1024 && vm.Height >= 768)
                        {
                            Constants.optionsData.VideoWidth = 1024;
                            Constants.optionsData.VideoHeight = 768;
                        }
                        else
                        {
                            Constants.optionsData.fullscreen = true;
                        }
                    }
                }

                // The switches are applied after the desktop check, so an explicit -width or
                // -height is kept even if it exceeds the desktop. Each on/off switch counts as on
                // when its number is greater than zero.
                int width;
                if(Helpers.ParseCommandline(args, "-width", out width))
                    Constants.optionsData.VideoWidth = width;
                int height;
                if (Helpers.ParseCommandline(args, "-height", out height))
                    Constants.optionsData.VideoHeight = height;
                int fullscreen;
                if (Helpers.ParseCommandline(args, "-fullscreen", out fullscreen))
                    Constants.optionsData.fullscreen = fullscreen > 0 ? true : false;
                int clientFramerate;
                if (Helpers.ParseCommandline(args, "-framerate", out clientFramerate))
                    framerate = (uint)clientFramerate;
                int enableSound;
                if (Helpers.ParseCommandline(args, "-sound", out enableSound))
                    Constants.soundEnabled = enableSound > 0 ? true : false;
                int enableJoystick;
                if (Helpers.ParseCommandline(args, "-joystick", out enableJoystick))
                    Constants.joystickEnabled = enableJoystick > 0 ? true : false;
                int enableTelemetry;
                if (Helpers.ParseCommandline(args, "-telemetry", out enableTelemetry))
                    Constants.telemetry = enableTelemetry > 0 ? true : false;
                int social;
                if (Helpers.ParseCommandline(args, "-social", out social))
                    Constants.doSocial = social > 0 ? true : false;
                int vSync = 0;
                if (Helpers.ParseCommandline(args, "-vsync", out vSync))
                    Constants.optionsData.vsync = vSync > 0 ? true : false;

                int x;
                if (Helpers.ParseCommandline(args, "-x", out x))
                {
                    posX = x;
                }
                int y;
                if (Helpers.ParseCommandline(args, "-y", out y))
                {
                    posY = y;
                }
            }
            // The windowed style has a title bar and a close button but no resize border, so the
            // size only changes through this method.
            Styles winStyle = Constants.optionsData.fullscreen ? Styles.Fullscreen : (Styles.Titlebar | Styles.Close);
            app = new RenderWindow(new VideoMode((uint)Constants.optionsData.VideoWidth, (uint)Constants.optionsData.VideoHeight, 32), Resources.gameTitle, winStyle);
            // The system cursor is hidden because Draw paints each player's cursor sprite itself.
            App.ShowMouseCursor(false);

            App.UseVerticalSync(Constants.optionsData.vsync);
            App.SetFramerateLimit(framerate);
            App.Closed += OnClosed;

            // -1 marks an unset coordinate. If only one of -x and -y was given, the other is still
            // passed as -1.
            if (posX != -1 || posY != -1)
            {
                App.SetPosition(posX, posY);
            }

            App.LostFocus += OnLostFocus;
            App.GainedFocus += OnGainFocus;

            //try to load icon before going fullscreen.
            try
            {
                Image iconImage = new Image(Helpers.ContentPath("content", "textures", "icon.png"));
                // The icon is set as 16 by 16 pixels from the loaded image. Any failure is caught
                // and ignored, so a missing icon does not stop the window from being set up.
                App.SetIcon(16, 16, iconImage.Pixels);
            }
            catch(Exception e2)
            {
            }

            //initialize the keyboard and mouse input.
            inputManager.InitializeEvents(App);

            if (!firstInitialization)
            {
                //reload the textures since the video mode was changed.
                Assets.textures[0].Bind();
                Assets.ReloadTextures();
            }
            // Screens lay out their menu items for the new window size. At startup the list is
            // still empty, so nothing runs here.
            for (int i = 0; i < screens.Count; i++)
            {
                screens[i].PositionMenuItems();
            }
        }

        #endregion
        #region Screen Control Operations
        /// <summary>
        /// Initialize runs before the screen joins the stack, so during setup the screen has its
        /// manager but is not yet the top screen. A screen added during Update's loop is updated in
        /// that same frame, because the loop re-reads Count.
        /// </summary>
        public void AddScreen(Screen screen)
        {
            screen.SetScreenManager(this); //gives the screen a pointer back to the ScreenManager.
            screen.Initialize();
            screens.Add(screen);
        }
        public void RemoveScreen(Screen screen)
        {
            // Removes the screen at once without calling Exited, unlike the sweep in Update.
            screens.Remove(screen);
        }
        /// <summary>
        /// Screens stay in the list, and are still updated and drawn, until Update's backward sweep
        /// finds them Deactivated.
        /// </summary>
        public void KillAllScreens()
        {
            for (int i = 0; i < screens.Count; i++)
            {
                if (screens[i] == null)
                    continue;
                screens[i].KillScreen();//will set a bool so this screen will be deleted at the end of update.
            }
        }
        /// <summary>
        /// Only the last index passes the check, so only the top screen is marked. With an empty
        /// stack nothing happens.
        /// </summary>
        public void KillTopScreen()
        {
            for (int i = 0; i < screens.Count; i++)
            {
                if (screens[i] == null)
                    continue;
                if (i < screens.Count - 1)
                    continue;
                screens[i].KillScreen();//will set a bool so this screen will be deleted at the end of update.
            }
        }
        /// <summary>
        /// Returns the top screen's class name, for example "CityScape", or the text "NULL" when
        /// the stack is empty.
        /// </summary>
        public string GetTopscreenName()
        {
            try
            {
                if (screens != null && screens.Count > 0)
                {
                    string name = screens[screens.Count - 1].GetType().Name;
                    return name;
                }
            }
            catch { }
            return "NULL";
        }
        /// <summary>
        /// Matches class names without regard to case, so "cityscape" finds a CityScape instance.
        /// Only the exact runtime type name counts, not base classes.
        /// </summary>
        public bool IsScreenInStack(string name)
        {
            try
            {
                if (screens != null && screens.Count > 0)
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        if (String.Compare(screens[i].GetType().Name, name, true) == 0)
                            return true;
                    }
                    return false;
                }
            }
            catch { }
            return false;
        }
        #endregion

        /// <summary>
        /// Updates the game engine and all screens.
        /// This function is called once per iteration through the main game loop.
        /// This function IS the loop as each screen is updated and drawn with every call to this function.
        /// All input is processed by the relevant screen's UpdateInput function.
        /// </summary>
        /// <param name="elapsedTime">The time that has passed since the last call to this function.</param>
        public void Update(float elapsedTime)
        {
            // Fires the window's Closed, focus and input event handlers for this frame before
            // InputManager builds its state from them.
            App.DispatchEvents();

            inputManager.Update(elapsedTime, this);

            audiomanager.Update(elapsedTime);

            // At 60 fps, holding Tab for about 90 frames crosses 1.5 seconds. The stack is then
            // marked for removal and a PAXLoading screen is pushed, once per hold.
            if (inputmanager.HoldTab)
            {
                PAXResetTimer += elapsedTime;

                if (PAXResetTimer >= 1.5f && !isPAXResetting)
                {
                    isPAXResetting = true;

                    // Existing screens are only marked here. They are still updated this frame
                    // alongside the new PAXLoading screen and are removed by the sweep below.
                    Assets.screenManager.KillAllScreens();
                    Assets.screenManager.AddScreen(new PAXLoading());
                }
            }
            else
            {
                isPAXResetting = false;
                PAXResetTimer = 0;
            }

            // Alt+Enter flips the saved fullscreen flag and rebuilds the window, passing null args
            // because the rebuild path never reads them.
            if (inputmanager.HoldAlt && inputmanager.PressEnter)
            {
                Constants.optionsData.fullscreen = !Constants.optionsData.fullscreen;
                ChangeAppWindow(false, null);
            }
            // In the demo, Ctrl+F11 shows a popup instead of the debug menu.
            if (inputManager.HoldControl && inputManager.PressF11)
            {
                if (Helpers.isDemo)
                {
                    Popup popup = new Popup("LOCKED IN DEMO", "Unlock the full game to access the debug menu.");
                    Assets.screenManager.AddScreen(popup);
                    // Returning ends this call early, so the screen updates, the console and Draw
                    // are skipped until the next Update; the popup first appears then.
                    return;
                }
                else
                {
                    AddScreen(new DebugMenu());
                }
            }

            // Outside the demo, F12 or backslash reloads variables for the loaded mod. Success
            // plays "bark" and returns early, skipping this frame's screen updates and Draw. With
            // no mod name, or a manifest that fails to load, "clickerror" plays instead.
            if (inputManager.PressF12 || inputManager.PressBackslash)
            {
                if (!Helpers.isDemo)
                {
                    if (Constants.loadedModName != null && Constants.GetManifestDictionary(Constants.loadedModName))
                    {
                        Constants.InitializeVariables();
                        Assets.screenManager.audiomanager.PlaySound("bark");
                        return;
                    }
                    else
                        Assets.screenManager.audiomanager.PlaySound("clickerror");
                }
            }

            // Global clock in seconds, advanced only by frames that reach this point.
            Constants.worldTimer += elapsedTime;

            for (int i = 0; i < screens.Count; i++)
            {
                if (screens[i] == null)
                    continue;
                //since this screen gets drawn on top of others, it will receive input first so if the input isn't valid, 
                //this screen can eat the input so the previous screens do not receive it.
                //this method does not utilize IsActive because that just works on focusing of the game window itself.
                screens[i].Update(elapsedTime);
                // Only the last screen receives input, and only after its Transition reaches 1.0.
                // A screen that is still animating in therefore ignores input, and the screens
                // beneath it never get any.
                if (i >= screens.Count - 1 && screens[i].Transition >= 1.0f)
                    screens[i].UpdateInput(elapsedTime, inputManager);
            }

            //if a screen is inactive, remove it instead of drawing it.
            for (int i = screens.Count - 1; i >= 0; i--)
            {
                if (screens[i] == null)
                    continue;
                if (screens[i].State == ScreenState.Deactivated)
                {
                    screens[i].Exited();
                    screens.RemoveAt(i);
                }
            }

            // The console reads input after the screens. UpdateDone then closes this frame's input
            // state before drawing.
            console.UpdateInput(inputmanager);
            inputManager.UpdateDone();
            Draw(elapsedTime);
        }

        /// <summary>
        /// Matches the exact CityScape type only. Any exception is swallowed, so a failure leaves
        /// later screens unprocessed.
        /// </summary>
        public void DeselectAllUnits()
        {
            try
            {
                for (int i = 0; i < screens.Count; i++)
                {
                    if (screens[i].GetType() != typeof(CityScape))
                        continue;
                    ((CityScape)screens[i]).DeselectAllUnits();
                }
            }
            catch { }
        }

        /// <summary>
        /// The main draw function draws all active screens, the debug console and the mouse cursors.
        /// </summary>
        /// <param name="elapsedTime">The time that has passed since the last call to this function.</param>
        public void Draw(float elapsedTime)
        {
            // The draw manager advances its own timing before anything is queued for this frame.
            drawManager.Update(elapsedTime);

            // Screens are drawn bottom to top over a white background, so later screens cover
            // earlier ones.
            App.Clear(Color.White);

            //take every screen and draw it after the others.
            for (int i = 0; i < screens.Count; i++)
            {
                if (screens[i].State == ScreenState.Deactivated)
                    continue;
                screens[i].Draw(elapsedTime);
            }

            // The console is drawn above all screens, and cursors are drawn above the console.
            debugconsole.Draw();
            
            for (int i = 0; i < screens.Count; i++)
            {
                if (screens[i].State == ScreenState.Deactivated)
                    continue;
                screens[i].DrawMouseCursor(elapsedTime);
            }

            // Player 0 follows the mouse in white. Players 1 and 2 follow the joystick positions
            // in cyan and orange, and are drawn only when playerCount exceeds 1 or 2 respectively.
            drawmanager.Draw(mouseImage[0], new Vector2(inputManager.MousePos.X, inputManager.MousePos.Y), Color.White, 0, 1.0f, mouseOrigin[0]);
            if (Constants.optionsData.playerCount > 1)
                drawmanager.Draw(mouseImage[1], new Vector2(inputManager.Joystick1Pos.X, inputManager.Joystick1Pos.Y), Color.Cyan, 0, 1.0f, mouseOrigin[1]);
            if (Constants.optionsData.playerCount > 2)
                drawmanager.Draw(mouseImage[2], new Vector2(inputManager.Joystick2Pos.X, inputManager.Joystick2Pos.Y), new Color(255, 140, 0), 0, 1.0f, mouseOrigin[2]);

            // Everything queued is finished before Display presents the frame.
            drawmanager.End2D();
            App.Display();
        }

        /// <summary>
        /// The origin is the sprite's hotspot: (0, 0) is the arrow tip, (11, 2) the fingertip and
        /// (16, 16) the centre of the move sprite. playerIndex must be below Constants.MAXPLAYERS.
        /// </summary>
        public void ChangeCursor(MouseCursor cursor, int playerIndex)
        {
            if (cursor == MouseCursor.normal)
            {
                mouseImage[playerIndex] = Sprites.menu.cursor;
                mouseOrigin[playerIndex] = new Vector2(0, 0);
            }
            else if (cursor == MouseCursor.finger)
            {
                mouseImage[playerIndex] = Sprites.menu.fingerCursor;
                mouseOrigin[playerIndex] = new Vector2(11, 2);
            }
            else if (cursor == MouseCursor.move)
            {
                mouseImage[playerIndex] = Sprites.menu.moveCursor;
                mouseOrigin[playerIndex] = new Vector2(16, 16);
            }
        }
    }

    /// <summary>
    /// A menu button whose value is dragged horizontally. The value is kept as a 0 to 1 fraction,
    /// reported through the click event while dragging, and shown as a knob between the trimmed
    /// edges.
    /// </summary>
    public class SliderButton : MenuButton
    {
        /// <summary>
        /// Fraction from 0 at the left edge to 1 at the right edge of GetSliderBoundary.
        /// </summary>
        private float sliderTransition; //0 - 1
        private float lastSliderTransition;
        private bool isActive;
        private float chimeTimer;

        public SliderButton(int centerX, int centerY, int Width, int Height, EventHandler<EventArgs> clickEvent)
            : base(centerX, centerY, Width, Height, clickEvent)
        {
        }

        public float SliderTransition
        {
            get
            {
                return sliderTransition;
            }
        }

        /// <summary>
        /// Sets the knob from a value and its maximum; for example, 30 of 100 gives 0.3.
        /// </summary>
        public void SetSliderTransition(float curAmount, float maxAmount)
        {
            sliderTransition = curAmount / maxAmount;
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            Rectangle boundary = GetSliderBoundary();
            bool insideBoundary;
            // Hovering and starting a drag use the whole button rectangle with strict bounds, so a
            // pointer exactly on the edge counts as outside.
            if (inputManager.MousePos.X > positionX - width / 2 && inputManager.MousePos.X < positionX + width / 2 &&
                    inputManager.MousePos.Y > positionY - height / 2 && inputManager.MousePos.Y < positionY + height / 2)
                insideBoundary = true;
            else
                insideBoundary = false;

            // A drag starts only with a click inside the button. It then continues even when the
            // pointer leaves the button, until the mouse button is released.
            if (insideBoundary && inputManager.MouseLeftClick)
            {
                isActive = true;
            }
            else if (inputManager.MouseLeftJustReleased)
            {
                isActive = false;
            }

            if (insideBoundary)
                hoverTransition = Helpers.Transition(elapsedTime, hoverTransition, 0.2f);
            else
                hoverTransition = Helpers.Transition(elapsedTime, hoverTransition, -0.2f);

            if (!isActive)
                return;

            // The value maps across the trimmed boundary. With boundary X 100 and width 200, a
            // pointer at 150 gives 50 / 200 = 0.25, at 80 it gives 0, and at 400 it clamps to 1.
            float diff = inputManager.MousePos.X - boundary.X;
            if (diff < 0)
                diff = 0;

            sliderTransition = Helpers.Clamp(diff / boundary.Width, 0.0f, 1.0f);

            // The chime timer counts down only on frames where the value changed, so at most one
            // sound plays per 0.1 seconds of movement. Pitch rises from 0.75 to 1.5 with the
            // value; at 0.5 it is 1.125.
            if (lastSliderTransition != sliderTransition)
            {
                chimeTimer -= elapsedTime;
                if (chimeTimer <= 0)
                {
                    chimeTimer = 0.1f;
                    float pitch = Helpers.Lerp(0.75f, 1.5f, sliderTransition);
                    Assets.screenManager.audiomanager.PlaySound("clickselect", pitch);
                }
                lastSliderTransition = sliderTransition;

                // The click handler fires on every frame that changes the value, not only on
                // release.
                DoClick();
            }
        }
        /// <summary>
        /// Trims 14 pixels from each side of the button; a button centred at 200 with width 228
        /// spans 86 to 314, giving a boundary from 100 with width 200.
        /// </summary>
        public Rectangle GetSliderBoundary()
        {
            Rectangle boundary = new Rectangle(positionX - width / 2, positionY - height / 2, width, height);
            boundary.Inflate(-14, 0);

            return boundary;
        }
        public override void Draw(Vector2 offset, float transition)
        {
            Assets.screenManager.drawmanager.DrawFramedButton(this, offset, false, 
                Constants.UI_BUTTONIDLE, Constants.UI_BUTTONIDLEGLOW, 1.0f);

            Rectangle boundary = GetSliderBoundary();
            int startX = boundary.X;
            int endX = boundary.X + boundary.Width;

            // The knob is placed between the boundary's left and right edges at the stored
            // fraction. It grows from 0.9 to 1.0 scale as the hover transition rises.
            float newX = Helpers.Lerp(startX, endX, sliderTransition);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.sliderBar, 
                new Vector2(newX, positionY) + offset, new Color(255, 210, 000),
                0, Helpers.Lerp(0.9f, 1.0f, HoverTransition));
            
            DrawLabel(offset);
        }
    }
}
