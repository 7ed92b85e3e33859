using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using Shared.Input;

using Shared.Graphics;

namespace Shared.GUI2D
{
    /// <summary>
    /// This control shows a single item from a set and is capable of going to next and previous items
    /// </summary>
    public class ComboBox : BasicControl
    {
        // These are the resolution independent values for these images, they must be in pixels
        private const int ARROW_IMAGE_WIDTH = 64;
        private const int ARROW_IMAGE_HEIGHT = 64;

        // The background image for the window
        private string backImagePath;
        // The background texture
        private Texture2D backImage = null;
        // The name of the header font
        private string fontName;
        // The header font
        private SpriteFont font;

        // The left and right buttons
        Button leftArrow = null;
        Button rightArrow = null;
   
        // This is an optional size for the combobox (if both X and Y grater than 0, the background will be scaled)
        Vector2 size = new Vector2(-1, -1);

        // The color of the text
        Color textColor = Color.White;

        // The background color
        Color backgroundColor = Color.White;
        Color grayedBackgroundColor = Color.Gray;

        // The set of options to be displayed
        private List<string> options;

        // The sound cue played when the selected item of the combo box changes
        private string selectedElemChangedSound = null;

        // The position of the textbox
        private Vector2 pos;

        // The event handler for the OnSelectedItemChange
        private OnSelectedElemChange selectedElemChanged;

        // Stores the color of the control when it's focused
        Color focusedColor = new Color(255, 224, 224);

        // count up to some seconds before auto repetition while pressing A or B (left or right)
        float timePressingGamePadButton = 0.0f;
        float timePressingGamePadButtonToRepeat = 0.5f;


        // The index of the selected item
        private int selectedIndex = -1;

        // ############################# PUBLIC METHODS - BEGIN ##################################

        public ComboBox(Screen screen, Vector2 pos, string fontName, string backImagePath, Color textColor, List<string> options) :
            base(screen)
        {
            // Debug.Assert is compiled out of release builds, so an empty or null list is only
            // caught in debug; later code indexes options without further checks.
            System.Diagnostics.Debug.Assert(options != null && options.Count > 0, "The options array must contain at least one element!");

            this.pos = pos;
            this.backImagePath = backImagePath;
            this.fontName = fontName;
            this.textColor = textColor;
            this.options = options;
        }

        /// <summary>
        /// In this form the background is a plain color stretched to size, given as fractions of
        /// the window, so both size components should be above zero.
        /// </summary>
        public ComboBox(Screen screen, Vector2 pos, Vector2 size, string fontName, Color backgroundColor, Color textColor, List<string> options) :
            base(screen)
        {
            System.Diagnostics.Debug.Assert(options != null && options.Count > 0, "The options array must contain at least one element!");

            this.pos = pos;
            this.size = size;
            this.backgroundColor = backgroundColor;
            this.fontName = fontName;
            this.textColor = textColor;
            this.options = options;
            // An empty image path is the signal LoadResources and the arrow layout use to pick the
            // plain texture and the fractional size.
            backImagePath = "";

            // generates the grayed background color
            bool veryDark = (backgroundColor.R < 128 && backgroundColor.G < 128 && backgroundColor.B < 128);
            // Example: (40, 40, 40) becomes about (148, 148, 148); (200, 100, 50) becomes about
            // (100, 50, 25).
            grayedBackgroundColor = (veryDark) ? new Color(0.5f * (backgroundColor.ToVector3() + new Vector3(1, 1, 1))) :
                               new Color(0.5f * backgroundColor.ToVector3());
        }




        /// <summary>
        /// The event handler for the OnSelectedItemChange
        /// </summary>
        public event OnSelectedElemChange SelectedElementChangedEvent
        {
            add
            {
                selectedElemChanged += value;
            }
            remove
            {
                selectedElemChanged -= value;
            }
        }



        // Gets the options list
        public List<string> Options
        {
            get { return options; }
            set
            {
                System.Diagnostics.Debug.Assert(value != null && value.Count > 0, "The list of options mustn't be empty!");
                // A null or empty list is ignored in release builds, so the previous options stay
                // in place.
                if (value != null && value.Count > 0)
                {
                    options = value;
                    // The old index may point past the end of the new list; the check resets it to
                    // -1 and raises the change event.
                    CheckSelectionInRange();
                }

            }
        }


        // Gets or sets the selected index
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // Setting the same index again raises no event.
                if (selectedIndex != value)
                {
                    selectedIndex = value;
                    // An out-of-range value is turned into -1 here, so handlers see the index
                    // after correction, not the raw value.
                    CheckSelectionInRange();
                    if (selectedElemChanged != null)
                    {
                        selectedElemChanged(this, null);
                    }
                }
            }
        }


        /// <summary>
        /// Gets the selected element, null if nothing is selected.
        /// </summary>
        public string SelectedElement
        {
            // Only the lower bound is checked; an index past the end would throw, so this relies
            // on CheckSelectionInRange having run.
            get { return selectedIndex >= 0? options[selectedIndex]: null; }
        }


        // Gets or sets the color of the text
        public Color TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }

        // Gets the cue played when the selected item of the combo box changes
        public string SelectedElemChangedSound
        {
            get { return selectedElemChangedSound; }
            set { selectedElemChangedSound = value; }
        }


        // Gets or sets the position of this combobox
        public Vector2 Pos
        {
            set { this.pos = value; }
            get { return this.pos; }
        }


        // The image must be loaded before activating!
        public override void LoadResources()
        {            
            // The image path decides whether the background is a loaded texture or the shared
            // plain-color one.
            if (backImagePath != null && backImagePath != "")
            {
                // they or the image path or the size are specified
                backImage = screen.ContentManager.Load<Texture2D>(backImagePath);                
            }
            else
            {
                // uses a plain color texture
                backImage = PlainColorTexture.PlainTexture;
            }            

            font = screen.ContentManager.Load<SpriteFont>(fontName);

            // Calculates the proper size and position of the arrows
            float width = (backImagePath != null && backImagePath != "") ? backImage.Width : screen.WindowRect.Width * size.X;
            float height = (backImagePath != null && backImagePath != "") ? backImage.Height : screen.WindowRect.Height * size.Y;
            // Centers the 64-pixel arrow vertically on the background. Example: height 100 gives
            // an offset of 18 pixels.
            float adjustmentY = 0.5f * (height - ARROW_IMAGE_HEIGHT);
            float relativeAdjustmentY = adjustmentY / screen.WindowRect.Height;
            // The left arrow sits one arrow-width to the left of the box, touching its left edge.
            float adjustmentLeftX = -ARROW_IMAGE_WIDTH;
            // Button positions are fractions of the window, so pixel offsets are divided by the
            // window size.
            float relativeAdjustmentLeftX = adjustmentLeftX / screen.WindowRect.Width;

            // Initializes the arrow buttons
            leftArrow = new Button(screen,
                new string[] { "Buttons/Arrow_Left_Normal", "Buttons/Arrow_Left_Focused", "Buttons/Arrow_Left_Pressed" },
                new Vector2(pos.X + relativeAdjustmentLeftX, pos.Y + relativeAdjustmentY));
            leftArrow.LoadResources();

            // The right arrow starts where the background ends, touching its right edge.
            float adjustmentRightX = width;
            float relativeAdjustmentRightX = adjustmentRightX / screen.WindowRect.Width;
            rightArrow = new Button(screen,
                new string[] { "Buttons/Arrow_Right_Normal", "Buttons/Arrow_Right_Focused", "Buttons/Arrow_Right_Pressed" },
                new Vector2(pos.X + relativeAdjustmentRightX, pos.Y + relativeAdjustmentY));
            rightArrow.LoadResources();

            System.Diagnostics.Debug.Assert(backImage != null && font != null,
                "There has been a problem loading the data for the combo box!");
        }



        // Activates this object, enabling it to be rendered and updated. The data must be loaded before doing this.
        public override void Activate(InputType inputType)
        {
            System.Diagnostics.Debug.Assert(backImage != null && font != null,
                "The data must be loaded before activating!");

            // The arrows must be activated here because LoadResources creates them; calling
            // Activate before LoadResources would throw.
            leftArrow.Activate(inputType);
            rightArrow.Activate(inputType);

            active = true;
            this.inputType = inputType;
            RegisterCallbacks();
        }



        // Deactivates this object, so it's no longer rendered or updated
        public override void Deactivate()
        {
            // Callbacks are removed before clearing the active flag so no input arrives while
            // deactivating.
            UnregisterCallbacks();
            active = false;

            leftArrow.Deactivate();
            rightArrow.Deactivate();
        }


        /// <summary>
        /// Renders this object, depends on the current resolution and the window size!
        /// The data must be loaded before, and the object must be active.
        /// </summary>
        /// <param name="elapsedInSecs">The elapsed time in seconds since the last call</param>
        public override void Render(float elapsedInSecs)
        {
            if (!visible)
            {
                return;
            }

            // Calculates the position
            int x = screen.WindowRect.X + (int)System.Math.Round(screen.WindowRect.Width * pos.X);
            int y = screen.WindowRect.Y + (int)System.Math.Round(screen.WindowRect.Height * pos.Y);

            // Calculates the rect to be drawn
            Rectangle drawRect;
            // A size left at its default of -1 draws the texture at its own pixel size; otherwise
            // the size is a fraction of the window.
            if ((size.X <= 0) || (size.Y <= 0))
            {
                drawRect = new Rectangle(x, y, backImage.Width, backImage.Height);
            }
            else
            {
                drawRect = new Rectangle(x, y, (int)System.Math.Round(screen.WindowRect.Width * size.X), (int)System.Math.Round(screen.WindowRect.Height * size.Y));
            }
            
            // The background is grayed whenever the control lacks focus.
            Color bkColor = (Focus) ? backgroundColor : grayedBackgroundColor;
            screen.SpriteBatch.Draw(backImage, drawRect, bkColor);

            // prepares the viewport for the background and the text
			Vector2 textPos;
			// An index of -1 draws only the empty background.
			if (selectedIndex > -1 && selectedIndex < options.Count)
			{
				// the currently selected item is displayed in the middle of the combobox
				textPos = new Vector2(drawRect.Center.X, drawRect.Center.Y);
                Vector2 textSize = font.MeasureString(SelectedElement);
				Vector2 textRenderPos = textPos - (0.5f * textSize);
				screen.SpriteBatch.DrawString(font, SelectedElement, textRenderPos, textColor);
            }
            leftArrow.Render(elapsedInSecs);
            rightArrow.Render(elapsedInSecs);
        }



        /// <summary>
        /// Updates this object, with respect to the elapsed time. Wait at least 10-20 miliseconds before calling again.
        /// </summary>
        /// <param name="elapsedInSecs">Elapsed time in seconds since the last call</param>
        public override void Update(float elapsedInSecs)
        {
            // Repeated every frame so changes made straight to the shared options list are caught.
            CheckSelectionInRange();
        }

        /// <summary>
        /// Called when this window has got the focus
        /// </summary>
        public override void GainFocus()
        {
            focused = true;
        }

        /// <summary>
        /// Called when this window has lost the focus
        /// </summary>
        public override void LoseFocus()
        {
            focused = false;
        }

        public override void RegisterCallbacks()
        {
            leftArrow.RegisterCallbacks();
            rightArrow.RegisterCallbacks();
            // The arrow buttons drive the selection through these handlers, for mouse and pad
            // alike.
            leftArrow.ButtonPressedEvent += new OnButtonPressed(OnLeftArrowButton);
            rightArrow.ButtonPressedEvent += new OnButtonPressed(OnRightArrowButton);

            screen.InputManager.GamePadUpdateEvent += new OnGamePadEvent(OnGamePadUpdate);
            screen.InputManager.KeyReleasedEvent += new OnKeyEvent(OnKeyReleased);
        }

        public override void UnregisterCallbacks()
        {
            leftArrow.UnregisterCallbacks();
            rightArrow.UnregisterCallbacks();
            // Removing a new delegate works because delegate equality compares target and method,
            // not instance.
            leftArrow.ButtonPressedEvent -= new OnButtonPressed(OnLeftArrowButton);
            rightArrow.ButtonPressedEvent -= new OnButtonPressed(OnRightArrowButton);

            screen.InputManager.GamePadUpdateEvent -= new OnGamePadEvent(OnGamePadUpdate);
            screen.InputManager.KeyReleasedEvent -= new OnKeyEvent(OnKeyReleased);
        }

        /// <summary>
        /// Checks if the selection is still in range, for example after changing options
        /// </summary>
        private void CheckSelectionInRange()
        {
            System.Diagnostics.Debug.Assert(options != null && options.Count > 0, "The options list should never be empty!");            
            // Indexes from -1 to Count-1 are valid; anything else becomes -1 with one change
            // event.
            if (selectedIndex >= options.Count || selectedIndex < -1)
            {
                if (selectedIndex != -1)
                {
                    selectedIndex = -1;
                    if (selectedElemChanged != null)
                    {
                        selectedElemChanged(this, null);
                    }                    
                }
            }
        }


        /// <summary>
        /// Steps back with wrap-around: from 0 it goes to the last option. From -1 it goes to
        /// Count-2, or to the last option when there is one option only.
        /// </summary>
        public void OnLeftArrowButton(object sender, System.EventArgs args)
        {
            if (options.Count == 0)
            {
                return;
            }

            // Unlike the key path, the arrow buttons play no change sound here.
            selectedIndex--;
            if (selectedIndex < 0)
            {
                selectedIndex = options.Count - 1;
            }

            if (selectedElemChanged != null)
            {
                selectedElemChanged(this, null);
            }
        }

        /// <summary>
        /// Steps forward with wrap-around; from the last option or from -1 it ends at 0 or 1.
        /// </summary>
        public void OnRightArrowButton(object sender, System.EventArgs args)
        {
            if (options.Count == 0)
            {
                return;
            }

            selectedIndex++;
            if (selectedIndex >= options.Count)
            {
                selectedIndex = 0;
            }

            if (selectedElemChanged != null)
            {
                selectedElemChanged(this, null);
            }
        }


        /// <summary>
        /// Allows changing the option by pressing the left and right keys
        /// </summary>
        public void OnKeyReleased(object sender, KeyEventArgs args)
        {
            // Do nothing if it is not focused
            if (!focused || !enabled || options.Count <= 0 || inputType != InputType.KeyboardMouse)
            {
                return;
            }

            // Key releases act once per press, so holding a key does not repeat.
            if (args.key == Keys.Left)
            {
                // change combo box option to the left
                selectedIndex--;
                if (selectedIndex < 0)
                {
                    selectedIndex = options.Count - 1;
                }

                // The cue plays only when a sound name is set and the audio manager exists.
                if (selectedElemChangedSound != null && GUIAudioManager.Instance != null)
                {
                    GUIAudioManager.Instance.PlayCue(selectedElemChangedSound);
                }

                if (selectedElemChanged != null)
                {
                    selectedElemChanged(this, null);
                }
            }
            else if (args.key == Keys.Right)
            {
                // change combo box option to the right
                selectedIndex++;
                if (selectedIndex >= options.Count)
                {
                    selectedIndex = 0;
                }

                if (selectedElemChangedSound != null && GUIAudioManager.Instance != null)
                {
                    GUIAudioManager.Instance.PlayCue(selectedElemChangedSound);
                }

                if (selectedElemChanged != null)
                {
                    selectedElemChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Left empty on purpose; the pad reaches the arrow buttons, which raise the same events as
        /// the mouse.
        /// </summary>
        public void OnGamePadUpdate(object sender, GamePadEventArgs args)
        {
            // Arrows are being handled inside the arrows themselves
        }
    }
}
