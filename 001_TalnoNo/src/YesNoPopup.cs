/*
 * Shows a popup with OK and NO buttons, or keyboard shortcuts, that closes itself and calls the
 * caller's yes or no handler. The constructor builds both buttons below the base Popup's text box
 * before InitializeButtons runs. Either choice plays a click, exits the screen and then invokes
 * the matching stored handler with the popup as sender and null arguments, so a handler can read
 * the popup's public fields.
 */
using SFML.Graphics;
using System;

namespace TalnoNo
{
    internal class YesNoPopup : Popup
    {

        public string paramStr1;

        public string paramStr2;

        public CampaignData campaignData1;

        private EventHandler<EventArgs> noEvent;

        private EventHandler<EventArgs> yesEvent;

        public YesNoPopup(string title, string text, EventHandler<EventArgs> NoEvent, EventHandler<EventArgs> YesEvent) : base(title, text)
        {
            noEvent = NoEvent;
            yesEvent = YesEvent;
            Vector2 screenCenter = Helpers.GetScreenCenter();
            int centerX = (int)screenCenter.X;
            // Buttons sit 53 px below the bottom of the text box, measured from the screen centre
            // by half of textBoxHeight.
            int buttonY = (int)screenCenter.Y + base.textBoxHeight / 2 + 30 + 23;
            // OK is placed 80 px right of centre and NO 80 px left, giving 160 px between the two
            // 60 × 60 buttons.
            MenuButton okButton = new MenuButton(centerX + 80, buttonY, 60, 60, OnOK);
            okButton.name = "OK";
            MenuButton noButton = new MenuButton(centerX - 80, buttonY, 60, 60, OnNo);
            noButton.name = "NO";
            // The array must be filled before InitializeButtons, which works on base.buttons.
            base.buttons = new MenuButton[]
            {
                okButton,
                noButton
            };
            base.InitializeButtons();
        }

        protected override void UpdateKeyPresses(InputManager inputManager)
        {
            // O, Y and Enter all confirm. The yes check comes first and returns, so if N is
            // pressed in the same frame, yes wins.
            if (inputManager.PressO || inputManager.PressY || inputManager.PressEnter)
            {
                OnOK(null, null);
                return;
            }
            if (inputManager.PressN)
            {
                OnNo(null, null);
            }
        }

        protected override void OnOK(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("clickselect");
            // The screen exits before the handler runs, so a handler that opens another screen
            // does so after this popup has asked to close.
            ExitScreen();
            EventHandler<EventArgs> eventHandler = yesEvent;
            if (eventHandler != null)
            {
                eventHandler(this, null);
            }
        }

        protected void OnNo(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("clickselect");
            ExitScreen();
            EventHandler<EventArgs> eventHandler = noEvent;
            if (eventHandler != null)
            {
                eventHandler(this, null);
            }
        }
    }
}
