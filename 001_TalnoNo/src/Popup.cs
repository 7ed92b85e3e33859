/*
 * Shows a draggable modal message box: the text is wrapped to the requested width, the window is
 * sized around it, and an OK button sits below the text. Each frame UpdateInput feeds button
 * hover, starts a drag when the box is clicked away from a button, clamps the drag offset to the
 * screen and moves the buttons with it. Draw slides the box in from above and paints backdrop,
 * paper, text, title, logo and buttons at the same drag offset. OK starts the screen exiting and
 * then raises doneEvent.
 */
using System;
using System.Linq;
using SFML.Graphics;

namespace TalnoNo
{
    class Popup : Screen
    {
        protected const int MARGIN = 40; //cushion between edges of the text and the popup border
        protected const int TOPMARGIN = 100; //cushion between top of the popup border and the top text
        /// <summary>
        /// Vertical shift of the body text, also added to the OK button's position so the two stay
        /// aligned.
        /// </summary>
        protected const int TEXT_OFFSET_Y = 23;

        protected string displayTitle;
        private string displayString;

        protected int windowWidth = 400; //this is the *horizontal* popup size
        protected int windowHeight;
        
        protected int textBoxHeight;

        protected MenuButton[] buttons;
        /// <summary>
        /// Button centers captured by InitializeButtons; drag positions are always these plus
        /// dragOffset, so offsets never accumulate across frames.
        /// </summary>
        private Point[] buttonPositions;

        /// <summary>
        /// Mouse position minus dragOffset at grab time, so the grabbed point of the box stays
        /// under the cursor while dragging.
        /// </summary>
        private Point dragLastPos;
        protected Point dragOffset;
        private bool isDragging = false;

        public bool draggable = true;

        public Popup(string title, string text, int width)
        {
            this.windowWidth = width;
            BaseConstructor(title, text);
        }

        public Popup(string title, string text)
        {
            BaseConstructor(title, text);
        }

        public event EventHandler<EventArgs> doneEvent;

        public string DisplayString { get { return displayString; } }

		/// <summary>
		/// Wrapping reads windowWidth, so it must already be set; both constructors call this with
		/// the width in place, 400 by default.
		/// </summary>
		public void BaseConstructor(string title, string text)
		{
            this.displayTitle = title;

			//note that we have to do string wrapping first before allowing the
			//window size to grow.  This way we get an accurate wrapping and sizing
			//assuming the user is OKAY with a box AT LEAST this bit of Wrapped text!
			//baseline expectations.
            displayString = Assets.screenManager.drawmanager.StringWrap(text, this.windowWidth - MARGIN * 2, Assets.Fonts.share018, 0.6f);
            // Height of the whole wrapped block; windowHeight adds TOPMARGIN above and below, so
            // 120 px of text gives a 320 px window.
            textBoxHeight = (int)Assets.screenManager.drawmanager.GetStringHeight(displayString, Assets.Fonts.share018, 0.6f);

            this.windowHeight = textBoxHeight + TOPMARGIN * 2;

            Vector2 screenCenter = Helpers.GetScreenCenter();

            int btnX = (int)screenCenter.X;
            // Button goes 30 px under the text block's bottom edge plus the same TEXT_OFFSET_Y
            // shift as the text: with 120 px of text it lands at center + 60 + 30 + 23 = center +
            // 113.
            int btnY = (int)screenCenter.Y + textBoxHeight / 2 + 30 + TEXT_OFFSET_Y;
            MenuButton btnOk = new MenuButton(btnX, btnY, 60, 60, OnOK);
            btnOk.name = "OK";

            this.buttons = new MenuButton[] { btnOk };

            // Snapshots centers for dragging; any later replacement of buttons has to be followed
            // by another call, since dragging indexes buttonPositions by button index.
            InitializeButtons();

            this.dragOffset = new Point(0, 0);

            //now that the wrapping is done, we'll adjust the windowWidth to accomodate lines that are
            //shorter than windowWidth.  Since we don't expand, this makes sure the window is no wider
            //than it needs to be.
            string[] stringLines = displayString.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < stringLines.Length; i++)
            {
                int width = (int)Assets.screenManager.drawmanager.GetStringWidth(stringLines[i], Assets.Fonts.share018, 0.6f);
                // Only a line wider than the wrap width, such as one long unbreakable word, widens
                // the box: with width 400 a 350 px line exceeds 320 and gives 430.
                if (width > this.windowWidth - MARGIN*2)
                {
                    this.windowWidth = width + MARGIN*2;
                }
            }

            //make sure the windowWidth is not bigger than the screen, minus a little margin
            this.windowWidth = Math.Min(this.windowWidth, Constants.optionsData.VideoWidth - 4);
            // Height gets the same 4 px cap against the video height.
            this.windowHeight = Math.Min(this.windowHeight, Constants.optionsData.VideoHeight - 4);
        }

        protected void InitializeButtons()
        {
            buttonPositions = new Point[buttons.Length];
            for (int k = 0; k < buttonPositions.Length; k++)
            {
                buttonPositions[k] = new Point(buttons[k].PositionX, buttons[k].PositionY);
            }
        }

        protected virtual void OnOK(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("clickselect");

            ExitScreen();

            if (doneEvent != null) { doneEvent(this, new EventArgs()); }
        }

        /// <summary>
        /// Esc, Enter, Space and Right arrow all dismiss the popup through OnOK with null sender
        /// and args.
        /// </summary>
        protected virtual void UpdateKeyPresses(InputManager inputManager)
        {
            if (inputManager.PressEsc || inputManager.PressEnter || inputManager.PressSpacebar ||
                inputManager.PressRight)
            {
                OnOK(null, null);
            }
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            //capture clicks if we're hovering over a button, so we don't accidentally clickthrough
            bool hasMouseover = false;
            // Buttons get no input while a drag is in progress, so they neither hover nor click
            // under a moving box.
            if (isDragging == false && buttons != null)
            {
				for (int i = 0; i < buttons.Length; i++)
				{
					buttons[i].UpdateInput(elapsedTime, inputManager);
					if (buttons[i].IsHovering)
					{
						hasMouseover = true;
					}
				}
            }

            //capture clicks in our box as well
            if (hasMouseover == false && inputManager.MouseLeftClick)
            {
                Vector2 screenCenter = Helpers.GetScreenCenter();
                float radiusX = this.windowWidth / 2;
                float radiusY = this.windowHeight / 2;

                // The click must fall strictly inside the box at its current drag offset; the
                // half-sizes use integer division before becoming floats.
                if (inputManager.MousePos.X > screenCenter.X + dragOffset.X - radiusX &&
                    inputManager.MousePos.X < screenCenter.X + dragOffset.X + radiusX &&
                    inputManager.MousePos.Y > screenCenter.Y + dragOffset.Y - radiusY &&
                    inputManager.MousePos.Y < screenCenter.Y + dragOffset.Y + radiusY &&
                    draggable == true)
                {
                    dragLastPos = new Point(
                        inputManager.MousePos.X - dragOffset.X,
                        inputManager.MousePos.Y - dragOffset.Y);
                    isDragging = true;
                }
            }
            // Runs even during a drag, so a key press can close the popup mid-drag.
            UpdateKeyPresses(inputManager);

            if (isDragging)
            {
                if (inputManager.MouseLeftHeld)
                {
                    dragOffset.X = inputManager.MousePos.X - dragLastPos.X;
                    dragOffset.Y = inputManager.MousePos.Y - dragLastPos.Y;

                    int width = Constants.optionsData.VideoWidth;
                    int height = Constants.optionsData.VideoHeight;

                    // Clamping keeps the box fully on screen: on a 1280-wide display with a
                    // 400-wide box, dragOffset.X is limited to -440..440, since the center may
                    // move 640 - 200 px either way.
                    int maxX = width / 2 - windowWidth / 2;
                    if (dragOffset.X > maxX) { dragOffset.X = maxX; }

                    int minX = width / -2 + windowWidth / 2;
                    if (dragOffset.X < minX) { dragOffset.X = minX; }

                    int maxY = height / 2 - windowHeight / 2;
                    if (dragOffset.Y > maxY) { dragOffset.Y = maxY; }

                    int minY = height / -2 + windowHeight / 2;
                    if (dragOffset.Y < minY) { dragOffset.Y = minY; }

                    if (buttons != null)
                    {                        
                        for (int k = 0; k < buttons.Length; k++)
                        {
                            buttons[k].SetPosition(buttonPositions[k].X + dragOffset.X,
                                                   buttonPositions[k].Y + dragOffset.Y);
                        }
                    }                    
                }
                else
                {
                    // Releasing the mouse ends the drag; the box keeps its last offset.
                    isDragging = false;
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can replace the logo, which is drawn centered 35 px above the
        /// title.
        /// </summary>
        public virtual void DrawLogo(Vector2 titlePos)
        {
            ScreenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, titlePos, Color.White, 0, 0.8f);
        }

        public virtual void DrawText(Vector2 centerPos)
        {
            // Left edge is the inner margin; the vertical anchor is centerPos.Y + TEXT_OFFSET_Y -
            // textBoxHeight / 2, passed with leftCenter alignment.
            ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, this.displayString,
                new Vector2(centerPos.X - this.windowWidth / 2 + MARGIN, centerPos.Y + TEXT_OFFSET_Y - textBoxHeight / 2),
                Color.Black, 0, TextAlign.leftCenter, 0.6f);
        }

        public override void Draw(float elapsedTime)
        {
            Vector2 screenCenter = Helpers.GetScreenCenter();

            Vector2 popDownOffset = new Vector2(0, 0);
            // The starting value, -(center.Y + windowHeight / 2), puts the box's bottom edge at
            // the top of the screen at Transition 0; it reaches 0 when fully shown.
            popDownOffset.Y += Helpers.PopLerp(0 - screenCenter.Y - this.windowHeight / 2, 40, 0, Transition);
            screenCenter += popDownOffset;

            screenCenter.X += dragOffset.X;
            screenCenter.Y += dragOffset.Y;

            ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 128), Transition));

            int glowSizeXY = 48;
            // Glow sprite is stretched to the box size plus 48 px on every side.
            ScreenManager.drawmanager.Draw(Sprites.menu.glowBox, new Vector2(screenCenter.X - this.windowWidth / 2 - glowSizeXY, screenCenter.Y - this.windowHeight / 2 - glowSizeXY),
                new Color(0, 0, 0, 160), 0, new Vector2(0, 0), new Vector2(this.windowWidth + glowSizeXY * 2, this.windowHeight + glowSizeXY * 2));

            ScreenManager.drawmanager.DrawPaper(screenCenter.X - this.windowWidth / 2, screenCenter.Y - this.windowHeight / 2, this.windowWidth, this.windowHeight, Constants.PAPERCOLOR);

            DrawText(screenCenter);

            // Title sits 20 px above the text block's top edge as measured from the box center.
            Vector2 titlePos = new Vector2(screenCenter.X, screenCenter.Y - this.textBoxHeight / 2 - 20);
            ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, this.displayTitle,
                titlePos,
                Color.Black, 0, TextAlign.CenterCenter, 0.6f);
            titlePos.Y -= 35; //manual logo adjustment
            DrawLogo(titlePos);
            if (buttons != null)
            {
                Vector2 shiftTextUp = new Vector2(0, -3);
                for (int i = 0; i < buttons.Length; i++)
                {
                    Vector2 btnPos = new Vector2(buttons[i].PositionX, buttons[i].PositionY);
                    
                    //fading stuff first
					Color textColor = Helpers.Lerp(
                        new Color(0, 0, 0, 128), 
                        Color.White, 
                        buttons[i].HoverTransition);

					// Hover circles are drawn at the buttons' stored positions without
					// popDownOffset, and only once Transition reaches 1.
					if (this.Transition >= 1)
					{
						float glowScale = Helpers.PopLerp(0, 1.4f, 1, buttons[i].HoverTransition);
						ScreenManager.drawmanager.Draw(Sprites.menu.circle40, btnPos,
							Color.Black, 0, glowScale);
					}

					// Button text, unlike the circle, follows popDownOffset and is lifted 3 px;
					// its color runs from translucent black to white with HoverTransition.
					ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, buttons[i].name, btnPos + shiftTextUp + popDownOffset,
                        textColor, 0, TextAlign.CenterCenter, 0.6f);
                }
            }
        }
    }
}
