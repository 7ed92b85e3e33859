/*
 * Shows a scrollable list of developer notes downloaded as plain text when the screen is
 * constructed. GetRawData splits the download into non-empty lines. GenerateButtons turns each
 * group of three lines into a button holding a title, a subtitle and a link. Clicking an entry
 * opens the link in a browser if it is an absolute http or https address, and otherwise shows it
 * in a popup. Wheel, arrow, Home and page keys change a shared pageOffset that repositions the
 * buttons and moves the drawn paper. If no entries were loaded, Draw shows a fallback message
 * instead of the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SFML.Graphics;

namespace TalnoNo
{
    class DevnotesScreen : Screen
    {
        private MenuButton[] noteButtons;
        private MenuButton exitButton;
        /// <summary>
        /// Vertical scroll in pixels. Every change goes through Math.Min(…, 0) or sets 0, so it is
        /// never positive.
        /// </summary>
        private int pageOffset = 0;
        /// <summary>
        /// Paper width; entry buttons are 50 px narrower.
        /// </summary>
        private int WIDTH = 600;
        /// <summary>
        /// Vertical distance between consecutive entry buttons, used both when building them and
        /// when scrolling.
        /// </summary>
        private int BUTTONGAP = 80;
        /// <summary>
        /// Index of the button hovered on the previous frame, or -1 for none; it starts at 0. A
        /// chime plays only when this changes.
        /// </summary>
        private int lastHover = 0;


        public DevnotesScreen()
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            // The download runs synchronously inside the constructor, so opening the screen waits
            // until the request finishes or fails.
            noteButtons = GenerateButtons();
            // The exit button sits 105 px right of the paper's right edge and 140 px above the
            // bottom.
            exitButton = new MenuButton((int)Helpers.GetScreenCenter().X + WIDTH / 2 + 105, Constants.optionsData.VideoHeight - 140, 200, 50, OnClickExit);
            exitButton.name = "DONE";
        }

        /// <summary>
        /// The devnotes come from a public file on a web server.
        /// </summary>
        /// <returns></returns>
        private MenuButton[] GenerateButtons()
        {
            string[] rawEntries = GetRawData();
            // null here means offline or a failed download. noteButtons stays null, which is why
            // every later use checks for it.
            if (rawEntries == null || rawEntries.Length <=0)
            {
                return null;
            }
            List<MenuButton> buttons = new List<MenuButton>();       
                
            int centerX = (int)Helpers.GetScreenCenter().X;
            int buttonY = GetNoteButtonTop();
            // Entries come in threes: title, subtitle and link. A trailing partial group throws
            // while indexing and is dropped by the catch, before buttonY advances. For example, 7
            // lines give 2 buttons, and 2 lines give an empty array.
            for (int e = 0; e < rawEntries.Length; e+=3)
            {
                try
                {
                    // X is the screen centre, and DrawNoteButton draws the rectangle around
                    // PositionX.
                    MenuButton button = new MenuButton(centerX,buttonY,WIDTH - 50,70, OnClickEntry);
                    button.name = rawEntries[e];
                    button.parameterStr1 = rawEntries[e + 1];
                    button.parameterStr2 = rawEntries[e + 2];
                    buttons.Add(button);
                    buttonY += BUTTONGAP;
                }
                catch { }
            }
            return buttons.ToArray();
        }

        /// <summary>
        /// Every Y is rebuilt from the fixed top (150) plus the absolute offset, rather than
        /// shifted by a delta, so repeated scrolling cannot accumulate error. X is left unchanged.
        /// </summary>
        private void ScrollNoteButtons(int offset)
        {
            if (noteButtons == null || noteButtons.Length <= 0)
            {
                return;
            }
            int y = GetNoteButtonTop();
            for (int i = 0; i < noteButtons.Length; i++)
            {
                noteButtons[i].SetPosition(noteButtons[i].PositionX, y + offset);
                y += BUTTONGAP;
            }
        }

        private int GetNoteButtonTop()
        {

            return 150;

        }

        private void OnClickEntry(object sender, System.EventArgs e)
        {

            // sender must be the clicked MenuButton; the link is the third line of its entry.
            string url = ((MenuButton)sender).parameterStr2;
            Assets.screenManager.audiomanager.PlaySound("chime");
            // The popup appears when the link is not an absolute http/https URI or when
            // OpenBrowser returns false. Because of short-circuiting, OpenBrowser is only called
            // for web addresses.
            if (!IsWebAddress(url) || !Helpers.OpenBrowser(url))
            {
                string str = ((MenuButton)sender).name;
                Assets.screenManager.AddScreen(new Popup(str, string.Format("Read this entry at: {0}", url)));
            }
        }

        private static bool IsWebAddress(string url)
        {
            System.Uri uri;
            return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
                && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
        }

        private string[] GetRawData()
        {
            if (!Helpers.IsNetworkAvailable())
            {
                return null;
            }
            string url = "http://www.blendogames.example/atomzombiesmasher/devnotes.txt";
            string rawString = null;
            // Any exception from the download or the split falls through to the same null result
            // as the offline case.
            try
            {
                WebClient myWebClient = new WebClient();
                rawString = myWebClient.DownloadString(url);
                // Both separators are listed and empty entries are removed, so blank lines and
                // either line ending do not shift the groups of three.
                string[] entires = rawString.Split(new string[] { "\n", "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                return entires;
            }
            catch { }
            return null;
        }

        private void OnClickExit(object sender, System.EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("whoosh");
            ExitScreen();
        }

        /// <summary>
        /// Returns the first hovered button's index, or -1 when none is hovered or the list is
        /// missing.
        /// </summary>
        private int GetHover()
        {
            if (noteButtons == null || noteButtons.Length <=0)
            {
                return -1;
            }
            for (int i = 0; i < noteButtons.Length; i++)
            {
                if (noteButtons[i].IsHovering)
                {
                    return i;
                }
            }
            return -1;
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            int hover = GetHover();
            if (this.lastHover != hover)
            {
                if (hover >= 0)
                {
                    // Chime pitch rises with the hovered index: 0.3 for the first entry, 0.45 for
                    // the second, and so on.
                    Assets.screenManager.audiomanager.PlaySound("chime", 0.3f + hover * 0.15f);
                }
                this.lastHover = hover;
            }

            // Enter closes the screen as well, since entries are opened only by clicking.
            if (inputManager.PressEsc || inputManager.PressEnter)
            {
                OnClickExit(null, null);
            }

            if (noteButtons != null && noteButtons.Length > 0)
            {
                for (int i = 0; i < noteButtons.Length; i++)
                {
                    noteButtons[i].UpdateInput(elapsedTime, inputManager);
                }
            }

            // Only one scroll input is handled per frame. Wheel and arrow keys move by 100 px and
            // page keys by 500. Only the top is clamped: from 0, PageUp stays at 0 while PageDown
            // gives -500.
            if (inputManager.MouseWheelDown || inputManager.PressDown)
            {
                this.pageOffset = System.Math.Min(this.pageOffset - 100, 0);
                ScrollNoteButtons(pageOffset);
            }
            else if (inputManager.MouseWheelUp || inputManager.PressUp)
            {
                this.pageOffset = System.Math.Min(this.pageOffset + 100, 0);
                ScrollNoteButtons(pageOffset);

            }
            else if (inputManager.PressHome)
            {
                this.pageOffset = 0;
                ScrollNoteButtons(pageOffset);

            }
            else if (inputManager.PressPgdn)
            {
                this.pageOffset = System.Math.Min(this.pageOffset - 500, 0);
                ScrollNoteButtons(pageOffset);

            }
            else if (inputManager.PressPgup)
            {
                this.pageOffset = System.Math.Min(this.pageOffset + 500, 0);
                ScrollNoteButtons(pageOffset);

            }
            exitButton.UpdateInput(elapsedTime, inputManager);

        }

        public override void Draw(float elapsedTime)
        {
            Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 192),Transition));
            Vector2 middle = Helpers.GetScreenCenter();
            Vector2 offset = new Vector2(0,0);
            // The slide-in offset applies only while the screen is still transitioning; after that
            // it stays zero.
            if (Transition < 1f)
            {
                offset.X += Helpers.PopLerp(Constants.optionsData.VideoWidth - (middle.X - WIDTH/2), -40, 0, Transition);
            }
            middle += offset;

            //manage screen
            middle.Y += this.pageOffset;
            // The 4000 px paper is anchored at 30 + pageOffset, and the headings use the same
            // offset, so they scroll together with the buttons.
            this.ScreenManager.drawmanager.DrawPaper((int)middle.X - WIDTH / 2, 30 + this.pageOffset, WIDTH, 4000, Constants.PAPERCOLOR);
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.fette036, "Behind the Scenes", new Vector2(middle.X, 60+ this.pageOffset), new Color(0, 0, 0, 160), 0f, TextAlign.CenterCenter, 1.2f);
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, "How things work in Atom Zombie Smasher", new Vector2(middle.X, 90+ this.pageOffset), new Color(0, 0, 0, 160), 0f, TextAlign.CenterCenter, 0.6f);
            if (noteButtons != null && noteButtons.Length > 0)
            {
                int hoverIndex = -1;
                for (int b = 0; b < this.noteButtons.Length; b++)
                {
                    DrawNoteButton(this.noteButtons[b],offset);
                    if (this.noteButtons[b].IsHovering)
                    {
                        hoverIndex = b;
                    }
                }
                if (hoverIndex >= 0)
                {
                    // The tooltip shows the hovered entry's link.
                    this.ScreenManager.drawmanager.DrawTooltip(new string[]{this.noteButtons[hoverIndex].parameterStr2});
                }
            }
            exitButton.Draw(offset, 1f);
            // The fallback text is positioned from middle, which already includes pageOffset and
            // the slide offset.
            if (noteButtons == null || noteButtons.Length <= 0)
            {
                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.accid036, "To see the Behind the Scenes", middle + new Vector2(0, -35), new Color(0, 0, 0, 128), 0, TextAlign.CenterCenter, 1.2f);
                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.accid036, "features, please visit:", middle + new Vector2(0, -5), new Color(0, 0, 0, 128), 0, TextAlign.CenterCenter, 1.2f);

                this.ScreenManager.drawmanager.DrawString(Assets.Fonts.typolatin045, "http://blendogames.example/news", middle + new Vector2(0, 40), new Color(0, 0, 0, 192), 0, TextAlign.CenterCenter, 1.2f);
            }
        }

        /// <summary>
        /// Draws an entry as a rectangle whose size is interpolated with HoverTransition, turning
        /// yellow when hovered. Divider sprites move outward from 100 to 230 px as the hover grows.
        /// The title is drawn 14 px above the button's Y and the subtitle 16 px below. Text X comes
        /// from the screen centre plus the slide offset, not from PositionX.
        /// </summary>
        private void DrawNoteButton(MenuButton button, Vector2 offset)
        {
            int centerX;
            int buttonY;
            Vector2 middle = Helpers.GetScreenCenter();
            centerX = (int)middle.X + (int)offset.X;
            buttonY = button.PositionY;
            Color buttoncolor = !button.IsHovering ? new Color(255, 255, 255, 64) : new Color(255, 210, 0);
            float width = Helpers.PopLerp(button.Width - 16, button.Width + 4, button.Width, button.HoverTransition);
            float height = Helpers.PopLerp(button.Height - 8, button.Height + 4, button.Height, button.HoverTransition);

            Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(button.PositionX - width / 2, button.PositionY - height / 2) + offset, buttoncolor, 0, new Vector2(0, 0), new Vector2(width, height));

            // Dividers are skipped entirely until the hover transition starts; their alpha then
            // fades in with it.
            if (button.HoverTransition > 0)
            {
                Color dividerColor = Helpers.fadeColor(new Color(0, 0, 0, 112), button.HoverTransition);
                float xOffset = Helpers.Lerp(100f, 230f, button.HoverTransition);
                Assets.screenManager.drawmanager.Draw(Sprites.divider1, new Vector2(centerX - xOffset, buttonY), dividerColor, Helpers.Pulse(0.05f, 8f), 1f);
                Assets.screenManager.drawmanager.Draw(Sprites.divider2, new Vector2(centerX + xOffset, buttonY), dividerColor, Helpers.Pulse(-0.05f, 8f), 1f);
            }
            float s = Helpers.PopLerp(0.9f, 1.1f, 1f, button.HoverTransition);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin027, button.name, new Vector2(centerX, buttonY - 14), new Color(0, 0, 0, 192), 0, TextAlign.CenterCenter, s);
            float s2 = Helpers.PopLerp(0.7f, 0.85f, 0.8f, button.HoverTransition);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share027, button.parameterStr1, new Vector2(centerX, buttonY + 16), new Color(0, 0, 0, 160), 0, TextAlign.CenterCenter, s2);
        }
    }
}
