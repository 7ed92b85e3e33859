/*
 * Shows a modal after-action report over a darkened backdrop and passes the rescued-civilian count
 * back to the caller once the player signs it off. The constructor stores the count and callback
 * and places one signature button. Initialize picks the operation name for the header. Clicking
 * the button starts the screen's exit, and Exited then raises the callback with the count in
 * int01. Draw applies one pop offset to both the paper page and the button, so they slide in
 * together as Transition rises.
 */
using System;
using SFML.Window;
using SFML.Graphics;

namespace TalnoNo
{
    class AfteractionReport : MenuScreen
    {
        /// <summary>
        /// Size of the signature button; the WINDOW constants size the paper page, which is
        /// centered on the screen center.
        /// </summary>
        const int SIGWIDTH = 250;
        const int SIGHEIGHT = 70;
        const int WINDOWWIDTH = 800;
        const int WINDOWHEIGHT = 550;
        int civiliansRescued;
        string operationName;

        /// <summary>
        /// Raised from Exited; it may be null, and then dismissing the report reports nothing.
        /// </summary>
        EventHandler<GenericArgs> doneEvent;

        public AfteractionReport(EventHandler<GenericArgs> DoneEvent, int civsRescued)
        {
            civiliansRescued = civsRescued;

            doneEvent = DoneEvent;

            Vector2 center = Helpers.GetScreenCenter();
            // The page spans ±400 by ±275 around center, so this offset puts the button inside its
            // lower-right area.
            Vector2 sigButtonPos = center + new Vector2(200, 180);

            MenuButton[] buttons = new MenuButton[]
            {
                new MenuButton((int) sigButtonPos.X, (int) sigButtonPos.Y, SIGWIDTH, SIGHEIGHT, OnClick)
            };

            SetButtons(buttons);
        }

        public override void Initialize()
        {
            base.Initialize();

            // Generated once here rather than in Draw, so the name stays the same for as long as
            // the report is shown.
            operationName = ScreenManager.namegenerator.GenerateOperationName();
        }

        private void OnClick(object sender, EventArgs e)
        {
            // Only starts the exit; the count is reported from Exited, not here.
            ExitScreen();
        }

        public override void Exited()
        {
            if (doneEvent != null)
            {
                GenericArgs args = new GenericArgs();
                // The count travels in int01, so the receiver needs no reference to this screen.
                args.int01 = civiliansRescued;
                doneEvent(this, args);                
            }
        }

        public override void Draw(float elapsedTime)
        {
            Color c = new Color(0, 0, 0, 192);
            // Interpolates between the faded colour and 192-alpha black by Transition, so the
            // backdrop darkens as the screen comes in.
            c = Helpers.Lerp(Helpers.fadeColor(c), c, Transition);
            Assets.screenManager.drawmanager.DrawFade(c);

            Vector2 center = Helpers.GetScreenCenter();

            //Slide menu up
            float popOffset = Helpers.PopLerp(-200, 30, 0, Transition);
            // The same popOffset goes to DrawButtons below, so the button tracks the page while it
            // slides.
            center.Y += popOffset;


            Vector2 pageCorner = center + new Vector2(-WINDOWWIDTH/2, -WINDOWHEIGHT/2);
            Assets.screenManager.drawmanager.DrawPaper(pageCorner.X, pageCorner.Y, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);

            Color blackRibbon = Helpers.fadeColor(Color.Black, Transition);
            Color greenColor = Helpers.fadeColor(Color.White, Transition);

            Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, pageCorner + new Vector2(70, 60), greenColor, 0, 0.85f);
            // center.X - 400 and center.Y - 275 are the page's left and top edges, so the header
            // starts 100 right of and 45 below the page corner, beside the crest.
            Vector2 textlocation = new Vector2(center.X - 400 + 100, center.Y - 275 + 45);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din015, "NUEVOS AIRES ORBITAL COMMAND", textlocation, blackRibbon, 0f, TextAlign.leftTop, 0.5f);
            textlocation.Y += 18;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din015, "Games & Theory Division", textlocation, blackRibbon, 0f, TextAlign.leftTop, 0.5f);

            textlocation = new Vector2(center.X - 400 + 50, textlocation.Y + 50);
            Vector2 combatLabelTextLocation = new Vector2(textlocation.X, textlocation.Y);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "Subject:", combatLabelTextLocation, blackRibbon, 0f, TextAlign.leftTop, 0.5f);
            combatLabelTextLocation.X += 80;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "After Action Report", combatLabelTextLocation, blackRibbon, 0f, TextAlign.leftTop, 0.5f);
            combatLabelTextLocation.Y += 20;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "Operation " + operationName, combatLabelTextLocation, blackRibbon, 0f, TextAlign.leftTop, 0.5f);
            Vector2 dateLocation = new Vector2(textlocation.X + 500, textlocation.Y);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "Date:   June 1961", dateLocation, blackRibbon, 0f, TextAlign.leftTop, 0.5f);
            textlocation.Y += 60;

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "text", textlocation, blackRibbon, 0f, TextAlign.leftTop, 0.5f);
            
            // The signature line is anchored to the first button's stored position, 125 to the
            // left and 35 above, so moving the button moves the line with it.
            Assets.screenManager.drawmanager.DrawSignatureLine(new Vector2(menubuttons[0].PositionX - 125, menubuttons[0].PositionY-35), false, 1f, 1f, null);
            DrawButtons(elapsedTime, new Vector2(0, popOffset));
        }
    }
}
