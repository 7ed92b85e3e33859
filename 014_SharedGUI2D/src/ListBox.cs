using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using Shared.Input;

namespace Shared.GUI2D
{
    /// <summary>
    /// This is a listbox conntrol, defined by width, capacity to show simultaneously and an associated
    /// spritefont
    /// </summary>
    public class ListBox: BasicControl
    {
        // Body of the listbox       
        // The item background texture
        private Texture2D itemBackground = null;
        // The name of the header font
        private string fontName;
        // The header header font
        private SpriteFont font = null;

        // The size of the list
        private int listShowCapacity = 4;
        /// <summary>
        /// Replaced in the constructor by the measured font height.
        /// </summary>
        private int elemHeight = 20; // auto-generated
        private int elemWidth = 200;

        // The position of the listbox
        private Vector2 pos;

        // The rectangle occupied by the list box
        private Rectangle listBoxRect;

        // The color of the items
        private Color itemColor = Color.White;
        private Color selectedItemColor = Color.Red;

        // The items contained in the list
        private List<string> items = new List<string>();

        // The index of the selected item
        private int selectedItemIndex = -1;

        // The arrows for the list scroll
        private Button arrowUp;
        private Button arrowDown;

        // The start of the window
        private int listWindowStartIndex = 0;

        // The event handler for the ListElementSelected
        private OnButtonPressed listElementSelected;
        private bool registered = false;

        // Used to iterate among the elements with the GamePad
        bool absorbingGamePadInputs = false;
        // count up to some seconds before auto repetition while pressing A or B (left or right)
        float timePressingGamePadButton = 0.0f;
        float timePressingGamePadButtonToRepeat = 0.5f;
        int focusedItemIndex = -1;

        // Store the colors of the listbox
        Color focusedColor = new Color(255, 224, 224);
        Color focusedItemColor = Color.Blue;
        Color focusedAndSelectedItemColor = Color.BlueViolet;

        // The sound cue played when the selection changes
        string selectionSound = GUIDefaultSounds.ListBoxSelectionChange;

        // ############################# PUBLIC METHODS - BEGIN ##################################


        public ListBox(Screen screen, Vector2 pos, int width, int listShowCapacity, string fontName):base(screen)
        {
            // The font, item texture and layout are loaded in the constructor, so the screen's
            // content manager must be ready before construction, not only before LoadResources.
            this.listShowCapacity = listShowCapacity;
            this.fontName = fontName;
            this.pos = pos;

            // Load the listbox requirements
            font = screen.ContentManager.Load<SpriteFont>(fontName);
            System.Diagnostics.Debug.Assert(width >= 32, "The list is too small");
            elemWidth = width;

            GenerateListElemBackgroundTexture();
            System.Diagnostics.Debug.Assert(itemBackground != null,
                "Error creating the background texture!");


            // Calculates the actual position and creates the rectangle            
            int x = screen.WindowRect.X + (int)(pos.X * screen.WindowRect.Width);
            int y = screen.WindowRect.Y + (int)(pos.Y * screen.WindowRect.Height);
            // Example: 4 visible rows with a 20-pixel font give an 80-pixel-high list.
            int height = listShowCapacity * elemHeight; // width already set
            listBoxRect = new Rectangle(x, y, width, height);


            // Generates the arrows relative positions
            float xAdjustment = (width - 28) / (float)screen.WindowRect.Width;
            float yAdjustment = (height - 32) / (float)screen.WindowRect.Height;
            arrowUp = new Button(screen, new String[] { "Buttons/Arrow_Up_Normal", "Buttons/Arrow_Up_Focused", "Buttons/Arrow_Up_Pressed" },
                new Vector2(pos.X + xAdjustment, pos.Y));
            arrowDown = new Button(screen, new String[] { "Buttons/Arrow_Down_Normal", "Buttons/Arrow_Down_Focused", "Buttons/Arrow_Down_Pressed" },
                new Vector2(pos.X + xAdjustment, pos.Y + yAdjustment));
        }



        /// <summary>
        /// The event handler for the ListElementSelected
        /// </summary>
        public event OnButtonPressed ListElementSelectedEvent
        {
            add
            {
                listElementSelected += value;
            }
            remove
            {
                listElementSelected -= value;
            }
        }


        /// <summary>
        /// Returns true if it is absorbing GamePad inputs
        /// </summary>
        public override bool IsAbsorbingGamePadInputs
        {
            get { return absorbingGamePadInputs; }
        }


        // Gets or sets the font
        public SpriteFont Font
        {
            set { font = value; }
            get { return font; }
        }

        /// <summary>
        /// gets the name of the font
        /// </summary>
        public string FontName
        {
            get { return fontName; }
        }

        // Gets or sets the non-selected items color
        public Color ItemColor
        {
            set { itemColor = value; }
            get { return itemColor; }
        }

        // Gets or sets the selected items color
        public Color SelectedItemColor
        {
            set { selectedItemColor = value; }
            get { return selectedItemColor; }
        }

        // Gets access to the items, so they are filled
        public List<string> Items
        {
            get { return items; }
        }

        // Gets or sets the selected item index
        public int SelectedItemIndex
        {
            set
            {
                System.Diagnostics.Debug.Assert(value >= -1 && value < items.Count,
                    "The value is out of bounds!");
                // Out-of-range or unchanged values are ignored in release builds and raise no
                // event.
                if (value >= -1 && value < items.Count && selectedItemIndex != value)
                {                    
                    selectedItemIndex = value;
                    if (listElementSelected != null)
                    {                        
                        listElementSelected(this, null);
                    }
                }
            }
            get { return selectedItemIndex; }
        }

        /// <summary>
        /// Gets the selected item
        /// </summary>
        public string SelectedItem
        {
            get { return (selectedItemIndex >= 0 && selectedItemIndex < items.Count) ? items[selectedItemIndex] : null; }
        }

        /// <summary>
        /// Returns the width of the list
        /// </summary>
        public int Width
        {
            get { return listBoxRect.Width; }
        }

        /// <summary>
        /// returns the height of the list
        /// </summary>
        public int Height
        {
            get { return listBoxRect.Height; }
        }

        /// <summary>
        /// Returns the rectangle occupied by the listbox
        /// </summary>
        public Rectangle ListBoxRectangle
        {
            get { return listBoxRect; }
        }


        /// <summary>
        /// Gets or sets the sound to play when the selection changes
        /// </summary>
        public string SelectionSound
        {
            get { return selectionSound; }
            set { selectionSound = value; }
        }


        // The image (and font) must be loaded before activating!
        public override void LoadResources()
        {
            arrowUp.LoadResources();
            arrowDown.LoadResources();
        }



        // Activates this object, enabling it to be rendered and updated. The data must be loaded before doing this.
        public override void Activate(InputType inputType)
        {
            active = true;
            this.inputType = inputType;

            arrowUp.Activate(inputType);
            arrowDown.Activate(inputType);
            RegisterCallbacks();
        }



        // Deactivates this object, so it's no longer rendered or updated
        public override void Deactivate()
        {
            UnregisterCallbacks();
            arrowUp.Deactivate();
            arrowDown.Deactivate();

            active = false;
        }


        /// <summary>
        /// Renders this object, depends on the current resolution and the window size!
        /// The data must be loaded before, and the object must be active.
        /// </summary>
        /// <param name="elapsedInSecs">The elapsed time in seconds since the last call</param>
        public override void Render(float elapsedInSecs)
        {
            // Draw the back boxes
            Color backColor = (focused) ? focusedColor : Color.White;
            int y = listBoxRect.Y;
            // All row backgrounds are drawn, even empty ones, so the box keeps its full height.
            for (int i = 0; i < listShowCapacity; i++)
            {
                screen.SpriteBatch.Draw(itemBackground,
                    new Rectangle(listBoxRect.X, y, elemWidth, elemHeight), backColor);
                y += elemHeight;
            }

            // Draws the items
            y = listBoxRect.Y;
            // Only the rows in the scroll window are drawn, from the start index up to the
            // capacity or the item count.
            for (int n = listWindowStartIndex; n < items.Count && n < listWindowStartIndex + listShowCapacity; n++)
            {
                Color textColor;
                // Color precedence: focused-and-selected, then selected, then pad-focused, then
                // normal.
                if (n == selectedItemIndex && n == focusedItemIndex)
                {
                    textColor = focusedAndSelectedItemColor;
                }
                else if (n == selectedItemIndex)
                {
                    textColor = selectedItemColor;
                }
                else if (n == focusedItemIndex)
                {
                    textColor = focusedItemColor;
                }
                else
                {
                    textColor = itemColor;
                }

                screen.SpriteBatch.DrawString(font, items[n],
                    new Vector2(listBoxRect.X + 6, y + 2), textColor);
                y += elemHeight;
            }


            // Draws the arrow buttons
            arrowUp.Render(elapsedInSecs);
            arrowDown.Render(elapsedInSecs);
        }



        /// <summary>
        /// Updates this object, with respect to the elapsed time. Wait at least 10-20 miliseconds before calling again.
        /// </summary>
        /// <param name="elapsedInSecs">Elapsed time in seconds since the last call</param>
        public override void Update(float elapsedInSecs)
        {
            arrowUp.Update(elapsedInSecs);
            arrowDown.Update(elapsedInSecs);

            // Run every frame so removing items from the shared Items list pulls back the scroll
            // window and clears a stale selection.
            CheckListFitsWindow();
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
            // The flag keeps handlers from being added twice, which would run each input twice.
            if (registered)
            {
                return;
            }

            // Register input events
            screen.InputManager.MouseUpdateEvent += new OnMouseEvent(OnMouseUpdateEvent);
            screen.InputManager.LeftMouseButtonReleasedEvent +=
                new OnMouseEvent(OnLeftMouseButtonReleasedEvent);            
            arrowUp.ButtonPressedEvent += new OnButtonPressed(OnArrowUpButton);
            arrowDown.ButtonPressedEvent += new OnButtonPressed(OnArrowDownButton);

            // Register for Gampad Events
            screen.InputManager.GamePadUpdateEvent += new OnGamePadEvent(OnGamePadUpdate);
            screen.InputManager.AGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadAButtonReleased);
            screen.InputManager.BGamePadButtonReleasedEvent += new OnGamePadEvent(OnGamePadBButtonReleased);

            registered = true;
        }

        public override void UnregisterCallbacks()
        {
            if (!registered)
            {
                return;
            }

            // Deregister input events
            screen.InputManager.MouseUpdateEvent -= new OnMouseEvent(OnMouseUpdateEvent);
            screen.InputManager.LeftMouseButtonReleasedEvent -=
                new OnMouseEvent(OnLeftMouseButtonReleasedEvent);           
            arrowUp.ButtonPressedEvent -= new OnButtonPressed(OnArrowUpButton);
            arrowDown.ButtonPressedEvent -= new OnButtonPressed(OnArrowDownButton);

            // Deregister for Gampad Events
            screen.InputManager.GamePadUpdateEvent -= new OnGamePadEvent(OnGamePadUpdate);
            screen.InputManager.AGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadAButtonReleased);
            screen.InputManager.BGamePadButtonReleasedEvent -= new OnGamePadEvent(OnGamePadBButtonReleased);

            registered = false;
        }

        /// <summary>
        /// Callback executed when the Arrow up button is pressed
        /// </summary>
        public void OnArrowUpButton(object sender, System.EventArgs args)
        {
            // The start index is only changed here and then clamped, so it never goes below zero
            // or past the last full window.
            listWindowStartIndex--;
            CheckListFitsWindow();
        }

        /// <summary>
        /// Callback executed when the Arrow down button is pressed
        /// </summary>
        public void OnArrowDownButton(object sender, System.EventArgs args)
        {
            listWindowStartIndex++;
            CheckListFitsWindow();
        }


        /// <summary>
        /// Used to set the focus when the mouse is correctly positioned
        /// </summary>
        public override void OnMouseUpdateEvent(object sender, MouseEventArgs args)
        {
            // Mouse hover alone moves focus; moving out of the box removes it.
            if (PointInListBox(args.X,args.Y))
            {
                GainFocus();
            }
            else
            {
                LoseFocus();
            }
        }

        /// <summary>
        /// Callback when the left mouse button is pressed and released
        /// </summary>
        public override void OnLeftMouseButtonReleasedEvent(object sender, MouseEventArgs args)
        {
            if (!enabled)
            {
                return;
            }

            // Only selects if it's inside the list box
            if (!PointInListBox(args.X, args.Y))
            {
                return;
            }

            // Row under the cursor. Example: 45 pixels down with 20-pixel rows gives row 2, plus
            // the scroll start.
            int index = (args.Y - listBoxRect.Y) / elemHeight;
            // Clamped so a click on the last pixel row stays inside the visible rows.
            index = System.Math.Min(index, listShowCapacity - 1);
            index += listWindowStartIndex;
            if (index < 0 || index >= items.Count)
            {
                // A click on an empty row clears the selection.
                index = -1; // invalid selection
            }
            // The selection changes on a click even without a subscribed handler.
            if (index != selectedItemIndex)
            {
                if (selectionSound != null)
                {
                    // GUIAudioManager.Instance is used here without a null check, unlike in
                    // ComboBox.
                    GUIAudioManager.Instance.PlayCue(selectionSound);
                }
                selectedItemIndex = index;
                if (listElementSelected != null)
                {
                    listElementSelected(this, null);
                }
            }
        }

        /// <summary>
        /// When the A button is pressed, and released
        /// </summary>
        public void OnGamePadAButtonReleased(object sender, GamePadEventArgs args)
        {
            // do nothing if it´s not focused
            if (!focused || !enabled)
            {
                return;
            }


            // It is not absorbing
            if (!absorbingGamePadInputs)
            {
                absorbingGamePadInputs = true;
                if (selectedItemIndex < 0 || selectedItemIndex >= items.Count)
                {
                    focusedItemIndex = 0;
                }
                else // there was an item selected already
                {
                    focusedItemIndex = selectedItemIndex;
                }
            }
            else // it was absorbing, the user pressed A button, so we now select the element and we say it doesnt absorb gamepad inputs anymore
            {
                // Committing plays the cue and raises the event only when the focused row differs
                // from the selection.
                if (focusedItemIndex != selectedItemIndex && focusedItemIndex != -1) // a new element was selected
                {                    
                    if (selectionSound != null)
                    {
                        GUIAudioManager.Instance.PlayCue(selectionSound);
                    }
                    selectedItemIndex = focusedItemIndex;
                    if (listElementSelected != null)
                    {
                        listElementSelected(this, null);
                    }
                }
                // back to no focus
                focusedItemIndex = -1;
                absorbingGamePadInputs = false;
            }
        }

        /// <summary>
        /// when the B button is pressed
        /// </summary>
        public void OnGamePadBButtonReleased(object sender, GamePadEventArgs args)
        {
            // do nothing if it´s not focused
            if (!focused || !enabled)
            {
                return;
            }

            // B leaves pad navigation without changing the selection.
            if (absorbingGamePadInputs)
            {
                // back to no focus
                focusedItemIndex = -1;
                absorbingGamePadInputs = false;
            }
        }


        public void OnGamePadUpdate(object sender, GamePadEventArgs args)
        {
        }

        /// <summary>
        /// Checks if the given point is in the listbox occupied area
        /// </summary>
        public bool PointInListBox(int x, int y)
        {            
            int listBoxX = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
            int listBoxY = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
            // The area excludes the 28-pixel arrow strip and is computed from the current window,
            // not from the stored rectangle.
            return x >= listBoxX && y >= listBoxY && x - listBoxX < listBoxRect.Width - 28 &&
                y - listBoxY < listBoxRect.Height;
        }



        // ########################### PRIVATE METHODS - BEGIN ####################################

        private void CheckListFitsWindow()
        {
            // starting index can never be negative
            if (listWindowStartIndex < 0)
            {
                listWindowStartIndex = 0;
            }

            // or greater than the maximum allowed value
            while (listWindowStartIndex > 0 && listWindowStartIndex + listShowCapacity > items.Count)
            {
                listWindowStartIndex--;
            }

            // check for selected item deletion or something like that
            if (selectedItemIndex >= 0 && selectedItemIndex >= items.Count)
            {
                selectedItemIndex = -1;

                // fires the callback of the item being changed
                if (listElementSelected != null)
                {
                    listElementSelected(this, null);
                }
            }            
        }


        /// <summary>
        /// Calculates the item height from the font and loads the list box item background texture
        /// </summary>
        private void GenerateListElemBackgroundTexture()
        {
            // Generates the height based on the font size          
            Vector2 size = font.MeasureString("lystItem");
            elemHeight = (int)size.Y;

            itemBackground = screen.ContentManager.Load<Texture2D>("Buttons/BackComboBox");
        }
    }
}
