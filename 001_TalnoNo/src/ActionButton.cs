/*
 * Turns the mouse position, a left click or one letter key into a Selected event for a square hit
 * area centred on the button's position. UpdateBaseInput works out the hover state that Draw reads
 * later, so it has to run first in each frame. Hover is tracked even while the button is inactive,
 * so a dimmed button still shows its tooltip. Clicks and the hotkey are only acted on while it is
 * active.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// A squad's action-phase button on the control bar (e.g. the helicopter's emergency
    /// takeoff): an icon that raises Selected when clicked or when its hotkey is pressed, with a
    /// tooltip while hovered. An inactive button is dimmed and takes no input.
    /// </summary>
    public class ActionButton
    {
        private const int DEFAULTSIZE = 48;

        /// <summary>
        /// Lines shown by DrawTooltip while the mouse is over the button. A null array means no
        /// tooltip is drawn.
        /// </summary>
        private string[] tooltip;
        private string hotkey;
        private SpriteData sprite;
        private bool active = true;
        private bool isHovering;
        private int positionX, positionY;

        public event EventHandler<EventArgs> Selected;

        public ActionButton(string[] tooltip, string hotkey)
        {
            this.hotkey = hotkey;
            // With no hotkey the caller's array is kept as it is. Otherwise a longer copy is made,
            // so {"Take off"} with "T" becomes {"Take off", "[T]"}.
            if (string.IsNullOrEmpty(hotkey))
                this.tooltip = tooltip;
            else
            {
                // The hotkey is shown on the tooltip's last line.
                this.tooltip = new string[tooltip.Length + 1];
                tooltip.CopyTo(this.tooltip, 0);
                this.tooltip[tooltip.Length] = string.Format("[{0}]", hotkey);
            }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public void SetPosition(int x, int y)
        {
            positionX = x;
            positionY = y;
        }

        public void SetSprite(SpriteData spriteData)
        {
            sprite = spriteData;
        }

        /// <summary>
        /// Without a sprite, a 48 by 48 square is used both for the hit test and for the plain
        /// placeholder drawing.
        /// </summary>
        int Width { get { return sprite != null ? sprite.rectangle.Width : DEFAULTSIZE; } }
        int Height { get { return sprite != null ? sprite.rectangle.Height : DEFAULTSIZE; } }

        public void UpdateBaseInput(InputManager inputManager)
        {
            // The bounds are exclusive and use integer halves. For a width of 48 at x = 100, only
            // X values from 77 to 123 count as hovering.
            isHovering = inputManager.MousePos.X > positionX - Width / 2 && inputManager.MousePos.X < positionX + Width / 2 &&
                inputManager.MousePos.Y > positionY - Height / 2 && inputManager.MousePos.Y < positionY + Height / 2;

            if (!active)
                return;

            // A click and a hotkey press in the same frame fire Selected only once.
            if ((isHovering && inputManager.MouseLeftClick) || HotkeyPressed(inputManager))
            {
                Assets.screenManager.audiomanager.PlaySound("clickselect");
                if (Selected != null)
                    Selected(this, new EventArgs());
            }
        }

        bool HotkeyPressed(InputManager inputManager)
        {
            // Only these eleven letters are mapped. Any other hotkey string, null included,
            // returns false, and then only a click can fire the button.
            switch (hotkey)
            {
                case "C": return inputManager.PressC;
                case "E": return inputManager.PressE;
                case "F": return inputManager.PressF;
                case "L": return inputManager.PressL;
                case "N": return inputManager.PressN;
                case "O": return inputManager.PressO;
                case "P": return inputManager.PressP;
                case "R": return inputManager.PressR;
                case "T": return inputManager.PressT;
                case "U": return inputManager.PressU;
                case "Y": return inputManager.PressY;
            }
            return false;
        }

        public void Draw()
        {
            // An inactive button always gets the disabled colour. An active one is white while
            // hovered and glows when idle.
            Color color = active ? (isHovering ? Color.White : Constants.UI_BUTTONIDLEGLOW) : Constants.UI_DISABLEDBUTTONCOLOR;
            Vector2 position = new Vector2(positionX, positionY);
            // A hovered, active sprite is drawn at 1.1 scale. The placeholder is stretched to
            // Width by Height from its top-left corner, which is half a size up and left of the
            // centre.
            if (sprite != null)
                Assets.screenManager.drawmanager.Draw(sprite, position, color, 0, isHovering && active ? 1.1f : 1f);
            else
                Assets.screenManager.drawmanager.Draw(Sprites.blank, position + new Vector2(-Width / 2, -Height / 2), color, 0, new Vector2(0, 0), new Vector2(Width, Height));

            if (isHovering && tooltip != null)
                Assets.screenManager.drawmanager.DrawTooltip(tooltip);
        }
    }
}
