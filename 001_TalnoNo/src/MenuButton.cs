using System;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
    /// <summary>
    /// Clickable menu button: a box centred on its position that glows while the mouse is over
    /// it and raises onClick when it is left-clicked. It can carry a label drawn beside it, a
    /// tooltip and a few loose parameters for its click handler.
    /// </summary>
    public class MenuButton
    {
        protected int positionX;
        protected int positionY;
        protected int width;
        protected int height;
        protected float hoverTransition;
        protected bool isHovering;

        private string[] tooltip;

        /// <summary>
        /// Text drawn on the button.
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// Text drawn to the left of the button (options rows).
        /// </summary>
        public string label;
        public string parameterStr1;
        public string parameterStr2;
        public int parameter1;
        public int parameter2;
        public ulong parameterUInt64_1;
        /// <summary>
        /// An inactive button is neither drawn nor clickable.
        /// </summary>
        public bool active = true;
        public bool playClickSound = false;

        public EventHandler<EventArgs> onClick;

        public MenuButton(int centerX, int centerY, int Width, int Height, EventHandler<EventArgs> clickEvent)
        {
            positionX = centerX;
            positionY = centerY;
            width = Width;
            height = Height;
            onClick = clickEvent;
        }

        public int PositionX
        {
            get { return positionX; }
        }

        public int PositionY
        {
            get { return positionY; }
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        public bool IsHovering
        {
            get { return isHovering; }
        }

        public float HoverTransition
        {
            get { return hoverTransition; }
        }

        public string[] Tooltip
        {
            get { return tooltip; }
            set { tooltip = value; }
        }

        public void SetTooltip(params string[] lines)
        {
            tooltip = lines;
        }

        public void SetPosition(int centerX, int centerY)
        {
            positionX = centerX;
            positionY = centerY;
        }

        /// <summary>
        /// Drops the hover state, for when the button stops getting input for a while.
        /// </summary>
        public void Deselect()
        {
            isHovering = false;
            hoverTransition = 0;
        }

        public void DoClick()
        {
            if (onClick != null)
                onClick(this, new EventArgs());
        }

        protected bool IsMouseInside(InputManager inputManager)
        {
            return inputManager.MousePos.X > positionX - width / 2 &&
                inputManager.MousePos.X < positionX + width / 2 &&
                inputManager.MousePos.Y > positionY - height / 2 &&
                inputManager.MousePos.Y < positionY + height / 2;
        }

        public virtual void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (!active)
            {
                Deselect();
                return;
            }

            if (IsMouseInside(inputManager))
            {
                isHovering = true;
                hoverTransition = Helpers.Clamp(hoverTransition + Helpers.GetDelta(elapsedTime, 0.15f));
            }
            else
            {
                isHovering = false;
                hoverTransition = Helpers.Clamp(hoverTransition - Helpers.GetDelta(elapsedTime, 0.2f));
            }

            if (isHovering && inputManager.MouseLeftClick)
            {
                if (playClickSound)
                    Assets.screenManager.audiomanager.PlaySound("clickselect");
                DoClick();
            }
        }

        public void Draw()
        {
            Draw(new Vector2(0, 0), 1f);
        }

        public virtual void Draw(Vector2 offset, float transition)
        {
            if (!active)
                return;

            Assets.screenManager.drawmanager.DrawFramedButton(this, offset, transition);
            DrawLabel(offset);
        }

        /// <summary>
        /// Draws the label, if any, right-aligned to the left of the button.
        /// </summary>
        public void DrawLabel(Vector2 offset)
        {
            if (string.IsNullOrEmpty(label))
                return;

            Vector2 labelPos = new Vector2(positionX - width / 2 - 16, positionY - 5) + offset;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din027, label, labelPos + new Vector2(2, 2),
                new Color(0, 0, 0, 128), 0, TextAlign.RightCenter, 0.8f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din027, label, labelPos,
                Constants.UICOLOR, 0, TextAlign.RightCenter, 0.8f);
        }

        /// <summary>
        /// Draws the tooltip beside the mouse while the button is hovered.
        /// </summary>
        public void DrawTooltip()
        {
            if (!active || !isHovering || tooltip == null || tooltip.Length <= 0)
                return;

            Assets.screenManager.drawmanager.DrawTooltip(tooltip, Constants.TOOLTIPCOLOR, Math.Max(hoverTransition, 0.5f));
        }

        /// <summary>
        /// Fills the click area with a colour, for buttons that draw no frame of their own.
        /// </summary>
        public void DrawDebug(Color color, Vector2 offset)
        {
            if (!active)
                return;

            Assets.screenManager.drawmanager.Draw(Sprites.blank,
                new Vector2(positionX - width / 2, positionY - height / 2) + offset,
                color, 0, new Vector2(0, 0), new Vector2(width, height));
        }
    }
}
