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
            int num = (int)screenCenter.X;
            int num2 = (int)screenCenter.Y + base.textBoxHeight / 2 + 30 + 23;
            MenuButton menuButton = new MenuButton(num + 80, num2, 60, 60, OnOK);
            menuButton.name = "OK";
            MenuButton menuButton2 = new MenuButton(num - 80, num2, 60, 60, OnNo);
            menuButton2.name = "NO";
            base.buttons = new MenuButton[]
            {
                menuButton,
                menuButton2
            };
            base.InitializeButtons();
        }

        protected override void UpdateKeyPresses(InputManager inputManager)
        {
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
