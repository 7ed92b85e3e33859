/*
 * Shows a full-screen logo that fades in, holds, fades out and then signals that the screen is
 * done. Activate resets the timer and makes the image transparent. Update turns the elapsed time
 * into the tint stored in BackgroundImageColorMask, and Render draws the image with that tint over
 * a black clear. Any key release, or a release of any of six gamepad buttons, ends the screen
 * early by raising ScreenFinishedEvent, whatever input type is active.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Shared.GameStateMachine;
using Shared.Input;
using SyrovioSetupInfo;

namespace SyrovioFrontend
{
    /// <summary>
    /// This screen shows up at the end before exiting
    /// </summary>
    public class GoodByeScreen : SyrovioScreen
    {
        public GoodByeScreen(ContentManager content,
            GraphicsDevice graphics,
            SpriteBatch spriteBatch, 
            InputManager inputManager,
            Rectangle windowRect,                         
            BackgroundScene backgroundScene)
            : base(content, graphics, spriteBatch, inputManager, windowRect, "God Bye Screen", backgroundScene)
        {
        }

        public event ScreenEventDelegate ScreenFinishedEvent;
        // Called to load resources. 
        // screen load called when removing old content, before loading resources.
        public override void LoadResources()
        {
            base.LoadResources();
            // The logo replaces the background image. Its black mask is later set to transparent
            // by Activate and replaced by Update each frame.
            BackgroundImage = ContentManager.Load<Texture2D>("LordeTiaLogo/LordeTia-Logo-Xbox");
            BackgroundImageColorMask = Color.Black;
        }

        /// <summary>
        /// Seconds since the last Activate; this value drives all three phases in Update.
        /// </summary>
        private float timer = 0;
        public const float FadeInTime = 0.5f;
        public const float FullColorTime = 2.0f;
        /// <summary>
        /// The phases add up to 3.5 seconds: fade-in until 0.5, full color until 2.5, and fade-out
        /// until 3.5.
        /// </summary>
        public const float FadeOutTime = 1.0f;

        public override void Activate(Shared.Input.InputType inputType)
        {
            base.Activate(inputType);
            // Resetting here replays the whole fade each time the screen is activated, and the
            // transparent mask hides the logo until the first Update.
            timer = 0;            
            BackgroundImageColorMask = new Color(0,0,0,0);
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        protected override void RegisterCallbacks()
        {
            InputManager.KeyReleasedEvent += OnKeyReleasedEvent;
            InputManager.AGamePadButtonReleasedEvent += OnGamePadButtonReleased;
            InputManager.BGamePadButtonReleasedEvent += OnGamePadButtonReleased;
            InputManager.XGamePadButtonReleasedEvent += OnGamePadButtonReleased;
            InputManager.YGamePadButtonReleasedEvent += OnGamePadButtonReleased;
            InputManager.BackGamePadButtonReleasedEvent += OnGamePadButtonReleased;
            InputManager.StartGamePadButtonReleasedEvent += OnGamePadButtonReleased;
        }

        protected override void UnregisterCallbacks()
        {
            InputManager.KeyReleasedEvent -= OnKeyReleasedEvent;
            InputManager.AGamePadButtonReleasedEvent -= OnGamePadButtonReleased;
            InputManager.BGamePadButtonReleasedEvent -= OnGamePadButtonReleased;
            InputManager.XGamePadButtonReleasedEvent -= OnGamePadButtonReleased;
            InputManager.YGamePadButtonReleasedEvent -= OnGamePadButtonReleased;
            InputManager.BackGamePadButtonReleasedEvent -= OnGamePadButtonReleased;
            InputManager.StartGamePadButtonReleasedEvent -= OnGamePadButtonReleased;
        }
        
        public override void Update(float elapsedInSecs)
        {
            // The branches test the largest threshold first, so each one needs only a lower bound.
            timer += elapsedInSecs;
            // Fade out is done, finish the screen
            if (timer >= FadeInTime + FullColorTime + FadeOutTime)
            {
                // Past 3.5 seconds the logo is fully transparent and the finish event is raised.
                BackgroundImageColorMask = new Color(0, 0, 0, 0);
                // We want to finish the screen
                if (ScreenFinishedEvent != null) ScreenFinishedEvent(this);
            }
            // Fade out the background image
            else if (timer >= FadeInTime + FullColorTime)
            {
                // Alpha falls linearly from 1 to 0 during the fade-out: at timer 3.0, alpha = 1 -
                // (3.0 - 0.5 - 2.0) / 1.0 = 0.5.
                float alpha = 1.0f - ((timer - FadeInTime - FullColorTime) / FadeOutTime);
                // All four channels get the same value, so the color darkens along with the alpha,
                // which fits the premultiplied alpha blending that SpriteBatch.Begin uses by
                // default.
                BackgroundImageColorMask = new Color(alpha, alpha, alpha, alpha);
            }
            // Just show full color
            else if (timer >= FadeInTime)
            {
                BackgroundImageColorMask = new Color(1, 1, 1, 1);
            }            
            else
            {
                // Increase background image color to full
                float alpha = timer / FadeInTime;
                // Alpha rises linearly: at timer 0.25, alpha = 0.25 / 0.5 = 0.5.
                BackgroundImageColorMask = new Color(alpha, alpha, alpha, alpha);
            }
        }

        public override void Render(float elapsedInSecs, RenderTarget2D finalRenderTarget)
        {            
            // Renders straight into the given target, cleared to black so the fading logo blends
            // toward black.
            GraphicsDevice.SetRenderTarget(finalRenderTarget);            
            GraphicsDevice.Clear(Color.Black);

            // Draw the background image
            SpriteBatch.Begin();
            // Drawn at the origin with no scaling, so the image covers only as much of the screen
            // as its own size reaches.
            SpriteBatch.Draw(BackgroundImage,
                new Vector2(0,0),
                BackgroundImageColorMask);
            SpriteBatch.End();
        }
        /// <summary>
        /// Any released key ends the screen, whatever input type is active.
        /// </summary>
        public void OnKeyReleasedEvent(object sender, KeyEventArgs args)
        {
            // Finish screen.
            if (ScreenFinishedEvent != null) ScreenFinishedEvent(this);
        }
        /// <summary>
        /// Subscribed for A, B, X, Y, Back and Start, so any of these buttons skips the rest of the
        /// fade.
        /// </summary>
        public void OnGamePadButtonReleased(object sender, GamePadEventArgs args)
        {
            // Finish screen.
            if (ScreenFinishedEvent != null) ScreenFinishedEvent(this);
        }
    }
}
