/*
 * Builds a static credits page of centered, shadowed text labels and goes back to the main menu
 * when the player asks. The constructor places every label, then shifts some of them. Activate
 * rewrites the back hint to match the current input type. RegisterCallbacks and
 * UnregisterCallbacks attach and detach the key and gamepad handlers on the shared InputManager.
 * Those handlers raise GoBackToMainMenu only when the input matches the active input type.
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
    /// This screen shows the game credits
    /// </summary>
    public class CreditsScreen : SyrovioScreen
    {
        GameSetupInfo setupInfo;

        // Callbacks
        public event ScreenEventDelegate GoBackToMainMenu;

        /// <summary>
        /// Kept as a field so Activate can rewrite its text after construction; the constructor
        /// assigns it at its very end.
        /// </summary>
        ShadowTextLabel backLabel;

        Button backButton;

        public CreditsScreen(ContentManager content,
            GraphicsDevice graphics,
            SpriteBatch spriteBatch, 
            InputManager inputManager,
            Rectangle windowRect,                         
            GameSetupInfo setupInfo,
            BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, "Credits", backgroundScene)
        {

            this.setupInfo = setupInfo;

            // Title label
            ShadowTextLabel titleLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "Credits",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.075f),GUILocation.CENTER);
            // Every position in this constructor is in the 0–1 range, with x 0.5 used for each
            // centered line.
            AddControl(titleLabel);


            string labelFont = "Fonts/FrontendBigFont";

            // These three start at y 0.175, 0.25 and 0.325, but the shift further down decides
            // where they end up.
            ShadowTextLabel designLabel = new ShadowTextLabel(this, labelFont, "Alex Morgan - Code, Art and Game Direction",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.175f), GUILocation.CENTER);
            ShadowTextLabel soundLabel = new ShadowTextLabel(this, labelFont, "Sam - Design, PR and QA",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.25f), GUILocation.CENTER);
            ShadowTextLabel programmingLabel = new ShadowTextLabel(this, labelFont, "Jordan Reyes - Music",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.325f), GUILocation.CENTER);
            AddControl(designLabel);
            AddControl(soundLabel);
            AddControl(programmingLabel);

            // Starts at y 0.81 but is given a new position after the shifts below.
            ShadowTextLabel websiteLabel = new ShadowTextLabel(this, "Fonts/FrontendMediumFont", "http://www.studio.example",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.81f), GUILocation.CENTER);
            AddControl(websiteLabel);

            // Lordetia Label
            ShadowTextLabel eclipseLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "LordeTia",
                Color.White, Color.Black, 2, new Vector2(0.5f, 0.2f), GUILocation.CENTER);
            // Placed at y 0.2, the slot the three credit lines leave when they are pushed down.
            AddControl(eclipseLabel);

            // Move the existing labels down a bit
            designLabel.Pos = new Vector2(designLabel.Pos.X, designLabel.Pos.Y + 0.15f);
            // Each shift adds 0.15 to the constructed y: 0.175 becomes 0.325 on the line above,
            // 0.25 becomes 0.40 here, and 0.325 becomes 0.475 next.
            soundLabel.Pos = new Vector2(soundLabel.Pos.X, soundLabel.Pos.Y + 0.15f);
            programmingLabel.Pos = new Vector2(programmingLabel.Pos.X, programmingLabel.Pos.Y + 0.15f);
            // Replaced outright rather than offset, so this label moves from 0.81 up to 0.65,
            // between the last credit line at 0.475 and the back hint at 0.9.
            websiteLabel.Pos = new Vector2(0.5f, 0.65f);

            // Back Label
            ShadowTextLabel backLabel = new ShadowTextLabel(this, "Fonts/FrontendBigFont", "B to Go Back",
                Color.LightBlue, Color.Black, 2, new Vector2(0.5f, 0.9f), GUILocation.CENTER);
            AddControl(backLabel);
            // The local of the same name hides the field; this assignment is what makes the field
            // non-null, and Activate would fail on backLabel.Text without it.
            this.backLabel = backLabel;
        }

        /// <summary>
        /// Calls the base first, then picks the back hint by input type: Esc for keyboard,
        /// press-here text for mouse, and for any other type the B-button text the constructor
        /// already set.
        /// </summary>
        public override void Activate(InputType inputType)
        {
            base.Activate(inputType);
            if (inputType == InputType.KEYBOARD)
            {
                backLabel.Text = "Esc to Go Back";
            }
            else if (inputType == InputType.MOUSE)
            {
                backLabel.Text = "Press here to Go Back";
            }
            else
            {
                backLabel.Text = "B to Go Back";
            }
        }


        protected override void RegisterCallbacks()
        {
            // Every handler added here is removed in UnregisterCallbacks, so the two must change
            // together or a handler stays attached to the shared InputManager.
            this.InputManager.KeyReleasedEvent += OnKeyReleased;
            // B and Back both lead to the same go-back handler.
            this.InputManager.BGamePadButtonReleasedEvent += OnGamePadGoBackEvent;
            this.InputManager.BackGamePadButtonReleasedEvent += OnGamePadGoBackEvent;
        }

        protected override void UnregisterCallbacks()
        {
            this.InputManager.KeyReleasedEvent -= OnKeyReleased;
            this.InputManager.BGamePadButtonReleasedEvent -= OnGamePadGoBackEvent;
            this.InputManager.BackGamePadButtonReleasedEvent -= OnGamePadGoBackEvent;
        }

        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Key releases are ignored unless the screen was activated for keyboard input, and
            // only Escape leads back.
            if (activeInputType != InputType.KEYBOARD) return;

            if (args.key == Keys.Escape)
            {
                // The null check skips raising the event when nothing has subscribed.
                if (GoBackToMainMenu != null) GoBackToMainMenu(this);
            }
        }

        public void OnGamePadGoBackEvent(object sender, GamePadEventArgs args)
        {
            // A pad press counts only if that pad's player index maps to the input type this
            // screen is active for, so a different controller cannot leave the screen.
            if (InputManager.GetInputTypeForPlayerIndex(args.playerIndex) != activeInputType) return;
            if (GoBackToMainMenu != null) GoBackToMainMenu(this);
        }

        /// <summary>
        /// Has a click-handler signature, and unlike the key and pad handlers it raises the event
        /// with no input-type check.
        /// </summary>
        public void OnBackButtonPressed(object sender, EventArgs args)
        {
            if (GoBackToMainMenu != null) GoBackToMainMenu(this);
        }
    }
}
