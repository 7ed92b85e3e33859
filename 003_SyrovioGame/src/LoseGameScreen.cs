/*
 * Shows the game-over screen: a title and two prompt labels drawn over a black overlay that fades
 * in. Activate picks the prompt wording from the input type in use and resets the overlay to
 * transparent. Update then raises the overlay's alpha toward TargetBackgroundAlpha each frame. Key
 * and gamepad handlers, hooked and unhooked in matching pairs, end in OnGoBackToMenu or
 * OnPlayAgain. These raise GoBackToMenuEvent or PlayAgainEvent so the owner decides what happens
 * next.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Shared.GUI2D;
using Shared.Input;
using Shared.Graphics;
using SyrovioSetupInfo;

namespace SyrovioGame
{
    public class LoseGameScreen : Screen
    {
        #region Member variables and delegates

        /// <summary>
        /// Final opacity of the black overlay, as a 0–1 fraction; Update compares it against the
        /// byte alpha channel as (byte)(255 * 0.5) = 127.
        /// </summary>
        public const float TargetBackgroundAlpha = 0.5f;
        /// <summary>
        /// Seconds the fade takes from alpha 0 to the target: Update adds 0.5 / 2.0 = 0.25 alpha
        /// per second, so at 60 frames per second each frame adds about 0.0042.
        /// </summary>
        public const float TimeToReachTargetBackgroundAlpha = 2.0f;

        private ShadowTextLabel pressBToGoBackToMenuLabel;
        private ShadowTextLabel pressXToPlayAgainLabel;
        private Button backButton;
        private Button retryButton;

        /// <summary>
        /// Both events are raised with no arguments, and only when at least one handler is
        /// attached.
        /// </summary>
        public event InGameScreensDelegate GoBackToMenuEvent;
        public event InGameScreensDelegate PlayAgainEvent;

        #endregion

        #region Public interface

        public LoseGameScreen(GameSetupInfo setupInfo, SpriteBatch spriteBatch, Rectangle windowRect)
            : base(setupInfo.Content, setupInfo.Graphics, spriteBatch, setupInfo.InputManager, windowRect, "Win Screen")
        {
            // Create the title
            ShadowTextLabel title = new ShadowTextLabel(this, "Fonts/FrontendVeryBigFont", "Game Over!", Color.White, Color.Black, 2, new Vector2(0.5f, 0.5f), GUILocation.Center);
            AddControl(title);

            // Create the labels
            pressBToGoBackToMenuLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "B to Go to Menu", Color.White, Color.Black, 2, new Vector2(0.25f, 0.85f), GUILocation.Center);
            pressXToPlayAgainLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "X to Play Again", Color.White, Color.Black, 2, new Vector2(0.75f, 0.85f), GUILocation.Center);

            AddControl(pressBToGoBackToMenuLabel);
            AddControl(pressXToPlayAgainLabel);
        }

        public override void Activate(InputType inputType)
        {
            base.Activate(inputType);
            // Label text follows the input type given on activation; any type other than Keyboard
            // or Touch falls back to the gamepad wording, the same text the constructor sets.
            if (inputType == InputType.Keyboard)
            {
                pressBToGoBackToMenuLabel.Text = "Esc to Go to Menu";
                pressXToPlayAgainLabel.Text = "Enter to Play Again";
            }
            else if (inputType == InputType.Touch)
            {
                pressBToGoBackToMenuLabel.Text = "Press Here to Go to Menu";
                pressXToPlayAgainLabel.Text = "Press Here to Play Again";
            }
            else
            {
                pressBToGoBackToMenuLabel.Text = "B to Go to Menu";
                pressXToPlayAgainLabel.Text = "X to Play Again";
            }

            // Resetting the overlay to fully transparent makes Update fade it in again on each
            // activation, instead of showing it at whatever alpha LoadResources or a previous
            // showing left.
            BackgroundImageColorMask = new Color(0.0f, 0.0f, 0.0f, 0.0f);

        }

        protected override void RegisterCallbacks()
        {
            base.RegisterCallbacks();
            // Every handler added here is removed in UnregisterCallbacks; the two lists must stay
            // paired or the screen keeps reacting to input after it is deactivated. Start is
            // caught on release but X on press.
            InputManager.KeyReleasedEvent += OnKeyReleasedEvent;
            InputManager.BGamePadButtonReleasedEvent += OnGoBackToMenu;
            InputManager.StartGamePadButtonReleasedEvent += OnPlayAgain;
            InputManager.XGamePadButtonPressedEvent += OnPlayAgain;
        }

        protected override void UnregisterCallbacks()
        {
            base.UnregisterCallbacks();
            InputManager.KeyReleasedEvent -= OnKeyReleasedEvent;
            InputManager.BGamePadButtonReleasedEvent -= OnGoBackToMenu;
            InputManager.StartGamePadButtonReleasedEvent -= OnPlayAgain;
            InputManager.XGamePadButtonPressedEvent -= OnPlayAgain;
        }

        public override void LoadResources()
        {
            base.LoadResources();
            // The overlay is a blank texture tinted by BackgroundImageColorMask, so the mask alone
            // sets its black color and its opacity.
            BackgroundImage = BlankTexture.CreateBlankTexture(GraphicsDevice);
            BackgroundImageColorMask = new Color(0.0f, 0.0f, 0.0f, TargetBackgroundAlpha);
        }

        public override void Update(float elapsedInSecs)
        {
            // We must fade in the win screen nicely;
            base.Update(elapsedInSecs);
            Color currentBGColor = BackgroundImageColorMask;
            // Fading stops once the byte alpha reaches 127; Math.Min also clamps the float at the
            // target so one long frame cannot overshoot it.
            if (currentBGColor.A < (byte)(255.0f * TargetBackgroundAlpha))
            {
                float speed = elapsedInSecs * TargetBackgroundAlpha / TimeToReachTargetBackgroundAlpha;
                Vector4 vecColor = BackgroundImageColorMask.ToVector4();
                vecColor.W = Math.Min(TargetBackgroundAlpha, vecColor.W + speed);
                BackgroundImageColorMask = new Color(vecColor);
            }
        }

        #endregion

        #region Callbacks

        public void OnKeyReleasedEvent(object sender, KeyEventArgs args)
        {
            // Enter and Space both retry, Escape leaves, and other keys are ignored. The handlers
            // get null event args, which they don't read.
            switch (args.key)
            {
                case Keys.Enter:
                    OnPlayAgain(sender, null);
                    break;
                case Keys.Escape:
                    OnGoBackToMenu(sender, null);
                    break;
                case Keys.Space:
                    OnPlayAgain(sender, null);
                    break;
                default:
                    break;
            }
        }

        public void OnGoBackToMenu(object sender, EventArgs args)
        {
            // Raising an event with no subscribers would throw NullReferenceException, hence the
            // null check.
            if (GoBackToMenuEvent != null)
            {
                GoBackToMenuEvent();
            }
        }

        public void OnPlayAgain(object sender, EventArgs args)
        {
            // Same null check as OnGoBackToMenu, for the retry event.
            if (PlayAgainEvent != null)
            {
                PlayAgainEvent();
            }
        }

        #endregion
    }
}
