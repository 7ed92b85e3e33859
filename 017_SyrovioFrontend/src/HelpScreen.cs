/*
 * Lays out a page of instructions, made of shadowed text lines and three picture labels, and lets
 * the player go back to the main menu or on to the next help page. The constructor fixes all
 * positions, and Activate rewrites the two navigation hints for the current input type. Key and
 * gamepad handlers on the shared InputManager turn Escape, B or Back into GoBackToMainMenu, and
 * Enter or A into GoToNextHelpScreen. They do so only when the input matches the active input
 * type. The two button handlers raise the same events without that check.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Shared.GameStateMachine;
using Shared.Input;
using Shared.GUI2D;
using SyrovioSetupInfo;

namespace SyrovioFrontend
{
    /// <summary>
    /// This screen shows the player how to play the game
    /// </summary>
    public class HelpScreen : SyrovioScreen
    {
        GameSetupInfo setupInfo;

        // Callbacks
        public event ScreenEventDelegate GoBackToMainMenu;
        public event ScreenEventDelegate GoToNextHelpScreen;

        /// <summary>
        /// Kept as fields so Activate can change their text; the constructor stores them after
        /// creating locals with the same names.
        /// </summary>
        ShadowTextLabel backLabel;
        ShadowTextLabel nextLabel;

        Button backButton;
        Button nextButton;

        public HelpScreen(ContentManager content,
            GraphicsDevice graphics,
            SpriteBatch spriteBatch, 
            InputManager inputManager,
            Rectangle windowRect,                         
            GameSetupInfo setupInfo,
            BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, "How to Play", backgroundScene)
        {

            this.setupInfo = setupInfo;

            // Font asset name shared by the instruction lines; the title and navigation hints name
            // their fonts directly.
            string smallFont = "Fonts/FrontendMediumFont";
                        
            // Title label
            ShadowTextLabel titleLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "How to Play",
                Color.White, Color.Black, 2,new Vector2( 0.5f, 0.1f),GUILocation.CENTER);
            AddControl(titleLabel);


            // Back and next labels
            ShadowTextLabel backLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "B to Go Back",
                Color.LightBlue, Color.Black, 2, new Vector2(0.25f, 0.925f), GUILocation.CENTER);
            // The back and next hints share the row at y 0.925, at a quarter and at three quarters
            // of the width. Activate replaces the text set here.
            ShadowTextLabel nextLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "A to Next Screen",
                Color.LightBlue, Color.Black, 2, new Vector2(0.75f, 0.925f), GUILocation.CENTER);
            AddControl(backLabel);
            AddControl(nextLabel);
            // These assignments copy the locals into the fields; without them the fields stay null
            // and Activate would fail.
            this.backLabel = backLabel;
            this.nextLabel = nextLabel;

            // Illustrations
            Label alviTraMoving = new Label(this, "Frontend/Labels/AlviTraMoving",
                new Vector2(0.6f, 0.155f));
            // Picture labels take an asset path and a position but no text. They sit on the side
            // opposite their text block: x 0.6 for moving and defeating enemies, where the text is
            // at 0.1, and x 0.1 for the thread, whose text is at 0.4.
            Label alviTraCreatingThread = new Label(this, "Frontend/Labels/AlviTraCreatingThread",
                new Vector2(0.1f, 0.4f));
            Label alviTraKillingEnemy = new Label(this, "Frontend/Labels/AlviTraKillingEnemy",
                new Vector2(0.6f, 0.64f));
            AddControl(alviTraMoving);
            AddControl(alviTraCreatingThread);
            AddControl(alviTraKillingEnemy);

            // Part 1
            ShadowTextLabel instructOneLabel = new ShadowTextLabel(this, smallFont, "Move your AlviTra using:",
                Color.White, Color.Black, 2, new Vector2(0.1f, 0.17f));
            ShadowTextLabel instructOneLabel2 = new ShadowTextLabel(this, smallFont, "the movement keys",
                Color.White, Color.Black, 2, new Vector2(0.1f, 0.27f));
            // Pulls the second line up by 0.03, from 0.27 to 0.24, closer to the first line at
            // 0.17.
            instructOneLabel2.Pos = new Vector2(instructOneLabel2.Pos.X, instructOneLabel2.Pos.Y - 0.03f);
            AddControl(instructOneLabel);
            AddControl(instructOneLabel2);
            
            // Part 2
            ShadowTextLabel instructTwoLabel = new ShadowTextLabel(this, smallFont, 
                "Move while pressing Shift", Color.White, Color.Black, 2, new Vector2(0.4f, 0.4f));
            // Lines within a block are 0.05 apart: 0.4, 0.45, 0.5 and 0.55 here, and 0.65 through
            // 0.8 in the third block.
            ShadowTextLabel instructTwoLabel2 = new ShadowTextLabel(this, smallFont,
                "to unleash your thread.", Color.White, Color.Black, 2,
                new Vector2(0.4f, 0.45f));
            ShadowTextLabel instructTwoLabel3 = new ShadowTextLabel(this, smallFont,
                "Use your thread to cover territory",
                Color.White, Color.Black, 2, new Vector2(0.4f, 0.5f));
            ShadowTextLabel instructTwoLabel4 = new ShadowTextLabel(this, smallFont,
                "while avoiding enemies.", Color.White, Color.Black, 2,
                new Vector2(0.4f, 0.55f));
            AddControl(instructTwoLabel);
            AddControl(instructTwoLabel2);
            AddControl(instructTwoLabel3);
            AddControl(instructTwoLabel4);

            // Part 3
            ShadowTextLabel instructThreeLabel = new ShadowTextLabel(this, smallFont, 
                "You'll lose a life if an enemy", Color.White, Color.Black, 2, new Vector2(0.1f, 0.65f));
            ShadowTextLabel instructThreeLabel2 = new ShadowTextLabel(this,smallFont,
                "touches you or your thread", Color.White, Color.Black, 2,
                new Vector2(0.1f, 0.70f));
            ShadowTextLabel instructThreeLabel3 = new ShadowTextLabel(this, smallFont, "You can destroy of enemies enclosing", Color.White,
                Color.Black, 2, new Vector2(0.1f, 0.75f));
            ShadowTextLabel instructThreeLabel4 = new ShadowTextLabel(this,smallFont,
                "them inside your thread", Color.White, Color.Black, 2,
                new Vector2(0.1f, 0.8f));
            // The third block sits below the second and ends at y 0.8, above the navigation row at
            // 0.925.
            AddControl(instructThreeLabel);
            AddControl(instructThreeLabel2);
            AddControl(instructThreeLabel3);
            AddControl(instructThreeLabel4);
        }
        
        /// <summary>
        /// Whenever we activate we want to change the input button indicators just in case.
        /// </summary>
        /// <param name="inputType"></param>
        public override void Activate(InputType inputType)
        {
            // The base is called first. Keyboard then shows Esc and Enter, mouse shows press-here
            // text, and every other input type gets the B and A hints the constructor also used.
            base.Activate(inputType);
            if (inputType == InputType.KEYBOARD)
            {
                backLabel.Text = "Esc to Go Back";
                nextLabel.Text = "Enter to Next Screen";
            }
            else if (inputType == InputType.MOUSE)
            {
                backLabel.Text = "Press here to Go Back";
                nextLabel.Text = "Press here to Next Screen";
            }
            else
            {
                backLabel.Text = "B to Go Back";
                nextLabel.Text = "A to Next Screen";
            }
        }

        protected override void RegisterCallbacks()
        {
            // A goes forward, while B and Back both go back; each subscription here has a matching
            // removal in UnregisterCallbacks.
            this.InputManager.KeyReleasedEvent += OnKeyReleased;
            this.InputManager.AGamePadButtonReleasedEvent += OnGamePadGoToNextHelpScreen;
            this.InputManager.BGamePadButtonReleasedEvent += OnGamePadGoBackEvent;
            this.InputManager.BackGamePadButtonReleasedEvent += OnGamePadGoBackEvent;
        }

        protected override void UnregisterCallbacks()
        {
            // Must mirror RegisterCallbacks exactly, or a handler left on the shared InputManager
            // keeps reacting after this screen unregisters.
            this.InputManager.KeyReleasedEvent -= OnKeyReleased;
            this.InputManager.AGamePadButtonReleasedEvent -= OnGamePadGoToNextHelpScreen;
            this.InputManager.BGamePadButtonReleasedEvent -= OnGamePadGoBackEvent;
            this.InputManager.BackGamePadButtonReleasedEvent -= OnGamePadGoBackEvent;
        }

        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Key releases count only while the screen is active for keyboard, and any key other
            // than Escape or Enter is ignored.
            if (activeInputType != InputType.KEYBOARD) return;

            if (args.key == Keys.Escape)
            {
                // The null check skips raising the event when nothing has subscribed.
                if (GoBackToMainMenu != null) GoBackToMainMenu(this);
            }
            else if (args.key == Keys.Enter)
            {
                if (GoToNextHelpScreen != null) GoToNextHelpScreen(this);
            }
        }

        public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
        {
            // Ignores pads whose player index maps to a different input type than the active one,
            // so only the controlling pad can leave the screen.
            if (InputManager.GetInputTypeForPlayerIndex(args.playerIndex) != activeInputType) return;
            if (GoBackToMainMenu != null) GoBackToMainMenu(this);
        }

        public void OnGamePadGoToNextHelpScreen(object sender, GamePadEventArgs args)
        {
            // Applies the same player check as the go-back handler before moving to the next page.
            if (InputManager.GetInputTypeForPlayerIndex(args.playerIndex) != activeInputType) return;
            if (GoToNextHelpScreen != null) GoToNextHelpScreen(this);
        }

        public void OnBackButtonPressed(object sender, EventArgs args)
        {
            // Has a click-handler signature and raises the event without any input-type check.
            if (GoBackToMainMenu != null) GoBackToMainMenu(this);
        }

        public void OnNextButtonPressed(object sender, EventArgs args)
        {
            // Like the back-button handler, moves to the next page with no input-type check.
            if (GoToNextHelpScreen != null) GoToNextHelpScreen(this);
        }
    }
}
