/*
 * Shows the pause menu over a textured background, with one text button to resume and one to leave
 * for the menu. Keyboard or gamepad focus moves between the two buttons through FocusManagement.
 * Pressing a button raises HidePauseScreenEvent or GoBackToMenuEvent for the owner to act on.
 * Callbacks are hooked and unhooked in matched pairs, and Activate resets focus to the resume
 * button each time the screen opens.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Shared.Graphics;
using Shared.GUI2D;
using Shared.Input;
using Shared.Particles;
using Shared.Utils;
using SyrovioSetupInfo;

namespace SyrovioGame
{
    public class PauseScreen : Screen
    {
        #region Member variables and delegates

        private GameSetupInfo setupInfo;
        private FocusManagement focusManagement;

        // Resume and back to the menu
        private ShadowTextButton resumeButton;
        private ShadowTextButton backToMenuButton;

        public event InGameScreensDelegate HidePauseScreenEvent;
        public event InGameScreensDelegate GoBackToMenuEvent;

        #endregion

        #region Public interface

        public PauseScreen(GameSetupInfo setupInfo, SpriteBatch spriteBatch, Rectangle windowRect)
            : base(setupInfo.Content, setupInfo.Graphics, spriteBatch, setupInfo.InputManager, windowRect, "Pause Screen")
        {
            this.setupInfo = setupInfo;

            // make new colors
            float[] scaleValues = new float[] { 1f, 1.5f, 1.25f };
            Color[] colors = new Color[] { Color.LightGray, Color.LightBlue, Color.Blue };
            resumeButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Resume Game",
                scaleValues, colors, new Vector2(0.3f, 0.4f), GUILocation.Center);
            backToMenuButton = new ShadowTextButton(this, "Fonts/FrontendBigFont", "Go Back To Menu",
                scaleValues, colors, new Vector2(0.3f, 0.6f), GUILocation.Center);
            resumeButton.AnimateScale = true;
            backToMenuButton.AnimateScale = true;

            AddControl(resumeButton);
            AddControl(backToMenuButton);

            // Built with the shared input manager; its handlers are hooked only when
            // RegisterCallbacks passes true.
            focusManagement = new FocusManagement(setupInfo.InputManager);
        }

        public override void Activate(InputType inputType)
        {
            base.Activate(inputType);

            // Resume gets focus on every activation, so the default choice on opening is to go
            // back to the game.
            resumeButton.GainFocus();
            backToMenuButton.LoseFocus();
            focusManagement.RestrictInputType(true, inputType);
        }

        public override void LoadResources()
        {
            // We're going to load the background here.  It probably doesn't force much ( just
            // a 1280x720 texture - but that's 2.5Mb or so in RGBA...).  I guess we can
            // release it before this goes.
            base.LoadResources();
            BackgroundImage = ContentManager.Load<Texture2D>("Frontend/InGameUI/PauseScreenBackPC");
            // A white mask draws the background texture in its own colors.
            BackgroundImageColorMask = Color.White;
        }


        #endregion

        #region Helper callbacks

        protected override void RegisterCallbacks()
        {
            base.RegisterCallbacks();

            resumeButton.ButtonPressedEvent += OnResumeGame;
            backToMenuButton.ButtonPressedEvent += OnGoBackToMenu;

            // The same handler is given for up and down, because with two buttons moving either
            // way just swaps focus. UnregisterCallbacks undoes each of these with false.
            focusManagement.RegisterCallbacks(true);
            focusManagement.UseUpAndDownControls(true, OnSwitchButtonFocus, OnSwitchButtonFocus);
        }

        protected override void UnregisterCallbacks()
        {
            base.UnregisterCallbacks();

            resumeButton.ButtonPressedEvent -= OnResumeGame;
            backToMenuButton.ButtonPressedEvent -= OnGoBackToMenu;

            focusManagement.RegisterCallbacks(false);
            focusManagement.UseUpAndDownControls(false, OnSwitchButtonFocus, OnSwitchButtonFocus);
        }

        #endregion
        #region Callbacks

        public void OnSwitchButtonFocus()
        {
            // Exactly one button has focus after each call; if neither had focus, resume gains it.
            if (resumeButton.Focus)
            {
                resumeButton.LoseFocus();
                backToMenuButton.GainFocus();
            }
            else
            {
                resumeButton.GainFocus();
                backToMenuButton.LoseFocus();
            }
        }

        public void OnResumeGame(object sender, EventArgs args)
        {
            // The null check skips raising when nothing is subscribed, which would otherwise throw
            // NullReferenceException.
            if (HidePauseScreenEvent != null)
            {
                HidePauseScreenEvent();
            }
        }

        public void OnGoBackToMenu(object sender, EventArgs args)
        {
            if (GoBackToMenuEvent != null)
            {
                GoBackToMenuEvent();
            }
        }

        #endregion
    }
}
