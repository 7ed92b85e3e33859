/*
 * Shows a modal newsletter sign-up panel. The player types an email address, and submitting it
 * posts a form to a remote script whose reply text becomes a popup. Four icon buttons open web
 * pages and log telemetry. Submission is split over frames by NewsletterState: OnClickSubmit
 * validates the input and moves to preSend, Draw paints a SENDING overlay and moves to sending,
 * and the next UpdateInput runs the blocking SubmitEmail and returns to orders, so the overlay is
 * on screen before the request starts.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    class NewsletterScreen:Screen
    {
        /// <summary>
        /// Steps of the submit cycle. orders is value 0, so a new screen starts there and accepts
        /// keyboard shortcuts; preSend and sending only occur between a valid submit and the end of
        /// SubmitEmail.
        /// </summary>
        enum NewsletterState
        {
            orders,
            preSend,
            sending,
        };

        /// <summary>
        /// Holds the typed address; its FinalString is what gets trimmed, checked and sent.
        /// </summary>
        private TextBox textBox;
        /// <summary>
        /// Index 0 is CLOSE and index 1 is SIGN UP; both are updated every frame and drawn with the
        /// panel offset.
        /// </summary>
        private MenuButton[] menuButtons;
        /// <summary>
        /// Four icon buttons. Their order decides the icon DrawSocialButton picks by index,
        /// parameterStr1 holds the page to open and parameterStr2 the telemetry event name.
        /// </summary>
        private MenuButton[] socialButtons;
        /// <summary>
        /// Panel size in pixels; the constructor, GetTextboxPos and Draw all lay things out from
        /// the screen centre using these values.
        /// </summary>
        private int WINDOWWIDTH = 800;
        private int WINDOWHEIGHT = 500;
        private int BUTTONHEIGHT = (int)50;
        /// <summary>
        /// Width of the white input field; GetTextboxPos subtracts half of it to centre the field.
        /// </summary>
        private int TEXTBOXWIDTH = 700;
        /// <summary>
        /// Horizontal span across which the four social icons are spread.
        /// </summary>
        private int SOCIALWIDTH = 550;
        private NewsletterState newsletterState;

        public NewsletterScreen()
        {
            // The text starts 15 pixels right of the drawn field so it does not touch the border.
            textBox = new TextBox(GetTextboxPos() + new Vector2(15, 0),
                Assets.Fonts.typolatin045, 1.5f);
            // pos.Y is the panel's bottom edge plus 30, i.e. screen centre Y + 280.
            Vector2 pos = Helpers.GetScreenCenter() + new Vector2(-WINDOWWIDTH / 2, +WINDOWHEIGHT / 2 + 30);
            int width = 180;
            // CLOSE sits below the panel at centre Y + 290, but Math.Min clamps it to 30 pixels
            // above the bottom of the video height so it stays reachable on short screens. SIGN UP
            // sits 95 pixels below the top of the input field.
            menuButtons = new MenuButton[] {

                new MenuButton((int)Helpers.GetScreenCenter().X, (int)Math.Min(pos.Y + 10, Constants.optionsData.VideoHeight-30), width, BUTTONHEIGHT, OnClickExit)
                { name = "CLOSE" },
                new MenuButton((int)Helpers.GetScreenCenter().X, (int)GetTextboxPos().Y + 95, (int)300, BUTTONHEIGHT, OnClickSubmit) { name = "SIGN UP"},
            };

            // Example: 550 / 4 = 137 with integer division, so the first icon is at centre X - 275
            // + 68 = centre X - 207. Each += in the argument lists below moves the next icon 137
            // further right: -207, -70, +67, +204. Arguments are evaluated in order, so the shared
            // buttonPoint changes as the array is built.
            int socialSpace = SOCIALWIDTH / 4;
            Point buttonPoint = new Point((int)Helpers.GetScreenCenter().X, (int)Helpers.GetScreenCenter().Y + 120);
            buttonPoint.X += (-SOCIALWIDTH / 2) + (socialSpace / 2);

            socialButtons = new MenuButton[] {
                new MenuButton(buttonPoint.X, buttonPoint.Y, 64, 64, OnClickSocial)
                {   playClickSound = true,
                    name="Teltavel Games",
                    parameterStr1 ="http://studio.example",
                    parameterStr2 ="join_bl"},
                new MenuButton(buttonPoint.X += socialSpace, buttonPoint.Y, 64, 64, OnClickSocial)
                {   playClickSound = true,
                    name="Facebook",
                    parameterStr1 ="http://facebook.com/examplestudio",
                    parameterStr2 ="join_fb"},
                new MenuButton(buttonPoint.X += socialSpace, buttonPoint.Y, 64, 64, OnClickSocial)
                {   playClickSound = true,
                    name="Twitter",
                    parameterStr1 ="http://twitter.com/examplestudio"
                    ,parameterStr2 ="join_tw"},
                new MenuButton(buttonPoint.X += socialSpace, buttonPoint.Y, 64, 64, OnClickSocial)
                {   playClickSound = true,
                    name="YouTube",
                    parameterStr1 ="http://youtube.com/user/examplestudio"

                    ,parameterStr2 ="join_yt"},
            };

            // Played on construction, so it sounds once each time a panel is created.
            Assets.screenManager.audiomanager.PlaySound("whoosh");
        }

        public override void Initialize()
        {
            // Logs one view event each time the screen is initialized.
            TelemetryManager.Generic("join_view");
            base.Initialize();
        }
        /// <summary>
        /// Shared handler for all four social buttons, so the sender must be a MenuButton. An empty
        /// URL ends the handler with no sound, browser or telemetry. A missing event name still
        /// opens the page but logs nothing.
        /// </summary>
        private void OnClickSocial(object sender, EventArgs e)
        {
            var button = ((MenuButton)sender);
            string url = button.parameterStr1;
            if ( string.IsNullOrEmpty(url)==true) {
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("cheering");
            Helpers.OpenBrowser(url,true);

            string telem = button.parameterStr2;
            if (!string.IsNullOrEmpty(telem))
            {
                TelemetryManager.Generic(telem);
            }
        }

        /// <summary>
        /// Top-left corner of the input field: centre X - 350, and centre Y - 250 + 120 = centre Y
        /// - 130. It is recomputed on every call, so it follows the current screen centre.
        /// </summary>
        private Vector2 GetTextboxPos()
        {
            Vector2 center = Helpers.GetScreenCenter();
            return new Vector2(center.X - TEXTBOXWIDTH / 2, Helpers.GetScreenCenter().Y + (-WINDOWHEIGHT / 2.0f) + 120);
        }
        /// <summary>
        /// Used by the CLOSE button and by Esc.
        /// </summary>
        private void OnClickExit(object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            base.ExitScreen(); 
        }
        /// <summary>
        /// Runs from SIGN UP or Enter. The text box is trimmed in place first, so a whitespace-only
        /// entry counts as empty and the trimmed text is what SubmitEmail later sends. Nothing is
        /// sent here; the handler only moves to preSend so Draw can show the overlay first.
        /// </summary>
        private void OnClickSubmit(object sender, EventArgs e)
        {

            textBox.SetFinalString(textBox.FinalString.Trim());
            if (textBox.FinalString.Length <= 0)
            {
                base.ScreenManager.audiomanager.PlaySound("clickerror");
                base.ScreenManager.AddScreen(new Popup("MISSING MESSAGE",
                    "Type your message into the text box."));
                return;
            }

            // A failed network check is reported through ShowErrorMessage, and the state stays at
            // orders.
            if (Helpers.IsNetworkAvailable() == false)
            {
                ShowErrorMessage("No network connection found.");
                return;
            }

            base.ScreenManager.audiomanager.PlaySound("timer");
            newsletterState = NewsletterState.preSend;
        }
        /// <summary>
        /// Blocking form POST with the address URL-escaped; domain and list are inserted unescaped.
        /// Any exception leaves reply empty. That matches none of the phrases below and ends in the
        /// generic error popup. The reply is classified by substring, checked in this order:
        /// invalid address, already subscribed, success.
        /// </summary>
        private void SubmitEmail()
        {
            string reply = string.Empty;
            try
            {
                string url = "http://scripts.dreamhost.com/add_list.cgi";

                string email = textBox.FinalString;
                string domain = "http://www.studio.example";
                string list = "newsletter@studio.example";
                string strPost = string.Format("&domain={0}&list={1}&email={2}", domain,list,Uri.EscapeDataString(email));
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(strPost);
                // ContentLength is the UTF-8 byte count, not the character count, and it has to be
                // set before GetRequestStream opens the body.
                httpRequest.ContentLength = bytes.Length;
                Stream postData = httpRequest.GetRequestStream();
                postData.Write(bytes, 0, bytes.Length);
                postData.Close();
                StreamReader responseStreamReader = new StreamReader(httpRequest.GetResponse().GetResponseStream());
                reply = responseStreamReader.ReadToEnd();
                responseStreamReader.Close();
            }
            catch
            {

            }
            if (reply.Contains("email address seems to be invalid") == true)
            {
                base.ScreenManager.audiomanager.PlaySound("clickerror");
                ShowPopup("Invalid email address", "The email address seems to be invalid. Try entering the email address again.");
                return;
            }

            if (reply.Contains("already subscribed to the Teltavel Games Newsletter") == true)
            {
                base.ScreenManager.audiomanager.PlaySound("clickerror");
                ShowPopup("Already Subscribed!", "You're already subscribed to the Teltavel Games Newsletter. You can't subscribe twice. That would just be crazy.");
                return;
            }

            // Only the success branch clears the text box and logs join_news. On every other
            // outcome the typed address stays in place for another try.
            if (reply.Contains("Thanks for subscribing to the Teltavel Games Newsletter") == true)
            {
                base.ScreenManager.audiomanager.PlaySound("cheering");

                ShowPopup("Check your Email!", "Thanks for subscribing to the Teltavel Games Newsletter. Check your email and click on the confirmation link.\n\nLove,\nTeltavel Games Newsletter Gnomes");
                textBox.SetFinalString(string.Empty);
                TelemetryManager.Generic("join_news");
                return;
            }

            // Reached on an empty reply or on any reply text that matches none of the phrases
            // above.
            base.ScreenManager.audiomanager.PlaySound("clickerror");
            ShowPopup("Error!", "There was a problem sending the address.");
        }
        /// <summary>
        /// Adds a CONNECTION ERROR popup. When assertMsg is not null, its text is appended in
        /// quotes below the standard message, e.g. "No network connection found.".
        /// </summary>
        private void ShowErrorMessage(string assertMsg)
        {
            base.ScreenManager.audiomanager.PlaySound("clickerror");
            string errMsg = "There was a problem sending your message. Please check your internet connection.";
            if (assertMsg != null)
            {
                errMsg += "\n\nError:\n\"" + assertMsg + "\"";
            }
            base.ScreenManager.AddScreen(new Popup("CONNECTION ERROR", errMsg));
        }
        private void ShowPopup(string title,string text)
        {
            base.ScreenManager.AddScreen(new Popup(title,text));
        }
        /// <summary>
        /// Esc and Enter only act in orders, so they are ignored while a send is pending. When the
        /// state is sending, SubmitEmail runs here, after the Draw call that painted the overlay,
        /// and the state returns to orders. Buttons and the text box are updated in every state.
        /// </summary>
        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (newsletterState == NewsletterState.orders)
            {
                if (inputManager.PressEsc)
                {
                    OnClickExit(null, null);
                }
            if (inputManager.PressEnter)
            {
                OnClickSubmit(null, null);
            }
            }
            if (newsletterState == NewsletterState.sending)
            {
                SubmitEmail();
                newsletterState = NewsletterState.orders;
            }
            for (int i = 0; i < menuButtons.Length; i++)
            {

                menuButtons[i].UpdateInput(elapsedTime, inputManager);
            }
            for (int i = 0; i < socialButtons.Length; i++)
            {

                socialButtons[i].UpdateInput(elapsedTime, inputManager);
            }
            textBox.Update(elapsedTime, inputManager);
        }
        public override void Draw(float elapsedTime)
        {
            // Background fade alpha rises from 0 to 192 as Transition goes from 0 to 1.
            Color fade = Helpers.Lerp(new Color(0, 0, 0, 0),
            new Color(0, 0, 0, 192), this.Transition);
            base.ScreenManager.drawmanager.DrawFade(fade);

            Vector2 pos = Helpers.GetScreenCenter() + new Vector2(-WINDOWWIDTH / 2, -WINDOWHEIGHT / 2);

            Vector2 offset = new Vector2(0, 0);
            // Horizontal slide driven by Transition through PopLerp with -WINDOWWIDTH, 50 and 0.
            // The panel itself only takes this offset while Transition < 1, but the dividers,
            // buttons, text box and social icons always add it.
            offset.X = Helpers.PopLerp(-WINDOWWIDTH, 50, 0, this.Transition);

            if (this.Transition < 1)
            {
                pos += offset;
            }
            base.ScreenManager.drawmanager.DrawPaper(pos.X, pos.Y, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);

            base.ScreenManager.drawmanager.DrawString(Assets.Fonts.din027, "TELTAVEL GAMES NEWSLETTER",
                new Vector2(pos.X + WINDOWWIDTH / 2, pos.Y + 25), new Color(0, 0, 0, 192),0f,
                TextAlign.CenterCenter , .75f);

            base.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, "Subscribe to our email newsletter to receive announcements",
                new Vector2(pos.X + WINDOWWIDTH / 2, pos.Y + 50), new Color(0, 0, 0, 160),0f,
                TextAlign.CenterCenter, .60f);
            base.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, "for our new titles, updates, patches, and add-ons.",
                new Vector2(pos.X + WINDOWWIDTH / 2, pos.Y + 70), new Color(0, 0, 0, 160),0f,
                TextAlign.CenterCenter, .60f);

            Vector2 centerpos = Helpers.GetScreenCenter();
            // Dividers flank the title 40 pixels below the panel top, 270 pixels either side of
            // centre.
            Vector2 dividerpos = new Vector2(centerpos.X, pos.Y + 40);
            base.ScreenManager.drawmanager.Draw(Sprites.divider1, dividerpos + new Vector2(-270, 0) + offset, new Color(0, 0, 0, 64), 0f, 1.3f);
            base.ScreenManager.drawmanager.Draw(Sprites.divider2, dividerpos + new Vector2(270, 0) + offset, new Color(0, 0, 0, 64), 0f, 1.3f);

            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].Draw(offset, 1);
                menuButtons[i].DrawTooltip();
            }
            // The black rectangle is one pixel larger than the white one on every side, forming a
            // 1-pixel border around the 700 x 60 field.
            base.ScreenManager.drawmanager.Draw(Sprites.blank, GetTextboxPos() + new Vector2(-1, -1) + offset, Color.Black,0, new Vector2(0, 0), new Vector2(TEXTBOXWIDTH + 2, 62));
            base.ScreenManager.drawmanager.Draw(Sprites.blank, GetTextboxPos() + offset, Color.White,0, new Vector2(0, 0), new Vector2(TEXTBOXWIDTH, 60));
            base.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, "Email address:", GetTextboxPos() + offset + new Vector2(-3, -24),
                new Color(0, 0, 0, 192),0f, TextAlign.leftTop, .60f);
            this.textBox.Draw(elapsedTime, offset, 1);
            //draw social buttons
            {
                Vector2 center = Helpers.GetScreenCenter();
                // The heading sits 60 pixels above the icon row, which is at centre Y + 120.
                Vector2 centerp = new Vector2(center.X, socialButtons[0].PositionY - 60) + offset;
                base.ScreenManager.drawmanager.DrawString(Assets.Fonts.dustismoi027, "And say Hello at",
                    centerp + new Vector2(0, -4), new Color(0, 0, 0, 160), 0f,
                    TextAlign.CenterCenter, .9f);
                base.ScreenManager.drawmanager.Draw(Sprites.divider1, centerp + new Vector2(-150, 0), new Color(0, 0, 0, 64), 0f, 1f);
                base.ScreenManager.drawmanager.Draw(Sprites.divider2, centerp + new Vector2(150, 0), new Color(0, 0, 0, 64), 0f, 1f);
                for (int i = 0; i < socialButtons.Length; i++)
                {
                    DrawSocialButton(socialButtons[i], i, offset);
                }
            }
            // preSend overlay: dims the screen again, draws a small SENDING card, then sets
            // sending so the next UpdateInput performs the blocking request. The card is therefore
            // painted in a single Draw call just before the send.
            if (newsletterState == NewsletterState.preSend)
            {
                base.ScreenManager.drawmanager.DrawFade( new Color(0, 0, 0, 160));
                int WIDTH = 300;
                int HEIGHT = 140;
                base.ScreenManager.drawmanager.DrawPaper(Helpers.GetScreenCenter().X - WIDTH / 2, Helpers.GetScreenCenter().Y - HEIGHT / 2, WIDTH, HEIGHT, Constants.PAPERCOLOR);
                base.ScreenManager.drawmanager.Draw(Sprites.divider1, Helpers.GetScreenCenter() + new Vector2(-70, 0), new Color(0, 0, 0, 128), 0f, 1f);
                base.ScreenManager.drawmanager.Draw(Sprites.divider2, Helpers.GetScreenCenter() + new Vector2(70, 0), new Color(0, 0, 0, 128), 0f, 1f);
                {
                    Vector2 spritepos = Helpers.GetScreenCenter() + new Vector2(0, -10);
                    base.ScreenManager.drawmanager.Draw(Sprites.menu.nuevosCrest,spritepos, Color.White,0f, 1f);
                    Vector2 textpos = Helpers.GetScreenCenter() + new Vector2(0, 33);
                    base.ScreenManager.drawmanager.DrawString(Assets.Fonts.din027, "SENDING", textpos, new Color(0, 0, 0, 160), 0f,
                        TextAlign.CenterCenter, .8f);

                    newsletterState = NewsletterState.sending;
                }
            }
        }
        /// <summary>
        /// Picks the icon by array position: indexes 0, 1 and 2 have their own sprites, and any
        /// other index gets the last one. HoverTransition drives the icon scale through PopLerp and
        /// drops the label up to 5 pixels; while hovering, the label turns white and grows from 0.6
        /// to 0.7.
        /// </summary>
        private void DrawSocialButton(MenuButton button, int index, Vector2 offset)
        {

            SpriteData icon;
            if (index == 0)
            {
                icon = Sprites.social.teltavel;
            }
            else if (index == 1)
            {
                icon = Sprites.social.facebook;
            }
            else if (index == 2)
            {
                icon = Sprites.social.twitter;
            }
            else
            {
                icon = Sprites.social.youtube;
            }
            float scale = Helpers.PopLerp(1, 1.3f, 1.25f, button.HoverTransition);
            base.ScreenManager.drawmanager.Draw(icon, new Vector2(
                button.PositionX,
                button.PositionY) + offset, Color.White,0 ,scale);

            Color textColor = button.IsHovering == true ?
                Color.White : new Color(0, 0, 0, 180);

            float textOffset = Helpers.Lerp(0, 5, button.HoverTransition);
            base.ScreenManager.drawmanager.DrawString(Assets.Fonts.dustismoi018, button.name,
                 new Vector2(button.PositionX,
                button.PositionY + 45 + textOffset) + offset,
                textColor, 0f, TextAlign.CenterCenter, button.IsHovering == true ? .7f : .6f);

            // The page address is shown centred under the row, 90 pixels below the icons. It
            // appears only while hovering and only once the slide-in Transition has reached 1.
            if (button.IsHovering == true && this.Transition >= 1.0f)
            {
                base.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, button.parameterStr1,
                     new Vector2(Helpers.GetScreenCenter().X,
                button.PositionY + 90) + offset,
                    new Color(0, 0, 0, 192), 0f,
                    TextAlign.CenterCenter, .6f);
            }
        }
    }
}
