/*
 * A menu checkbox built on MenuButton's position, hover and label handling, adding a toggled state
 * and an animated checkmark. UpdateInput tracks hover inside the button rectangle and eases the
 * hover and checkmark animations each frame. A left click over the button plays a sound, flips the
 * state and then raises the click event. Draw layers the frame, a hover-tinted button, a shadow
 * and highlight, the checkmark while its transition is above zero, and finally the label.
 */
using System;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
    /// <summary>
    /// Checkbox button object for menus.
    /// </summary>
    public class CheckboxButton : MenuButton
    {

        bool isChecked;
        /// <summary>
        /// An animation value eased toward the checked or unchecked state. Draw scales and rotates
        /// the mark by it and skips the mark at zero.
        /// </summary>
        private float checkTransition;

        /// <summary>
        /// Constructs the object for use.
        /// </summary>
        /// <param name="centerX">Center horizontal position</param>
        /// <param name="centerY">Center vertical position</param>
        /// <param name="Width">Hover area width</param>
        /// <param name="Height">Hover area height</param>
        /// <param name="clickEvent">Event method called when the button is clicked</param>
        public CheckboxButton(int centerX, int centerY, int Width, int Height, EventHandler<EventArgs> clickEvent)
            : base(centerX, centerY, Width, Height, clickEvent)
        {
        }

        /// <summary>
        /// Returns whether the box is checked
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
        }

        /// <summary>
        /// Sets the state without a sound or click event; the checkmark still animates toward it on
        /// later updates.
        /// </summary>
        public void SetCheck(bool value)
        {
            isChecked = value;
        }


        /// <summary>
        /// Updates the Hover and Pressed status.
        /// </summary>
        /// <param name="elapsedTime"></param>
        /// <param name="inputManager"></param>
        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // Inactive buttons neither animate nor react to clicks.
            if (!active)
                return;

            // Check mouse position
            if (inputManager.MousePos.X > positionX - width / 2 &&
                inputManager.MousePos.X < positionX + width / 2 &&
                inputManager.MousePos.Y > positionY - height / 2 &&
                inputManager.MousePos.Y < positionY + height / 2)
            {
                // The hover test uses strict comparisons against half the width and height around
                // the center, so edge pixels count as outside. The eased value rises with rate 0.2
                // and falls with 0.3, clamped by Helpers.Clamp.
                isHovering = true;
                hoverTransition = Helpers.Clamp(hoverTransition + Helpers.GetDelta(elapsedTime, 0.2f));
            }
            else
            {
                hoverTransition = Helpers.Clamp(hoverTransition - Helpers.GetDelta(elapsedTime, 0.3f));
                isHovering = false;
            }

            // Update checkmark transition
            if (isChecked)
                checkTransition = Helpers.Transition(elapsedTime, checkTransition, 0.25f);
            else
                checkTransition = Helpers.Transition(elapsedTime, checkTransition, -0.2f);

            // The sound is chosen from the state before the toggle. DoClick runs after the toggle,
            // so the click handler already sees the new IsChecked.
            if (isHovering && inputManager.MouseLeftClick)
            {
                if (isChecked)
                    Assets.screenManager.audiomanager.PlaySound("minedelete");
                else
                    Assets.screenManager.audiomanager.PlaySound("clickselect");

                isChecked=!isChecked;

                DoClick();
            }
        }

        /// <summary>
        /// Draws the object and label
        /// </summary>
        /// <param name="offset">Draw offset</param>
        public override void Draw(Vector2 offset, float transition)
        {
            if (!active)
                return;

            // Checkbox ring
            Assets.screenManager.drawmanager.Draw(Sprites.menu.checkboxFrame,
                new Vector2(positionX, positionY) + offset, Color.White, 0, 1);

            // Button
            Color buttonColor = Helpers.Lerp(Constants.UI_BUTTONIDLE, Constants.UI_BUTTONIDLEGLOW, hoverTransition);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.checkboxButton, new Vector2(positionX, positionY) + offset,
                buttonColor, 0, 1);
            // highlight-shadow
            int buttonSize = 48;
            // The shadow and highlight sit at opposite corners of a 48-pixel button, inset by 3
            // pixels.
            Assets.screenManager.drawmanager.Draw(Sprites.menu.buttonShadow,
                new Vector2(PositionX - buttonSize / 2 + 3, PositionY + buttonSize / 2 - 3) + offset,
                new Color(0, 0, 0, 128), 0, .8f, TextAlign.leftBottom, new Vector2(0, 0));
            Assets.screenManager.drawmanager.Draw(Sprites.menu.buttonHighlight,
                new Vector2(PositionX + buttonSize / 2 - 3, PositionY - buttonSize / 2 + 3) + offset,
                new Color(255, 255, 255, 160), 0, .8f, TextAlign.RightTop, new Vector2(0, 0));

            // Checkmark
            if (checkTransition > 0)
            {
                // Scale comes from Helpers.PopLerp over 0, 1.4 and 1.0, and rotation from a Lerp
                // between 0.5 and 0. Both are driven by checkTransition.
                float checkScale = Helpers.PopLerp(0, 1.4f, 1.0f, checkTransition);
                float checkRot = Helpers.Lerp(0.5f, 0, checkTransition);
                Assets.screenManager.drawmanager.Draw(Sprites.menu.checkboxMark,
                    new Vector2(positionX, positionY) + offset, Constants.UICOLOR, checkRot, checkScale);
            }

            DrawLabel(offset);
        }


    }
}
