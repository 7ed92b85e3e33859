/*
 * Shows a two-line notice that graphics settings need a restart, with Quit Game and Go Back To
 * Menu buttons, and passes the player's choice on through QuitGameEvent and GoBackEvent. Activate
 * gives Quit Game the focus, the left and right controls swap focus between the two buttons, and
 * pressing a button raises its event. The gamepad B and Back buttons also raise GoBackEvent.
 * Handlers are attached in RegisterCallbacks and detached in UnregisterCallbacks with matching
 * calls, so the two methods must be kept in step.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared.Graphics;
using Shared.Utils;
using Shared.Input;
using Shared.GUI2D;

namespace SyrovioFrontend
{
    public class GraphicsSettingsChangedMsgScreen : SyrovioScreen
    {
        ShadowTextButton quitButton;
        ShadowTextButton menuButton;
        FocusManagement focusManagement;

        public GraphicsSettingsChangedMsgScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager, Rectangle windowRect, BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, "Graphics Settings Changed Message", backgroundScene)
        {
            ShadowTextLabel line1 = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Graphics Settings have changed.",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.3f), GUILocation.Center);
            ShadowTextLabel line2 = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "You need to restart the game for them to take effect.",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.4f), GUILocation.Center);
            // The same three scales and three colors are passed to both buttons so they look and
            // animate alike.
            float[] scales = new float[] { 1f, 1.5f, 1.25f };
            Color[] colors = new Color[] { Color.LightGray, Color.LightBlue, Color.Blue };
            quitButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Quit Game", scales, colors, new Vector2(0.25f, 0.6f), GUILocation.Center);
            menuButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Go Back To Menu", scales, colors, new Vector2(0.75f, 0.6f), GUILocation.Center);
            quitButton.SetAnimationScale(true, 0.1f, 0.5f);
            menuButton.SetAnimationScale(true, 0.1f, 0.5f);
            AddControl(line1);
            AddControl(line2);
            AddControl(quitButton);
            AddControl(menuButton);
            // The focus manager is only created here; it is tied to input in RegisterCallbacks.
            focusManagement = new FocusManagement(InputManager);
        }

        #region Events
        public event ScreenEventDelegate GoBackEvent;
        public event ScreenEventDelegate QuitGameEvent;
        #endregion

        public override void LoadResources()
        {
            base.LoadResources();
        }

        public override void Activate(InputType inputType)
        {
            base.Activate(inputType);
            // Focus is reset on every activation, so the screen opens with Quit Game selected
            // whichever button had focus when it was last left.
            quitButton.GainFocus();
            menuButton.LoseFocus();
            // Every InputType whose numeric value is 0 through 5 is made acceptable to both
            // buttons.
            List<InputType> validInputs = new List<InputType>(6);
            for (int i = 0; i < 6; ++i)
            {
                validInputs.Add((InputType)i);
            }
            quitButton.ValidInputTypes = validInputs;
            menuButton.ValidInputTypes = validInputs;
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        protected override void RegisterCallbacks()
        {
            focusManagement.RegisterCallbacks(true);
            // Left and right both map to OnSelectNextControl: with only two buttons, moving either
            // way means switching to the other one.
            focusManagement.UseLeftAndRightControls(true, new FocusManagementDelegate(OnSelectNextControl),
                new FocusManagementDelegate(OnSelectNextControl));

            // B and Back act like choosing Go Back To Menu, without going through the buttons.
            InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);
            InputManager.BackGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadGoBackEvent);

            quitButton.ButtonPressedEvent += new OnButtonPressed(OnQuitEvent);
            menuButton.ButtonPressedEvent += new OnButtonPressed(OnGoBackEvent);
        }

        protected override void UnregisterCallbacks()
        {
            focusManagement.RegisterCallbacks(false);
            // Passes false with the same handlers that RegisterCallbacks passed with true.
            focusManagement.UseLeftAndRightControls(false, new FocusManagementDelegate(OnSelectNextControl),
                new FocusManagementDelegate(OnSelectNextControl));

            // Removing with a new delegate works because C# delegates compare equal when they wrap
            // the same method on the same instance.
            InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);
            InputManager.BackGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadGoBackEvent);

            quitButton.ButtonPressedEvent -= new OnButtonPressed(OnQuitEvent);
            menuButton.ButtonPressedEvent -= new OnButtonPressed(OnGoBackEvent);
        }

        public override void Update(float elapsedInSecs)
        {
            base.Update(elapsedInSecs);
        }

        public override void Render(float elapsedInSecs, RenderTarget2D finalRenderTarget)
        {
            base.Render(elapsedInSecs, finalRenderTarget);
        }

        #region Event Callbacks
        public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
        {
            // With no subscriber nothing happens, so B and Back have no effect until the owner
            // hooks GoBackEvent.
            if (GoBackEvent != null)
            {
                GoBackEvent(this);
            }
        }

        public void OnGoBackEvent(object sender, System.EventArgs args)
        {
            if (GoBackEvent != null)
            {
                GoBackEvent(this);
            }
        }

        public void OnQuitEvent(object sender, System.EventArgs args)
        {
            // Without a QuitGameEvent subscriber the Quit Game button does nothing.
            if (QuitGameEvent != null)
            {
                QuitGameEvent(this);
            }
        }

        /// <summary>
        /// Swaps focus between the two buttons; if neither has focus, the else branch puts it on
        /// Quit Game.
        /// </summary>
        public void OnSelectNextControl()
        {
            if (quitButton.Focus)
            {
                quitButton.LoseFocus();
                menuButton.GainFocus();
            }
            else
            {
                quitButton.GainFocus();
                menuButton.LoseFocus();
            }
        }
        #endregion
    }
}
