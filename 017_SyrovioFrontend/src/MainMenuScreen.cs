/*
 * Builds the main menu: a title label and six vertically stacked, scale-animated text buttons.
 * Button presses, Escape, and the gamepad B/Back buttons become screen events that the owner
 * subscribes to in order to change screens. Activate puts focus on the first button and ties focus
 * handling to the input device that opened the screen. RegisterCallbacks and UnregisterCallbacks
 * attach and detach the same handlers, so the two must be kept in step. Up/down navigation walks
 * the base Controls list in a cycle and skips controls not flagged for gamepad iteration.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Shared.GUI2D;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Logic;
using SyrovioSetupInfo;
using Shared.Input;

namespace SyrovioFrontend
{
    /// <summary>
    /// A menu screen that only raises events; the subscriber decides what happens after each
    /// choice.
    /// </summary>
    public class MainMenuScreen : SyrovioScreen
    {
        /// <summary>
        /// Turns up/down input into calls to OnSelectPrevControl and OnSelectNextControl while
        /// callbacks are registered.
        /// </summary>
        private FocusManagement focusManagement;
        private GameSetupInfo setupInfo;
        /// <summary>
        /// The buttons are kept as fields so that handlers can be attached and detached and focus
        /// can be set on each activation.
        /// </summary>
        private ShadowTextButton normalGameButton;
        private ShadowTextButton timeTrialButton;
        private ShadowTextButton coopGameButton;
        private ShadowTextButton optionsButton;
        private ShadowTextButton helpButton;
        private ShadowTextButton creditsButton;
        private ShadowTextButton exitButton;

        public MainMenuScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager, Rectangle windowRect, GameSetupInfo setupInfo, BackgroundScene backgroundScene)
                : base(content, graphics, spriteBatch, inputManager, windowRect, "Initial Screen", backgroundScene)
        {
            // Debug.Assert is only checked in debug builds, so a null setup info gets through
            // silently in release builds.
            Debug.Assert(setupInfo != null, "You can't pass a null setup info to the screens");
            this.setupInfo = setupInfo;

            ShadowTextLabel label = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Main Menu", Color.White, Color.Black, 2, new Vector2(0.5f, 0.15f), GUILocation.Top);
            base.AddControl(label);

            // Every button shares the same three scales and three colors; the button chooses among
            // them.
            float[] textScales = new float[] { 1.0f, 1.5f, 1.25f };
            Color[] colors = new Color[] { Color.White, Color.LightBlue, Color.Blue };
            // Each button sits 0.08 lower than the one before: Adventure Game 0.30, Time Trial
            // 0.38, Options 0.46, How to Play 0.54, Credits 0.62, Exit 0.70.
            float normalizedPositionY = 0.3f;
            normalGameButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Adventure Game", textScales, colors, new Vector2(0.5f, normalizedPositionY), GUILocation.Top);
            normalGameButton.AnimateScale = true;
            base.AddControl(normalGameButton);
            normalizedPositionY += 0.08f;


            timeTrialButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Time Trial", textScales, colors, new Vector2(0.5f, normalizedPositionY), GUILocation.Top);
            timeTrialButton.AnimateScale = true;
            base.AddControl(timeTrialButton);
            normalizedPositionY += 0.08f;

            optionsButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Options", textScales, colors, new Vector2(0.5f, normalizedPositionY), GUILocation.Top);
            optionsButton.AnimateScale = true;
            base.AddControl(optionsButton);
            normalizedPositionY += 0.08f;

            helpButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "How to Play", textScales, colors, new Vector2(0.5f, normalizedPositionY), GUILocation.Top);
            helpButton.AnimateScale = true;
            base.AddControl(helpButton);
            normalizedPositionY += 0.08f;

            creditsButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Credits", textScales, colors, new Vector2(0.5f, normalizedPositionY), GUILocation.Top);
            creditsButton.AnimateScale = true;
            base.AddControl(creditsButton);
            normalizedPositionY += 0.08f;

            exitButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Exit", textScales, colors, new Vector2( 0.5f, normalizedPositionY ), GUILocation.Top );
            exitButton.AnimateScale = true;
            base.AddControl(exitButton);

            // Created last, after every control has been added, using the same input manager that
            // the base screen holds.
            focusManagement = new FocusManagement(inputManager);
        }

        /// <summary>
        /// Each event is raised with this screen as its only argument.
        /// </summary>
        public event ScreenEventDelegate GoToNormalGameEvent;
        public event ScreenEventDelegate GoToTimeTrialEvent;
        public event ScreenEventDelegate GoToCoopGameEvent;
        public event ScreenEventDelegate GoToOptionsEvent;
        public event ScreenEventDelegate GoToHelpEvent;
        public event ScreenEventDelegate GoToCreditsEvent;
        public event ScreenEventDelegate ExitEvent;

        public override void Activate(Shared.Input.InputType inputType)
        {
            base.Activate(inputType);
            // Passes the input type that activated the screen, so that focus input is tied to that
            // device.
            focusManagement.RestrictInputType(true, inputType);
            // Focus is reset explicitly on every activation, so exactly one button is focused no
            // matter what state the screen was left in.
            normalGameButton.GainFocus();
            timeTrialButton.LoseFocus();
            optionsButton.LoseFocus();
            helpButton.LoseFocus();
            creditsButton.LoseFocus();
            exitButton.LoseFocus();
            if (coopGameButton != null)
            {
                // The coop button is disabled and unfocused whenever it exists.
                coopGameButton.Enabled = false;
                coopGameButton.LoseFocus();
            }
        }
        public override void Deactivate()
        {
            base.Deactivate();
        }

        protected override void RegisterCallbacks()
        {
            focusManagement.RegisterCallbacks(true);
            focusManagement.UseUpAndDownControls(true, OnSelectPrevControl, OnSelectNextControl);

            // Escape goes through OnKeyReleased; the gamepad B and Back buttons share one handler,
            // so both act as "back".
            base.InputManager.KeyReleasedEvent += OnKeyReleased;
            base.InputManager.BGamePadButtonReleasedEvent += OnGamePadGoBackEvent;
            base.InputManager.BackGamePadButtonReleasedEvent += OnGamePadGoBackEvent;

            normalGameButton.ButtonPressedEvent += OnNormalGameEvent;
            timeTrialButton.ButtonPressedEvent += OnTimeTrialEvent;
            optionsButton.ButtonPressedEvent += OnOptionsEvent;
            helpButton.ButtonPressedEvent += OnHelpEvent;
            creditsButton.ButtonPressedEvent += OnCreditsEvent;
            exitButton.ButtonPressedEvent += OnExitEvent;
            if (coopGameButton != null)
            {
                coopGameButton.ButtonPressedEvent += OnCoopGameEvent;
            }
        }
        /// <summary>
        /// Must remove exactly what RegisterCallbacks added. A leftover subscription would fire its
        /// handler again after the screen is deactivated, or twice after reactivation.
        /// </summary>
        protected override void UnregisterCallbacks()
        {
            focusManagement.RegisterCallbacks(false);
            focusManagement.UseUpAndDownControls(false, OnSelectPrevControl, OnSelectNextControl);

            base.InputManager.KeyReleasedEvent -= OnKeyReleased;
            base.InputManager.BGamePadButtonReleasedEvent -= OnGamePadGoBackEvent;
            base.InputManager.BackGamePadButtonReleasedEvent -= OnGamePadGoBackEvent;

            normalGameButton.ButtonPressedEvent -= OnNormalGameEvent;
            timeTrialButton.ButtonPressedEvent -= OnTimeTrialEvent;
            optionsButton.ButtonPressedEvent -= OnOptionsEvent;
            helpButton.ButtonPressedEvent -= OnHelpEvent;
            creditsButton.ButtonPressedEvent -= OnCreditsEvent;
            exitButton.ButtonPressedEvent -= OnExitEvent;
            if (coopGameButton != null)
            {
                coopGameButton.ButtonPressedEvent -= OnCoopGameEvent;
            }
        }

        /// <summary>
        /// Moves focus forward to the next control that allows gamepad iteration, wrapping from the
        /// last control to the first.
        /// </summary>
        public void OnSelectNextControl()
        {
            IControl focusingControl = null;
            // If several controls report focus, the last one found in the list wins.
            foreach (IControl c in Controls)
            {
                if (c.Focus)
                {
                    focusingControl = c;
                }
            }

            if (focusingControl == null)
            {
                // When nothing is focused, focus goes to the first button and no search is done.
                normalGameButton.GainFocus();
            }
            else
            {
                int currentIndex = GetControlIndex(focusingControl);
                focusingControl.LoseFocus();
                // Example with seven controls where index 0 is not iterable: from Exit at 6,
                // (6+1)%7 = 0 is skipped and focus lands on index 1.
                currentIndex = (currentIndex + 1) % Controls.Count;
                // Stops after one full cycle. If no control is iterable, nothing gains focus and
                // the old focus stays lost.
                int stopIndex = currentIndex;
                do
                {
                    IControl control = GetControl(currentIndex);
                    if (control != null && control.IterateOverItWithTheGamePad)
                    {
                        control.GainFocus();
                        break;
                    }
                    currentIndex = (currentIndex + 1) % Controls.Count;
                } while (currentIndex != stopIndex);
            }
        }

        /// <summary>
        /// Mirror of OnSelectNextControl that moves backward instead.
        /// </summary>
        public void OnSelectPrevControl()
        {
            IControl focusingControl = null;
            foreach (IControl c in Controls)
            {
                if (c.Focus)
                {
                    focusingControl = c;
                }
            }

            if (focusingControl == null)
            {
                normalGameButton.GainFocus();
            }
            else
            {
                int currentIndex = GetControlIndex(focusingControl);
                focusingControl.LoseFocus();
                // Steps back by one and wraps index 0 to Count-1, which avoids a negative modulo.
                currentIndex = currentIndex == 0 ? Controls.Count - 1 : currentIndex - 1;
                int stopIndex = currentIndex;
                do
                {
                    IControl control = GetControl(currentIndex);
                    if (control != null && control.IterateOverItWithTheGamePad)
                    {
                        control.GainFocus();
                        break;
                    }
                    currentIndex = currentIndex == 0 ? Controls.Count - 1 : currentIndex - 1;
                } while (currentIndex != stopIndex);
            }
        }

        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Keyboard releases are ignored unless the screen was activated from the keyboard.
            if (activeInputType != InputType.Keyboard)
            {
                return;
            }
            // Escape has the same effect as the Exit button.
            if (args.key == Keys.Escape)
            {
                if (ExitEvent != null)
                {
                    ExitEvent(this);
                }
            }
        }

        public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
        {
            // Compares the integer values of the active input type and the pad's player index, so
            // only the pad whose index matches the activating input type can back out.
            if ((int)activeInputType != (int)args.playerIndex)
            {
                return;
            }
            if (ExitEvent != null)
            {
                ExitEvent(this);
            }
        }

        /// <summary>
        /// Each press handler checks for subscribers before raising, so a press with no listener
        /// does nothing.
        /// </summary>
        public void OnNormalGameEvent(object sender, EventArgs args)
        {
            if (GoToNormalGameEvent != null)
            {
                GoToNormalGameEvent(this);
            }
        }
        public void OnTimeTrialEvent(object sender, EventArgs args)
        {
            if (GoToTimeTrialEvent != null)
            {
                GoToTimeTrialEvent(this);
            }
        }
        public void OnCoopGameEvent(object sender, EventArgs args)
        {
            if (GoToCoopGameEvent != null)
            {
                GoToCoopGameEvent(this);
            }
        }
        public void OnOptionsEvent(object sender, EventArgs args)
        {
            if (GoToOptionsEvent != null)
            {
                GoToOptionsEvent(this);
            }
        }
        public void OnHelpEvent(object sender, EventArgs args)
        {
            if (GoToHelpEvent != null)
            {
                GoToHelpEvent(this);
            }
        }
        public void OnCreditsEvent(object sender, EventArgs args)
        {
            if (GoToCreditsEvent != null)
            {
                GoToCreditsEvent(this);
            }
        }
        /// <summary>
        /// The Exit button, Escape, and gamepad B/Back all end up raising ExitEvent.
        /// </summary>
        public void OnExitEvent(object sender, EventArgs args)
        {
            if (ExitEvent != null)
            {
                ExitEvent(this);
            }
        }
    }
}
