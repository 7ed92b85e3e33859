/*
 * A translucent overlay screen that blinks a start prompt worded for the user's input device. It
 * raises StartGameEvent when Enter or the gamepad A button is released, but only while the screen
 * is active.
 */
using GUI2D = Shared.GUI2D;
using Input = Shared.Input;

namespace SyrovioGame
{
    public class WaitingToStartScreen : Shared.GUI2D.Screen
    {
        public WaitingToStartScreen(SyrovioSetupInfo.GameSetupInfo setupInfo,
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, Microsoft.Xna.Framework.Rectangle windowRect)
            : base(setupInfo.Content, setupInfo.Graphics, spriteBatch, setupInfo.InputManager, windowRect, "Waiting to Start Screen")
        {
            string pressAToStartString;

			// Mouse-and-keyboard players are prompted for Enter and touch players for a tap; every
			// other input type gets the A-button prompt.
			if (setupInfo.User.InputType == Shared.Input.InputType.MouseKeyBoardPlayer2)
            {
				pressAToStartString = "Press Enter to Start";
            }
            else if (setupInfo.User.InputType == Shared.Input.InputType.Touch)
            {
                pressAToStartString = "Touch the Screen to Start";
            }
            else
            {
                pressAToStartString = "Press A to Start";
            }

            pressAToStartLabel = new Shared.GUI2D.ShadowTextLabel(this, "Fonts/FrontendBigFont", pressAToStartString,
                Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.Black, 2,
                new Microsoft.Xna.Framework.Vector2(0.5f, 0.45f), GUI2D.GUILocation.Center);
            AddControl(pressAToStartLabel);
        }

        public event InGameScreensDelegate StartGameEvent;

        public override void Activate(Input.InputType inputType)
        {
            base.Activate(inputType);

            // Resetting the timer makes the prompt start out visible each time the screen opens.
            time = 0f;
        }

        public override void LoadResources()
        {
            base.LoadResources();

            BackgroundImage = Shared.Graphics.BlankTexture.CreateBlankTexture(GraphicsDevice);
            // The blank texture tinted black at 25% alpha dims the game behind the prompt.
            BackgroundImageColorMask = new Microsoft.Xna.Framework.Color(0f, 0f, 0f, 0.25f);
        }

        protected override void RegisterCallbacks()
        {
            base.RegisterCallbacks();

            InputManager.KeyReleasedEvent += OnKeyReleasedEvent;
            InputManager.AGamePadButtonReleasedEvent += OnStartGame;
        }

        protected override void UnregisterCallbacks()
        {
            base.UnregisterCallbacks();

            InputManager.KeyReleasedEvent -= OnKeyReleasedEvent;
            InputManager.AGamePadButtonReleasedEvent -= OnStartGame;
        }

        public override void Update(float elapsedInSecs)
        {
            time += elapsedInSecs;
            // time wraps within [0, 1), so the label shows for the first half of each second: 0.9
            // plus 0.2 wraps to 0.1 and the label reappears.
            time %= 1f;

            pressAToStartLabel.Visible = time < 0.5f;

            base.Update(elapsedInSecs);
        }

        public void OnKeyReleasedEvent(object sender, Input.KeyEventArgs args)
        {
            Microsoft.Xna.Framework.Input.Keys key = args.key;

            // Only Enter is handled; it starts the game through the same path as the A button,
            // with null event arguments.
            switch (key)
            {
                case Microsoft.Xna.Framework.Input.Keys.Enter:
                    OnStartGame(sender, null);
                    break;
                default:
                    break;
            }
        }

        public void OnStartGame(object sender, System.EventArgs args)
        {
            // Input that arrives while the screen is inactive is ignored.
            if (!Active)
            {
                return;
            }

            if (StartGameEvent != null)
            {
                StartGameEvent();
            }
        }

        private GUI2D.ShadowTextLabel pressAToStartLabel;
        private float time = 0f;
    }
}
