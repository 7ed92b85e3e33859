/*
 * Lays out a row of clickable action buttons at a fixed screen position and forwards mouse input
 * and drawing to each one. ZepPanel stores each button's offset from its corner, and each
 * ZepButton hit-tests the mouse against its absolute position and raises Selected on a left click.
 */
using SFML.Graphics;
using System;

namespace TalnoNo
{
    public class ZepButton
    {
        private int offsetX;
        private int offsetY;
        bool isHovering;

        public ZepButton()
        {
        }

        public void SetPosition(int x, int y)
        {
            this.offsetX = x;
            this.offsetY = y;
        }

        public void UpdateInput(float elapsedTime, InputManager inputManager, int panelX, int panelY)
        {
            int mx = inputManager.MousePos.X;
            int my = inputManager.MousePos.Y;
            // The hit area is a 64-pixel square centred on the button.
            int range = 32;
            int buttonX = panelX + this.offsetX;
            int buttonY = panelY + this.offsetY;

            if(mx > buttonX - range && mx < buttonX + range && my > buttonY - range && my < buttonY + range)
            {
                this.isHovering = true;
            } else
            {
                isHovering = false;
            }

            // A click fires only while hovered, and isHovering is refreshed just above on each
            // call.
            if(inputManager.MouseLeftClick && isHovering)
            {
                OnSelectEntry();
            }
        }

        public event EventHandler<EventArgs> Selected;

        /// <summary>
        /// Raises Selected with this button as sender, if anything has subscribed.
        /// </summary>
        protected internal virtual void OnSelectEntry()
        {
            if (Selected != null)
                Selected(this, new EventArgs());
        }

        public void Draw(int panelX, int panelY, float activeTransition)
        {
            // The button colour goes from faded white at 0 to full white at 1.
            Color c = Helpers.Lerp(Helpers.fadeColor(Color.White), Color.White, activeTransition); 
            Assets.screenManager.drawmanager.Draw(Sprites.menu.actionButton, new Vector2(panelX + offsetX, panelY + offsetY), c, 0f, 1f);
        }


    }

    public class ZepPanel
    {
        ZepButton[] zepButtons;
        Point panelPos;

        public ZepPanel()
        {
            // Fixed panel corner at (100, 700) in screen pixels.
            this.panelPos = new Point(100, 700);
        }

        public void SetButtons(ZepButton[] buttons)
        {
            this.zepButtons = buttons;
            // The first button centre sits 32 pixels in from the corner, and each later one is 64
            // pixels further right.
            int maxX = 32;
            int maxY = 32;

            for (int i = 0; i < zepButtons.Length; i++)
            {
                zepButtons[i].SetPosition(maxX, maxY);
                maxX += 64;
            }
        }

        public void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // Unlike Draw, this has no null check, so SetButtons must run before the first
            // UpdateInput.
            for (int i = 0; i < this.zepButtons.Length; i++)
            {
                this.zepButtons[i].UpdateInput(elapsedTime, inputManager, this.panelPos.X, this.panelPos.Y);
            }
        }

        public void Draw(float activeTransition)
        {
            if (this.zepButtons == null)
            {
                return;
            }

            for (int i = 0; i < this.zepButtons.Length; i++)
            {
                this.zepButtons[i].Draw(this.panelPos.X, this.panelPos.Y, activeTransition);
            }
        }


    }
}
