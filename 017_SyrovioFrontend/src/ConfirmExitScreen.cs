/*
 * Presents a quit confirmation made of a question label and Yes/No buttons. Yes raises
 * QuitGameEvent, while No, the B button or the Back button raise GoBackEvent, and whoever
 * subscribes decides what happens next. Left and right input toggle focus between the two buttons
 * through FocusManagement, and Activate always returns focus to Yes. RegisterCallbacks and
 * UnregisterCallbacks mirror each other, so every handler attached while the screen is active is
 * detached again.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

using Shared.Input;
using Shared.GUI2D;
using Shared.Graphics;

namespace SyrovioFrontend
{
    public class ConfirmExitScreen : SyrovioScreen
    {
        #region Instance Data

        private FocusManagement focusManagement;
        private ShadowTextButton yesButton;
        private ShadowTextButton noButton;

        #endregion

        #region Events

        public event ScreenEventDelegate QuitGameEvent;
        public event ScreenEventDelegate GoBackEvent;

        #endregion

        #region Constructors

        public ConfirmExitScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager, Rectangle windowRect, BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, "Confirm Exit Window", backgroundScene)
        {
            ShadowTextLabel exitLabel = new ShadowTextLabel(this, @"Fonts/FrontendBigFont", "Are you sure that you want to quit?",
                                                            Color.White, Color.Black, 2,
                                                            new Vector2(.5f, .4f), GUILocation.Middle);

            // Both buttons receive the same three scales and three colours, so they look and
            // animate alike.
            float[] scales = new float[] { 1, 1.5f, 1.25f };
            Color[] colors = new Color[] { Color.LightGray, Color.LightBlue, Color.Blue };

            yesButton = new ShadowTextButton(this, @"Fonts/FrontendBigFont", "Yes", scales, colors, new Vector2(.3f, .6f), GUILocation.Middle);
            noButton = new ShadowTextButton(this, @"Fonts/FrontendBigFont", "No", scales, colors, new Vector2(.7f, .6f), GUILocation.Middle);

            yesButton.SetAnimationScale(true, 0.1f, 0.5f);
            noButton.SetAnimationScale(true, 0.1f, 0.5f);

            AddControl(exitLabel);
            AddControl(yesButton);
            AddControl(noButton);

            // Created once here; its input callbacks are attached only in RegisterCallbacks.
            focusManagement = new FocusManagement(InputManager);
        }
        #endregion

        #region Instance Methods

        public override void LoadResources()
        {
            base.LoadResources();
        }

        public override void Activate(InputType inputType)
        {
            base.Activate(inputType);

            // Yes gets focus on every activation, whichever button had it when the screen last
            // closed.
            yesButton.GainFocus();
            noButton.LoseFocus();

            // Allows the first six InputType values, 0 through 5, on both buttons, and the two
            // share this one list object.
            List<InputType> inputs = new List<InputType>(6);
            for (int i = 0; i <= 5; ++i)
            {
                inputs.Add((InputType)i);
            }
            yesButton.ValidInputTypes = inputs;
            noButton.ValidInputTypes = inputs;
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        protected override void RegisterCallbacks()
        {
            focusManagement.RegisterCallbacks(true);
            // One toggle serves both left and right because, with two buttons, moving either way
            // lands on the other one.
            focusManagement.UseLeftAndRightControls(true, OnSelectNextControl, OnSelectNextControl);

            // B and Back have the same effect as choosing No.
            InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);
            InputManager.BackGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);

            yesButton.ButtonPressedEvent += new OnButtonPressed(OnQuitEvent);
            noButton.ButtonPressedEvent += new OnButtonPressed(OnGoBackEvent);
        }

        protected override void UnregisterCallbacks()
        {
            // Passing false reverses the registration made in RegisterCallbacks.
            focusManagement.RegisterCallbacks(false);
            focusManagement.UseLeftAndRightControls(false, OnSelectNextControl, OnSelectNextControl);

            InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);
            InputManager.BackGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);

            yesButton.ButtonPressedEvent -= new OnButtonPressed(OnQuitEvent);
            noButton.ButtonPressedEvent -= new OnButtonPressed(OnGoBackEvent);
        }

        public override void Update(float elapsedInSecs)
        {
            base.Update(elapsedInSecs);
        }

        public override void Render(float elapsedInSecs, RenderTarget2D finalRenderTarget)
        {
            base.Render(elapsedInSecs, finalRenderTarget);
        }

        /// <summary>
        /// Gamepad releases and button presses use different delegate signatures, so each needs its
        /// own handler, and both end by raising GoBackEvent.
        /// </summary>
        public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
        {
            if (GoBackEvent != null)
            {
                GoBackEvent(this);
            }
        }

        public void OnGoBackEvent(object sender, EventArgs args)
        {
            if (GoBackEvent != null)
            {
                GoBackEvent(this);
            }
        }

        /// <summary>
        /// Nothing happens when QuitGameEvent has no subscribers.
        /// </summary>
        public void OnQuitEvent(object sender, EventArgs args)
        {
            if (QuitGameEvent != null)
            {
                QuitGameEvent(this);
            }
        }

        /// <summary>
        /// Any state other than Yes having focus, including neither button having it, ends with Yes
        /// focused.
        /// </summary>
        public void OnSelectNextControl()
        {
            if (yesButton.Focus)
            {
                yesButton.LoseFocus();
                noButton.GainFocus();
            }
            else
            {
                yesButton.GainFocus();
                noButton.LoseFocus();
            }
        }
        #endregion
    }
}
