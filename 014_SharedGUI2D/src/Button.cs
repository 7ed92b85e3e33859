/*
 * Implements an image button that draws one of three textures for its idle, focused and pressed
 * states. It raises ButtonPressedEvent on a left mouse release inside it, or, while it has focus,
 * on a gamepad A release or an Enter release. Its position is a fraction of the owning screen's
 * window rectangle, turned into pixels on every Render and hit test, as either the top-left corner
 * or the centre of the image. The expected order is LoadResources, then Activate, which resets
 * state and subscribes the keyboard and gamepad handlers; Deactivate unsubscribes them. Each input
 * path first checks that the button is enabled and that ValidInputType accepts the event's source.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using System.Diagnostics;
using Shared.Input;

namespace Shared.GUI2D
{

    public class Button : BasicControl
    {
        public const bool GenerateRandomVisualRotation = false;

        /// <summary>
        /// Texture names in state order: index 0 idle, 1 focused, 2 pressed. The images array holds
        /// the loaded textures in the same order.
        /// </summary>
        protected String[] imageNames = new String[3];
        protected Texture2D[] images = new Texture2D[3];
        /// <summary>
        /// Fractions of the screen's window width and height, not pixels.
        /// </summary>
        protected Vector2 pos;
        protected GUIButtonState buttonState = GUIButtonState.Idle;
        protected GUILocation location = GUILocation.TopLeft;
        /// <summary>
        /// Guards against subscribing the handlers twice, which would run each handler twice per
        /// input event.
        /// </summary>
        protected bool registered = false;
        protected String buttonPressSound = null;
        protected float visualRotation = 0.0f;
        /// <summary>
        /// When empty, only the single inputType is accepted; when non-empty, it replaces that
        /// check entirely.
        /// </summary>
        protected List<InputType> validInputTypes = new List<InputType>();

        #region Events

        public event OnButtonPressed ButtonPressedEvent;
      
        #endregion

        #region Constructor(s)

        public Button(Screen screen, String imageName, Vector2 pos, GUILocation location)
            : base(screen)
        {
            Debug.Assert(screen != null && !String.IsNullOrEmpty(imageName),
                "The button needs the screen and 3 images!");
            // One texture name serves all three states, so the button looks the same when idle,
            // focused or pressed.
            this.imageNames = new String[] { imageName, imageName, imageName };
            this.pos = pos;
            this.location = location;
        }

        public Button(Screen screen, String imageName, Vector2 pos)
            : base(screen)
        {
            Debug.Assert(screen != null && !String.IsNullOrEmpty(imageName),
                "The button needs the screen and 3 images!");
            this.imageNames = new String[] { imageName, imageName, imageName };
            this.pos = pos;
            this.location = GUILocation.TopLeft;
        }

        public Button(Screen screen, String[] imageNames, Vector2 pos, GUILocation location)
            : base(screen)
        {
            Debug.Assert(screen != null && imageNames.Length == 3 && imageNames[0] != null &&
                imageNames[1] != null && imageNames[2] != null,
                "The button needs the screen and 3 images!");
            // Stores the caller's array itself, so later changes to it alter which textures
            // LoadResources loads.
            this.imageNames = imageNames;
            this.pos = pos;
            this.location = location;
        }

        public Button(Screen screen, String[] imageNames, Vector2 pos)
            : base(screen)
        {
            Debug.Assert(screen != null && imageNames.Length == 3 && imageNames[0] != null &&
                imageNames[1] != null && imageNames[2] != null,
                "The button needs the screen and 3 images!");
            // Location keeps its field default, TopLeft.
            this.imageNames = imageNames;
            this.pos = pos;
        }

        /// <summary>
        /// Leaves imageNames as three nulls, so a subclass using this must fill them before
        /// LoadResources.
        /// </summary>
        protected Button(Screen screen)
            : base(screen)
        {
        }

        #endregion

        #region Publics
        
        public Texture2D[] Images
        {
            get { return images; }
        }

        public virtual GUIButtonState ButtonState
        {
            get { return buttonState; }
            protected set { buttonState = value; }
        }
        
        public GUILocation Location
        {
            set { location = value; }
            get { return location; }
        }

        public Vector2 Pos
        {
            set { pos = value; }
            get { return pos; }
        }

        public String ButtonPressSound
        {
            set { buttonPressSound = value; }
            get { return buttonPressSound; }
        }

        public float VisualRotation
        {
            set { visualRotation = value; }
            get { return visualRotation; }
        }

        public List<InputType> ValidInputTypes
        {
            set { validInputTypes = value; }
            get { return validInputTypes; }
        }

        #endregion

        #region IButton Members

        public override void LoadResources()
        {
            images[0] = screen.ContentManager.Load<Texture2D>(imageNames[0]);
            images[1] = screen.ContentManager.Load<Texture2D>(imageNames[1]);
            images[2] = screen.ContentManager.Load<Texture2D>(imageNames[2]);
            Debug.Assert(images[0] != null && images[1] != null && images[2] != null,
                "There has been a problem loading the button images!");
        }

        public override void Activate(InputType inputType)
        {
            // Requires LoadResources to have run first.
            Debug.Assert(images[0] != null && images[1] != null && images[2] != null,
                "The images must be loaded before activating!");
            active = true;
            this.inputType = inputType;
            buttonState = GUIButtonState.Idle;
            // Clears any list of valid input types set before activation, so ValidInputTypes must
            // be filled after Activate for it to take effect.
            validInputTypes.Clear();
            RegisterCallbacks();
        }

        public override void Deactivate()
        {
            UnregisterCallbacks();
            active = false;
        }

        public override void Render(float elapsedInSecs)
        {
            if (!visible)
                return;

            Texture2D image = null;
            switch (buttonState)
            {
                case GUIButtonState.Idle: image = images[0]; break;
                case GUIButtonState.Focused: image = images[1]; break;
                case GUIButtonState.Pressed: image = images[2]; break;
            }

            int xPos = 0;
            int yPos = 0;
            switch (location)
            {
                case GUILocation.TopLeft:
                    // Example: window X 100, width 800 and pos.X 0.25 give 100 + 200 = 300 pixels.
                    xPos = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
                    yPos = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
                    break;
                case GUILocation.Center:
                    // Shifts left and up by half the current state's image. With the window above
                    // and a 64-pixel-wide image, 300 - 32 = 268.
                    xPos = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X) - (int)(0.5f * image.Width);
                    yPos = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y) - (int)(0.5f * image.Height);
                    break;
                default:
                    Debug.Assert(false, "Unknown location type!");
                    break;
            }

            // Disabled buttons are tinted gray but still drawn.
            Microsoft.Xna.Framework.Color color = !enabled ? Color.Gray : Color.White;
            Rectangle destination = new Rectangle(xPos, yPos, image.Width, image.Height);
            // Rotation turns the image about the top-left corner of the destination rectangle,
            // since the origin passed is (0,0).
            if (visualRotation == 0.0f)
                screen.SpriteBatch.Draw(image, destination, color);
            else
                screen.SpriteBatch.Draw(image, destination, null, color, visualRotation, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
        }

        public override void OnMouseUpdateEvent(object sender, MouseEventArgs args)
        {
            // Mouse events are accepted only if the keyboard input type is valid for this button.
            if (!enabled || !ValidInputType(InputType.Keyboard))
                return;

            bool ptInsideButton = PointInButton(args.X, args.Y);

            // Focus follows the pointer: entering grants focus and the focused texture, and
            // leaving drops focus and returns to idle.
            if(!focused && ptInsideButton)
                GainFocus();
            else if(focused && !ptInsideButton)
                LoseFocus();

            // Only shows the pressed texture; the press event itself is raised on release.
            if (ptInsideButton && args.leftButton)
                ButtonState = GUIButtonState.Pressed;
        }

        public override void OnLeftMouseButtonReleasedEvent(object sender, MouseEventArgs args)
        {
            if (!enabled || !ValidInputType(InputType.Keyboard))
                return;

            // Fires on any release inside the button, wherever the press began.
            if (PointInButton(args.X, args.Y))
            {
                if (buttonPressSound != null && GUIAudioManager.Instance != null)
                    GUIAudioManager.Instance.PlayCue(buttonPressSound);

                // Listeners receive null event arguments, with the button as sender.
                if (ButtonPressedEvent != null)
                    ButtonPressedEvent(this, null);
            }
        }

        public virtual void OnAButtonGamePadPressedEvent(object sender, GamePadEventArgs args)
        {
            // The gamepad's player index is cast to InputType and must pass the same validity
            // check as other input.
            if (!enabled || !ValidInputType((InputType) args.playerIndex))
                return;

            if (focused)
                ButtonState = GUIButtonState.Pressed;
        }

        public virtual void OnAButtonGamePadReleasedEvent(object sender, GamePadEventArgs args)
        {
            if (!enabled || !ValidInputType((InputType)args.playerIndex))
                return;

            if (focused)
            {
                if (buttonPressSound != null && GUIAudioManager.Instance != null)
                    GUIAudioManager.Instance.PlayCue(buttonPressSound);

                if (ButtonPressedEvent != null)
                    ButtonPressedEvent(this, null);
            }
        }

        public virtual void OnKeyReleased(object sender, KeyEventArgs args)
        {
            if (!enabled || !ValidInputType(InputType.Keyboard))
                return;

            // Only Enter activates, and only on release while focused.
            if (focused && args.key == Keys.Enter)
            {
                if (buttonPressSound != null && GUIAudioManager.Instance != null)
                    GUIAudioManager.Instance.PlayCue(buttonPressSound);

                if (ButtonPressedEvent != null)
                    ButtonPressedEvent(this, null);
            }
        }

        #endregion

        /// <summary>
        /// Raises the press as if triggered by input but skips the input-type check. It still needs
        /// the button to be enabled and focused.
        /// </summary>
        public void ForcePressButton()
        {
            if (!enabled)
                return;

            if (focused)
            {
                if (buttonPressSound != null && GUIAudioManager.Instance != null)
                    GUIAudioManager.Instance.PlayCue(buttonPressSound);

                if (ButtonPressedEvent != null)
                    ButtonPressedEvent(this, null);
            }
        }

        public bool PointInButton(Point pt) { return PointInButton(pt.X, pt.Y); }
        /// <summary>
        /// Recomputes the on-screen rectangle the same way Render does, but always uses the idle
        /// texture's size.
        /// </summary>
        public virtual bool PointInButton(int x, int y)
        {
            switch (location)
            {
                case GUILocation.TopLeft:
                    int px = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
                    int py = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
                    // Half-open bounds: a 64-pixel-wide button at x 300 accepts x from 300 through
                    // 363.
                    return x >= px && y >= py && (x - px) < images[0].Width && (y - py) < images[0].Height;
                case GUILocation.Center:
                    int cx = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
                    int cy = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
                    // Integer halves: for an odd width such as 65, the hit area spans cx - 32 to
                    // cx + 31, while Render draws 65 pixels starting at cx - 32.
                    int w2 = images[0].Width / 2;
                    int h2 = images[0].Height / 2;
                    return x >= cx - w2 && y >= cy - h2 && x < cx + w2 && y < cy + h2;
                default:
                    Debug.Assert(false, "Unknown button location!");
                    return false;
            }
        }

        protected bool ValidInputType(InputType inputType)
        {
            // Example: with an empty list and inputType PlayerOne, a Keyboard event is rejected.
            // With a list of Keyboard and PlayerTwo, either is accepted and PlayerOne is rejected.
            bool isValidInputType = true;
            if (validInputTypes.Count > 0)
            {
                isValidInputType = false;
                foreach (InputType validInputType in validInputTypes)
                    isValidInputType = isValidInputType || validInputType == inputType;
            }
            else
                isValidInputType = this.inputType == inputType;
            return isValidInputType;
        }

        public override void GainFocus()
        {
            focused = true;
            ButtonState = GUIButtonState.Focused;
        }

        public override void LoseFocus()
        {
            focused = false;
            ButtonState = GUIButtonState.Idle;
        }

        public override void Update(float elapsedInSecs)
        {
            // Disabled buttons are forced back to idle every frame, which clears the focused or
            // pressed look but leaves the focused flag as it was.
            if (!enabled)
                ButtonState = GUIButtonState.Idle;
        }

        /// <summary>
        /// Only the key-release and A-button handlers are subscribed here; the mouse overrides are
        /// not.
        /// </summary>
        public override void RegisterCallbacks()
        {
            if (registered)
                return;

            screen.InputManager.KeyReleasedEvent += OnKeyReleased;
            screen.InputManager.AGamePadButtonPressedEvent += OnAButtonGamePadPressedEvent;
            screen.InputManager.AGamePadButtonReleasedEvent += OnAButtonGamePadReleasedEvent;
            registered = true;
        }

        public override void UnregisterCallbacks()
        {
            if (!registered)
                return;

            screen.InputManager.KeyReleasedEvent -= OnKeyReleased;
            screen.InputManager.AGamePadButtonPressedEvent -= OnAButtonGamePadPressedEvent;
            screen.InputManager.AGamePadButtonReleasedEvent -= OnAButtonGamePadReleasedEvent;
            registered = false;
        }
    }
}
