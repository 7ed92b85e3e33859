/*
 * Shows a full-screen logo that fades in, holds and fades out on a timer, then raises
 * ScreenFinishedEvent. Releasing any key, or one of the six gamepad buttons registered below,
 * raises the event early. Update produces the fade by changing BackgroundImageColorMask, and
 * Render draws the image with that mask over a black clear. Activate resets the timer and mask, so
 * the sequence restarts each time the screen is shown.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Shared.Graphics;
using Shared.GameStateMachine;
using Shared.Input;

namespace SyrovioFrontend
{
    public class CompanyLogoScreen : SyrovioScreen
    {
        /// <summary>
        /// Phase lengths in seconds; the whole sequence lasts 4 s.
        /// </summary>
        public const float FadeInTime = 1f;
        public const float FullColorTime = 2f;
        public const float FadeOutTime = 1f;

        /// <summary>
        /// Seconds accumulated since the last Activate.
        /// </summary>
        private float timer = 0;

        public event ScreenEventDelegate ScreenFinishedEvent;

        public CompanyLogoScreen(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch, InputManager inputManager, Rectangle windowRect, BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, "Logo Screen", backgroundScene)
        { }

        public override void LoadResources()
        {
            base.LoadResources();
            
            BackgroundImage = ContentManager.Load<Texture2D>(@"LordeTiaLogo/LordeTia-Logo-Xbox");
            BackgroundImageColorMask = Color.Black;
        }

        public override void Activate(InputType inputType)
        {
            base.Activate(inputType);

            timer = 0;
            // All four channels are zero, so the logo stays invisible until the first Update
            // raises the mask.
            BackgroundImageColorMask = new Color(0, 0, 0, 0);
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        protected override void RegisterCallbacks()
        {
            InputManager.KeyReleasedEvent += new OnKeyEvent(OnKeyReleasedEvent);
            InputManager.AGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.XGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.YGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.BackGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.StartGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadButtonReleased);
        }

        protected override void UnregisterCallbacks()
        {
            // Unsubscribing with fresh delegate instances works because C# delegates compare equal
            // when their target and method match.
            InputManager.KeyReleasedEvent -= new OnKeyEvent(OnKeyReleasedEvent);
            InputManager.AGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.XGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.YGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.BackGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadButtonReleased);
            InputManager.StartGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadButtonReleased);
        }

        public override void Update(float elapsedInSecs)
        {
            timer += elapsedInSecs;

            // The timer keeps growing past the end, so each later Update call on this screen
            // raises ScreenFinishedEvent again.
            if (timer >= FadeInTime + FullColorTime + FadeOutTime)
            {
                BackgroundImageColorMask = new Color(0f, 0f, 0f, 0f);
                if (ScreenFinishedEvent != null)
                {
                    ScreenFinishedEvent(this);
                }
            }
            else if (timer >= FadeInTime + FullColorTime)
            {
                // In the fade-out, 3.25 s gives val = 1 - (3.25 - 3) / 1 = 0.75, and val falls to
                // 0 at 4 s.
                float val = 1 - (timer - FadeInTime - FullColorTime) / (FadeOutTime);
                // Scaling all four channels together, not alpha alone, darkens the logo toward the
                // black clear as it fades.
                BackgroundImageColorMask = new Color(val, val, val, val);
            }
            else if (timer >= FadeInTime)
            {
                // Full colour is held from 1 s until 3 s.
                BackgroundImageColorMask = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                // In the fade-in, 0.5 s gives val = 0.5 / 1 = 0.5.
                float val = timer / FadeInTime;
                BackgroundImageColorMask = new Color(val, val, val, val);
            }
        }

        public override void Render(float elapsedInSecs, RenderTarget2D finalRenderTarget)
        {
            GraphicsDevice.SetRenderTarget(finalRenderTarget);
            GraphicsDevice.Clear(Color.Black);
            SpriteBatch.Begin();

            // Drawn from the top-left corner at the texture's own size, with no scaling.
            SpriteBatch.Draw(BackgroundImage, new Vector2(0, 0), BackgroundImageColorMask);

            SpriteBatch.End();
        }

        /// <summary>
        /// The arguments are ignored, so any released key skips the logo.
        /// </summary>
        public void OnKeyReleasedEvent(object sender, KeyEventArgs args)
        {
            if (ScreenFinishedEvent != null)
            {
                ScreenFinishedEvent(this);
            }
        }

        public void OnGamePadButtonReleased(object sender, GamePadEventArgs args)
        {
            if (ScreenFinishedEvent != null)
            {
                ScreenFinishedEvent(this);
            }
        }
    }
}
