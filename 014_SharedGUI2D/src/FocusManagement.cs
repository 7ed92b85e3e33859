/*
 * Turns arrow-key releases and gamepad left-stick or D-pad directions into up, down, left and
 * right focus-change callbacks supplied by the caller. Keyboard input fires once per key release.
 * A held gamepad direction fires at once and then repeats on a half-second timer. Callers
 * subscribe it to the input manager with RegisterCallbacks, enable each axis with its callbacks,
 * and may restrict it to a single input source.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Shared.Input;
using Shared.Audio;

namespace Shared.GUI2D
{
    public delegate void FocusManagementDelegate();

    public class FocusManagement
    {
        private InputManager inputManager;
        private InputType inputType;

        protected event FocusManagementDelegate FocusUpControlEvent;
        protected event FocusManagementDelegate FocusDownControlEvent;
        protected event FocusManagementDelegate FocusLeftControlEvent;
        protected event FocusManagementDelegate FocusRightControlEvent;

        /// <summary>
        /// Each axis stays off for keyboard input until its Use method is called with use set to
        /// true.
        /// </summary>
        private bool useUpDown = false;
        private bool useLeftRight = false;

        /// <summary>
        /// Seconds a gamepad direction must be held before focus moves again.
        /// </summary>
        public const float TimePressingDirToChangeFocus = 0.5f;

        private float timerPressingUpDownDir = 0.0f;
        private float timerPressingLeftRightDir = 0.0f;

        /// <summary>
        /// When false, events from every keyboard and gamepad source are handled.
        /// </summary>
        private bool restrictInputType = false;

        public FocusManagement(InputManager inputManager)
        {
            this.inputManager = inputManager;
        }

        public void RegisterCallbacks(bool register)
        {
            if (register)
            {
                inputManager.KeyReleasedEvent += OnKeyReleasedEvent;
                inputManager.GamePadUpdateEvent += OnGamePadUpdateEvent;
            }
            else
            {
                inputManager.KeyReleasedEvent -= OnKeyReleasedEvent;
                inputManager.GamePadUpdateEvent -= OnGamePadUpdateEvent;
            }
        }

        /// <summary>
        /// Passing false unsubscribes the given delegates, so the same delegate instances used when
        /// enabling must be passed. The repeat timer is reset either way.
        /// </summary>
        public void UseUpAndDownControls(bool use, FocusManagementDelegate upDelegate, FocusManagementDelegate downDelegate)
        {
            useUpDown = use;
            timerPressingUpDownDir = 0.0f;
            if (use)
            {
                FocusUpControlEvent += upDelegate;
                FocusDownControlEvent += downDelegate;
            }
            else
            {
                FocusUpControlEvent -= upDelegate;
                FocusDownControlEvent -= downDelegate;
            }
        }

        public void UseLeftAndRightControls(bool use, FocusManagementDelegate leftDelegate, FocusManagementDelegate rightDelegate)
        {
            useLeftRight = use;
            timerPressingLeftRightDir = 0.0f;
            if (use)
            {
                FocusLeftControlEvent += leftDelegate;
                FocusRightControlEvent += rightDelegate;
            }
            else
            {
                FocusLeftControlEvent -= leftDelegate;
                FocusRightControlEvent -= rightDelegate;
            }
        }

        public void RestrictInputType(bool restrict, InputType inputType)
        {
            restrictInputType = restrict;
            this.inputType = inputType;
        }

        public void OnKeyReleasedEvent(object sender, KeyEventArgs args)
        {
            // When restricted, keyboard input is ignored unless the keyboard is the chosen source.
            if (restrictInputType && inputType != InputType.Keyboard)
                return;

            // Arrow keys act on release, and each one calls its callback only when that axis is
            // enabled and has a subscriber.
            if (args.key == Keys.Left && useLeftRight && FocusLeftControlEvent != null)
                FocusLeftControlEvent();
            if (args.key == Keys.Right && useLeftRight && FocusRightControlEvent != null)
                FocusRightControlEvent();
            if (args.key == Keys.Up && useUpDown && FocusUpControlEvent != null)
                FocusUpControlEvent();
            if (args.key == Keys.Down && useUpDown && FocusDownControlEvent != null)
                FocusDownControlEvent();
        }

        public void OnGamePadUpdateEvent(object sender, GamePadEventArgs args)
        {
            // The player index is cast to InputType and compared to the chosen source.
            if (restrictInputType && inputType != (InputType)args.playerIndex)
                return;

            // A stick beyond half deflection or a pressed D-pad counts as held. Left is checked
            // first, so it wins when left and right both read as held.
            if (args.leftThumbStick.X < -0.5f || args.DPadLeft)
            {
                // Fires when the timer is at zero, which is on the first held frame and on the
                // frame after each reset. Example with 0.25-second frames: fire and the timer
                // becomes 0.25; the next frame reaches 0.5 and resets to zero; the frame after
                // fires again, so a held direction moves focus every half second.
                if(timerPressingLeftRightDir == 0 && FocusLeftControlEvent != null)
                    FocusLeftControlEvent();

                timerPressingLeftRightDir += args.timeElapsed;
                if (timerPressingLeftRightDir >= TimePressingDirToChangeFocus)
                    timerPressingLeftRightDir = 0.0f;
            }
            else if (args.leftThumbStick.X > 0.5f || args.DPadRight)
            {
                if (timerPressingLeftRightDir == 0 && FocusRightControlEvent != null)
                    FocusRightControlEvent();

                timerPressingLeftRightDir += args.timeElapsed;
                if (timerPressingLeftRightDir >= TimePressingDirToChangeFocus)
                    timerPressingLeftRightDir = 0.0f;
            }
            else
                timerPressingLeftRightDir = 0.0f;

            // The vertical axis runs independently with the same timing, so a diagonal can move
            // focus both ways in one frame. Letting go of either axis resets its timer, so the
            // next push fires at once.
            if (args.leftThumbStick.Y > 0.5f || args.DPadUp)
            {
                if (timerPressingUpDownDir == 0 && FocusUpControlEvent != null)
                    FocusUpControlEvent();

                timerPressingUpDownDir += args.timeElapsed;
                if (timerPressingUpDownDir >= TimePressingDirToChangeFocus)
                    timerPressingUpDownDir = 0.0f;
            }
            else if (args.leftThumbStick.Y < -0.5f || args.DPadDown)
            {
                if (timerPressingUpDownDir == 0 && FocusDownControlEvent != null)
                    FocusDownControlEvent();

                timerPressingUpDownDir += args.timeElapsed;
                if (timerPressingUpDownDir >= TimePressingDirToChangeFocus)
                    timerPressingUpDownDir = 0.0f;
            }
            else
                timerPressingUpDownDir = 0.0f;
        }
    }
}
