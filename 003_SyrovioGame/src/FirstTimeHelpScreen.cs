/*
 * Builds a fixed how-to-play screen of text and image labels and leaves it when the active player
 * confirms. Activate records which input type is in charge and rewrites the bottom prompt to
 * match. The key and gamepad handlers check that stored type before raising LeaveScreen, so only
 * input from the active device dismisses the screen.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Shared.Graphics;
using Shared.GUI2D;
using Shared.Input;

using SyrovioSetupInfo;

namespace SyrovioGame
{
    /// <summary>
    /// This class only signals through LeaveScreen that the player wants to move on; a subscriber
    /// decides what comes next.
    /// </summary>
    public class FirstTimeHelpScreen : Screen
    {
        #region Members

        private GameSetupInfo	setupInfo;

        private ShadowTextLabel	nextLabel;
        private Button			nextButton;

        /// <summary>
        /// Set by Activate and read by the key and gamepad handlers; until Activate runs it holds
        /// the enum's default value.
        /// </summary>
        private InputType		activeInputType;

        #endregion

        #region Setup

        /// <summary>
        /// Every control is created and added here, so the layout never changes afterwards; only
        /// nextLabel's text is rewritten later. Content, graphics and the input manager for the
        /// base Screen all come from setupInfo.
        /// </summary>
        public FirstTimeHelpScreen(GameSetupInfo setupInfo, SpriteBatch spriteBatch, Rectangle windowRect)
            : base(setupInfo.Content, setupInfo.Graphics, spriteBatch, setupInfo.InputManager, windowRect, "How to Play")
        {
            this.setupInfo = setupInfo;

            // Used by the instruction labels below; the title and the prompt name their fonts
            // directly.
            String regularFont = "Fonts/FrontendMediumFont";

            ShadowTextLabel titleLabel = new ShadowTextLabel
            (this, "Fonts/FrontendBigFont",
                "How to Play", Color.White, Color.Black, 2, new Vector2(0.5f, 0.1f), GUILocation.Center);
            AddControl(titleLabel);

            // Kept in a field because Activate replaces its text; the starting text is the same as
            // Activate's gamepad branch.
            this.nextLabel	= new ShadowTextLabel
            (this, "Fonts/FrontendMediumFont",
                "A to Next Screen", Color.LightBlue, Color.Black, 2, new Vector2(0.5f, 0.925f), GUILocation.Center);

            AddControl(nextLabel);

            /* Directions */
            Label alviTraMoving = new Label(this, "Frontend/Labels/AlviTraMoving", new Vector2(0.6f, 0.155f));

            Label alviTraThreads = new Label(this, "Frontend/Labels/AlviTraCreatingThread", new Vector2(0.1f, 0.4f));

            Label killEnemy = new Label(this, "Frontend/Labels/AlviTraKillingEnemy", new Vector2(0.6f, 0.64f));

            AddControl(alviTraMoving);
            AddControl(alviTraThreads);
            AddControl(killEnemy);

            ShadowTextLabel movementPlayerLabel1 = new ShadowTextLabel
            (
                this, regularFont, "Move the AlviTra using the keys", Color.White, Color.Black,
                2, new Vector2(0.1f, 0.17f)
            );
            AddControl(movementPlayerLabel1);

            ShadowTextLabel threadPlayerLabel1 = new ShadowTextLabel
            (
                this, regularFont, "Press Shift to create a new line.", Color.White, Color.Black,
                2, new Vector2(0.4f, 0.45f)
            );
            Label lineCreatorThreadLabel = new Label
            (
                this, "Frontend/Labels/xboxControllerButtonA", new Vector2(2.6f, 0.47f),
                GUILocation.Center
            );
            ShadowTextLabel threadPlayerLabel2 = new ShadowTextLabel
            (
                this, regularFont, "Enclose a portion to gain it for you", Color.White, Color.Black,
                2, new Vector2(0.4f, 0.5f)
            );

            AddControl(threadPlayerLabel1);
            AddControl(threadPlayerLabel2);
            AddControl(lineCreatorThreadLabel);

            ShadowTextLabel enemyPlayerLabel1 = new ShadowTextLabel
            (
                this, regularFont, "Avoid enemies touching you or the line.", Color.White, Color.Black,
                2, new Vector2(0.1f, 0.65f)
            );
            ShadowTextLabel enemyPlayerLabel2 = new ShadowTextLabel
            (
                this, regularFont, "Enclose an enemy to destroy it", Color.White, Color.Black,
                2, new Vector2(0.1f, 0.7f)
            );
            ShadowTextLabel enemyPlayerLabel3 = new ShadowTextLabel
            (
                this, regularFont, "You need to enclose enough of the", Color.White, Color.Black,
                2, new Vector2(0.1f, 0.75f)
            );
            ShadowTextLabel enemyPlayerLabel4 = new ShadowTextLabel
            (
                this, regularFont, "map to finish a level", Color.White, Color.Black,
                2, new Vector2(0.1f, 0.8f)
            );

            AddControl(enemyPlayerLabel1);
            AddControl(enemyPlayerLabel2);
            AddControl(enemyPlayerLabel3);
            AddControl(enemyPlayerLabel4);
        }

        #endregion

        #region Callbacks

        public event InGameScreensDelegate LeaveScreen;

        #endregion

        #region Methods

        public override void Activate(InputType inputType)
        {
            base.Activate(inputType);
            this.activeInputType	= inputType;

            // Example: Activate(InputType.Keyboard) shows "Enter to Next Screen", and
            // OnKeyReleased then accepts Enter or Escape; any value other than Keyboard or Mouse
            // falls through to the gamepad prompt.
            if (inputType == InputType.Keyboard)
            {
                this.nextLabel.Text	= "Enter to Next Screen";
            }
            else if (inputType == InputType.Mouse)
            {
                this.nextLabel.Text	= "Press here to Next Screen";
            }
            else
            {
                this.nextLabel.Text	= "A to Next Screen";
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Each handler added here has a matching removal in UnregisterCallbacks. Without that
        /// removal, the handler would stay attached after unregistering and could still raise
        /// LeaveScreen. A, B and Start all go to the same handler, so any of them advances.
        /// </summary>
        protected override void RegisterCallbacks()
        {
            InputManager.KeyReleasedEvent					+= new OnKeyEvent(OnKeyReleased);
            InputManager.AGamePadButtonReleasedEvent		+= new OnGamePadEvent(OnGamePadGoToNextHelpScreen);
            InputManager.BGamePadButtonReleasedEvent		+= new OnGamePadEvent(OnGamePadGoToNextHelpScreen);
            InputManager.StartGamePadButtonReleasedEvent	+= new OnGamePadEvent(OnGamePadGoToNextHelpScreen);
        }

        protected override void UnregisterCallbacks()
        {
            // A newly created delegate still removes the earlier one because delegates compare
            // equal when they wrap the same method on the same target.
            InputManager.KeyReleasedEvent					-= new OnKeyEvent(OnKeyReleased);
            InputManager.AGamePadButtonReleasedEvent		-= new OnGamePadEvent(OnGamePadGoToNextHelpScreen);
            InputManager.BGamePadButtonReleasedEvent		-= new OnGamePadEvent(OnGamePadGoToNextHelpScreen);
            InputManager.StartGamePadButtonReleasedEvent	-= new OnGamePadEvent(OnGamePadGoToNextHelpScreen);
        }

        public override void LoadResources()
        {
            base.LoadResources();

            // The plain texture is tinted black at 0.75 alpha, which gives a translucent dark
            // backdrop behind the labels.
            BackgroundImage				= PlainColorTexture.PlainTexture;
            BackgroundImageColorMask	= new Color(0.0f, 0.0f, 0.0f, 0.75f);
        }

        #endregion

        #region Callbacks

        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Key releases are ignored unless the keyboard is the active input, so a key press
            // cannot dismiss a screen shown for a gamepad player.
            if (this.activeInputType != InputType.Keyboard)
            {
                return;
            }

            if (args.key == Keys.Escape || args.key == Keys.Enter)
            {
                // An event with no subscribers is null, so invoking it without this check would
                // throw.
                if (LeaveScreen != null)
                {
                    LeaveScreen();
                }
            }
        }

        public void OnGamePadGoToNextHelpScreen(object sender, GamePadEventArgs args)
        {
            // The player index is cast to InputType, so this matches only when the enum value for
            // a gamepad equals its player index; presses from any other pad are ignored.
            if (this.activeInputType != (InputType)args.playerIndex)
            {
                return;
            }

            if (LeaveScreen != null)
            {
                LeaveScreen();
            }
        }

        /// <summary>
        /// Raises LeaveScreen without checking the active input type, unlike the key and gamepad
        /// handlers.
        /// </summary>
        public void OnNextButtonPressed(object sender, EventArgs args)
        {
            if (LeaveScreen != null)
            {
                LeaveScreen();
            }
        }

        #endregion
    }
}
