/*
 * Builds an in-game encyclopedia screen from a list of entry names. Each name is read from a
 * content file, parsed into a ZedpediaEntry, sorted by heading and then by placement index, and
 * given a clickable row in a left-hand index list. Images are loaded once per distinct name and
 * shared between entries. Input only sets a scroll target through ScrollList, and Update eases
 * panelOffset toward it; Draw stacks the panels with the same height-plus-gap sums that
 * GetListLength uses for scroll targets. The constructor must load entries before it builds
 * buttons, loads images or jumps to the first page.
 */
using System;
using System.Collections.Generic;
//-------------------------------------------
using SFML.Audio;
using SFML.Window;
using SFML.Graphics;

namespace TalnoNo
{
    class Zedpedia : Screen
    {
        /// <summary>
        /// Field order of the first brace block in an entry file. Each member's value is the index
        /// into the trimmed split lines read by ParseEntry, and the member count is the minimum
        /// number of lines required.
        /// </summary>
        private enum EntryInfo
        {
            entryname,
            headingname,
            index,
            imagename,
            imageX,
            imageY
        }

        /// <summary>
        /// Duration in seconds of the eased scroll when jumping to an entry; wheel, arrow and page
        /// keys use 0.05 and Home/End use 0.7.
        /// </summary>
        private const Single LONGSCROLLTIME = 0.5f;
        /// <summary>
        /// Pixel width that StringWrap wraps entry text to, so it fits inside a PANELWIDTH panel.
        /// </summary>
        private const Int32 DESCRIPTIONWIDTH = 420;
        private const Int32 PANELWIDTH = 600;
        private const String FILEEXTENSION = "zep";
        /// <summary>
        /// Vertical gap between panels; both GetListLength and Draw add it so that scroll targets
        /// and drawn positions agree. It is also reused as the exit button's height.
        /// </summary>
        private const Int32 PANELGAP = 32;
        /// <summary>
        /// Top padding between a panel's edge and its photo; it is also passed as the last argument
        /// of DrawRoundRectangle for the exit button.
        /// </summary>
        private const Int32 PANELBUFFER_Y = 30;
        private const Int32 ENTRYBUFFERWIDTH = 25;
        private const Int32 ENTRYBUFFERHEIGHT = 40;
        private const Int32 ENTRYWIDTH = 330;
        private const Int32 ENTRYHEIGHT = 20;
        private const Int32 ENTRY_OFFSET_X = 20;
        /// <summary>
        /// Horizontal offset of the panel column from screen center; MouseIsInEntryPosition also
        /// uses it as the left edge of the scrollable area.
        /// </summary>
        private const Int32 PANEL_X_OFFSET = -180;
        /// <summary>
        /// Horizontal offset of the index-list buttons from screen center, which places the list
        /// left of the panels.
        /// </summary>
        private const Int32 ENTRY_X_OFFSET = -310;
        //-----------------------------------
        private Single scrollTransition;
        /// <summary>
        /// Scroll animation state: scrollTransition runs from 0 to 1 over scrollTime seconds while
        /// Update interpolates panelOffset from panelOffsetOrigin to panelOffsetTarget. A
        /// panelOffset of 0 is the top of the list, and scrolling down makes it negative.
        /// </summary>
        private Single scrollTime;
        private Int32 panelOffset;
        private Int32 panelOffsetTarget;
        private Int32 panelOffsetOrigin;
        /// <summary>
        /// Mouse Y from the previous frame of a drag; it is re-anchored every held frame so each
        /// delta is applied once.
        /// </summary>
        private Int32 mouseClickPos;
        private ZedpediaEntry[] entries;
        private MenuButton[] entryButtons;
        private MenuButton[] menuButtons;
        /// <summary>
        /// Index shared by entries and entryButtons, which are parallel arrays in sorted order.
        /// </summary>
        private Int32 selectedIndex;

        public Zedpedia(String[] rawEntries, String pageToShow)
        {
            // GatherData returns null for an empty or null list, so an empty array stands in for
            // it and the empty check below handles that case.
            entries = GatherData(rawEntries) ?? new ZedpediaEntry[0];
            // One button per sorted entry, stacked downward from 300 pixels above center with a
            // step of ENTRYHEIGHT, so button i always maps to entries[i]. With a center of (640,
            // 360), the buttons sit at (330, 60), (330, 80), and so on.
            List<MenuButton> buttonsList = new List<MenuButton>();
            Vector2 entryButtonPos = Helpers.GetScreenCenter() + 
                new Vector2(ENTRY_X_OFFSET, -300);
            for (Int32 i = 0; i < entries.Length; i++)
            {
                MenuButton temp =
                    new MenuButton((Int32)entryButtonPos.X,
                        (Int32)entryButtonPos.Y,
                        ENTRYWIDTH, ENTRYHEIGHT, OnClickEntry);

                buttonsList.Add(temp);
                entryButtonPos.Y += ENTRYHEIGHT;
            }
            entryButtons = buttonsList.ToArray();
            //check for entries load {
            if (entryButtons == null || entryButtons.Length <= 0)
            {
                String message = "Error: No zedpedia entries found.";
                Assets.screenManager.console.AddMessage(message);
                // Leaving here skips image loading, the page jump and exit-button setup.
                ExitScreen();
                return;
            }
            //}
            LoadImageData();
            // A null, empty or unknown page name leaves selectedIndex at 0 and the offset at 0, so
            // the screen opens at the top.
            GotoPage(pageToShow);
            InitializeMenuButtons();
            Assets.screenManager.audiomanager.PlaySound("pageturn");
        }

        private void InitializeMenuButtons()
        {
            Vector2 screenCenter = Helpers.GetScreenCenter();
            // Exit button placed 467 pixels right of center and 70 pixels above the bottom of the
            // video height; it is 70 wide and PANELGAP tall.
            MenuButton exitButton = 
                new MenuButton(
                    (Int32)screenCenter.X + 467, 
                    Constants.optionsData.VideoHeight - 70, 
                    70, PANELGAP, OnExit);
            menuButtons = new MenuButton[] { exitButton };
        }

        /// <summary>
        /// Ignores null, empty or unmatched names, which leaves the current selection and scroll
        /// unchanged.
        /// </summary>
        private void GotoPage(String pagename)
        {
            if(pagename == null ) { return; }
            if(pagename.Length <= 0) { return; }
            Int32 index = FindPage(pagename);
            if(index < 0) { return; }
            //success {
            selectedIndex = index;
            ScrollToIndex(index);
            //}
        }

        /// <summary>
        /// Matches the file name the entry was loaded from, not its title, ignoring case. The first
        /// match in sorted order wins, and -1 means not found.
        /// </summary>
        private Int32 FindPage(String pagename)
        {
            for (Int32 i = 0; i < entries.Length; i++)
            {
                if(String.Compare(entries[i].FileName, pagename, true) == 0) { return i; }
            }
            return -1;
        }

        /// <summary>
        /// Keeps two parallel lists of loaded names and images so that each distinct name, compared
        /// without case, is read from content/textures once. When a load throws, the message is
        /// logged and null is cached and assigned, so later entries with the same name reuse that
        /// null without retrying.
        /// </summary>
        private void LoadImageData()
        {
            List<String> imageStrings = new List<String>();
            List<Image> imageList = new List<Image>();

            for (Int32 i = 0; i < entries.Length; i++)
            {
                String entryImageName = entries[i].ImageName;
                Int32 index = DoesImageAlreadyExist(imageStrings, entryImageName);
                if(index >= 0) { entries[i].SetImage(imageList[index]); continue; }
                Image img = null;
                try
                {
                    img = new Image(Helpers.ContentPath(
                        "content", "textures", 
                        entryImageName + ".png"));
                }
                catch
                {
                    String message = String.Format(
                        "Error: Zedpedia entry '{0}' failed to load image '{1}.png'",
                        entries[i].Title, entryImageName);
                    Assets.screenManager.console.AddMessage(message);
                    
                }
                imageList.Add(img);
                imageStrings.Add(entryImageName);
                entries[i].SetImage(img);
            } //foreach
        }

        /// <summary>
        /// Linear case-insensitive search that returns the position in the list of names, which is
        /// also the matching slot in the image list.
        /// </summary>
        private Int32 DoesImageAlreadyExist(List<String> imageList, String compareString)
        {
            for (Int32 i = 0; i < imageList.Count; i++)
            {
                if (String.Compare(imageList[i], compareString, true) == 0) { return i; }
            }
            return -1;
        }

        /// <summary>
        /// Files that fail to read or parse are logged and skipped, so the result can be shorter
        /// than the input and can be empty. Null is returned only for a null or empty input list.
        /// </summary>
        private ZedpediaEntry[] GatherData(String[] rawEntries)
        {
            if (rawEntries == null || rawEntries.Length <= 0) { return null; }
            List<ZedpediaEntry> entriesList = new List<ZedpediaEntry>();
            //iterate through each entry for parsing {
            for (Int32 i = 0; i < rawEntries.Length; i++)
            {
                ZedpediaEntry zedEntry = GetFileContents(rawEntries[i]);
                if (zedEntry == null) { continue; }
                entriesList.Add(zedEntry);
            }
            //}
            //sorting {
            entriesList.Sort((ZedpediaEntry p1, ZedpediaEntry p2) =>
            {
                if (p1.Heading.CompareTo(p2.Heading) == 0)
                {
                    return p1.PlacementIndex.CompareTo(p2.PlacementIndex);
                }
                else
                {
                    return p1.Heading.CompareTo(p2.Heading);
                }
            
            });
            //}

            return entriesList.ToArray();
        }

        /// <summary>
        /// Reads content/zedpedia/&lt;name&gt;.zep. An empty or unreadable file and a parse failure
        /// each log their own console message before returning null.
        /// </summary>
        private ZedpediaEntry GetFileContents(String filename)
        {
            String fileContents = Helpers.io.GetFileContents(
                Helpers.ContentPath("content", "zedpedia", String.Format("{0}.{1}", filename, FILEEXTENSION)));
            if (fileContents == null || fileContents.Length <= 0)
            {
                String message = String.Format(
                    "Error: cannot access zedpedia entry: {0}",
                    filename);
                Assets.screenManager.console.AddMessage(message);
                return null;
            }
            ZedpediaEntry entry = ParseEntry(fileContents, filename);
            if (entry == null)
            {
                String messageTwo = String.Format(
                    "Error: problem parsing zedpedia entry: {0}",
                    filename);
                Assets.screenManager.console.AddMessage(messageTwo);
                return null;
            }
            return entry;
        }

        /// <summary>
        /// An entry file holds two brace blocks: the first holds metadata lines in EntryInfo order,
        /// and the second holds the body text. Lines beyond the six EntryInfo fields are trimmed
        /// but otherwise ignored.
        /// </summary>
        private ZedpediaEntry ParseEntry(String fileContents, String filename)
        {
            Int32 enumCount = Enum.GetValues(typeof(EntryInfo)).Length;
            String truncatedContents;
            String contentChunk = GetContentChunk(fileContents, out truncatedContents);
            if (contentChunk == null) { return null; }
            String[] chunkSplit = Helpers.CommentStrip(contentChunk);
            if (chunkSplit.Length < enumCount) { return null; }
            for (Int32 i = 0; i < chunkSplit.Length; i++)
            {
                chunkSplit[i] = chunkSplit[i].Trim();
            }
            // The second chunk search starts after the first block's closing brace.
            fileContents = truncatedContents;
            String contentText = GetContentChunk(fileContents, out truncatedContents);
            if (contentText == null) { return null; }
            // Height is measured on the wrapped text, with the same font and 0.6 scale that
            // DrawPanel uses, so GetPanelHeight matches what is drawn.
            contentText = Assets.screenManager.drawmanager.StringWrap(
                contentText, DESCRIPTIONWIDTH, Assets.Fonts.share018, 0.6f);
            // A non-numeric index, imageX or imageY makes Convert throw; the catch turns that into
            // a null result, which GetFileContents reports as a parse error.
            try
            {
                Int32 index = Convert.ToInt32(chunkSplit[(Int32)EntryInfo.index]);
                Int32 txtHeight = (Int32)
                    Assets.screenManager.drawmanager.GetStringHeight(
                    contentText, Assets.Fonts.share018, 0.6f);

                Int32 captionMove = Convert.ToInt32(chunkSplit[(Int32)EntryInfo.imageX]);
                Int32 imageY = Convert.ToInt32(chunkSplit[(Int32)EntryInfo.imageY]);

                // The header flag comes from the sign of the placement index: a negative index
                // marks a heading row, which the index list draws without indent.
                ZedpediaEntry result = new ZedpediaEntry(chunkSplit[(Int32)EntryInfo.entryname], 
                    chunkSplit[(Int32)EntryInfo.headingname], index,
                    contentText, txtHeight, index < 0,
                    chunkSplit[(Int32)EntryInfo.imagename], 
                    captionMove, imageY, filename);
                return result;
            }
            catch { };
            return null;
        }

        /// <summary>
        /// Returns the text between the first "{" and the next "}", and outputs everything after
        /// that "}". For example, "{a}{b}" returns "a" and outputs "{b}". Blocks do not nest, so a
        /// "}" inside the body ends it early. On failure it returns null and outputs "".
        /// </summary>
        private String GetContentChunk(String fileContents, out String truncatedContents)
        {
            truncatedContents = "";
            Int32 startBracket = fileContents.IndexOf("{", StringComparison.CurrentCultureIgnoreCase);
            if (startBracket < 0) { return null; }
            fileContents = fileContents.Remove(0, startBracket + 1);
            Int32 endBracket = fileContents.IndexOf("}", StringComparison.CurrentCultureIgnoreCase);
            if (endBracket < 0) { return null; }
            String contentChunk = fileContents.Substring(0, endBracket);
            fileContents = fileContents.Remove(0, endBracket + 1);
            truncatedContents = fileContents;
            return contentChunk;
        }

        /// <summary>
        /// Finds the clicked row by hover state rather than by sender; if no button reports
        /// hovering, the click is ignored.
        /// </summary>
        private void OnClickEntry(object sender, EventArgs e)
        {
            Int32 index = GetHoverButtonIndex();
            if (index < 0) { return; }
            selectedIndex = index;
            ScrollToIndex(selectedIndex);
        }

        /// <summary>
        /// The target is the negated height of every panel above the index, minus 96. For example,
        /// with two earlier panels 400 pixels tall: 2 × (400 + 32) = 864, giving -960 before
        /// clamping.
        /// </summary>
        private void ScrollToIndex(Int32 index)
        {
            Int32 newPos = GetListLength(index);
            //negate
            newPos *= -1;
            newPos -= 96;
            //set scroll
            ScrollList(newPos, LONGSCROLLTIME);
            Assets.screenManager.audiomanager.PlaySound("pageturn");
        }

        /// <summary>
        /// Each call restarts the easing from the current panelOffset, so a new scroll during a
        /// running one continues smoothly from wherever the list is.
        /// </summary>
        private void ScrollList(Int32 desiredPos, Single time)
        { 
            //clamping {
            desiredPos = ClampScrollPos(desiredPos);
            //}
            panelOffsetOrigin = panelOffset;
            panelOffsetTarget = desiredPos;
            scrollTransition = 0;
            scrollTime = time;
        }

        /// <summary>
        /// Keeps the offset between 0 (the top) and minus the full list height plus half the video
        /// height. For example, a total of 2000 with a height of 720 gives a floor of -1640.
        /// </summary>
        private Int32 ClampScrollPos(Int32 desiredPos)
        {
            if (desiredPos > 0)
            {
                desiredPos = 0;
            }
            else
            {
                Int32 totalHeight = GetListLength(entries.Length);
                Int32 bottom = Constants.optionsData.VideoHeight / 2;
                Int32 maxPos = -totalHeight + bottom;
                if (desiredPos < maxPos)
                {
                    desiredPos = maxPos;
                }
            }
            return desiredPos;

        }

        /// <summary>
        /// Sums panel height plus PANELGAP for every panel before index; passing entries.Length
        /// gives the whole list, trailing gap included.
        /// </summary>
        private Int32 GetListLength(Int32 index)
        { 
            Int32 sum = 0;
            for (Int32 i = 0; i < index; i++)
            {
                sum += GetPanelHeight(i) + PANELGAP;
            }
            return sum;
        }

        private Int32 GetHoverButtonIndex()
        {
            for (Int32 i = 0; i < entryButtons.Length; i++)
            {
                if (entryButtons[i].IsHovering) { return i; }
            }
            return -1;
        }

        /// <summary>
        /// Advances the transition by the elapsed time's share of scrollTime, eases it with
        /// smoothstep and interpolates the offset. Once the transition reaches 1, the offset stays
        /// put.
        /// </summary>
        public override void Update(Single elapsedTime)
        {
            base.Update(elapsedTime);
            if (scrollTransition < 1f)
            {
                scrollTransition = Helpers.Clamp(scrollTransition + Helpers.GetDelta(elapsedTime, scrollTime));
                panelOffset = (Int32)Helpers.Lerp(panelOffsetOrigin, panelOffsetTarget, Helpers.smoothstep(scrollTransition));
            }

        }
        //buttons {
        private Boolean MouseIsInEntryPosition
        {
            // True when the mouse is right of the panel column's left edge, so paging, Home/End
            // and dragging apply only over the panels and not over the index list.
            get
            {
                Int32 mouseX = Assets.screenManager.inputmanager.MousePos.X;
                Int32 centerX = Constants.optionsData.VideoWidth / 2;
                Int32 entryX = centerX + PANEL_X_OFFSET;
                if (mouseX > entryX) { return true; }
                return false;
            }
        }

        private void OnExit(Object sender, EventArgs e)
        {
            Assets.screenManager.audiomanager.PlaySound("pageturn");
            ExitScreen();
        }


        //input stuff {
        public override void UpdateInput(Single elapsedTime, InputManager inputManager)
        {
            for (Int32 i = 0; i < entryButtons.Length; i++)
            {
                entryButtons[i].UpdateInput(elapsedTime, inputManager);
            }

            if (inputManager.PressEsc || inputManager.PressF1 || inputManager.PressEnter)
            {
                OnExit(null, null);
            }

            if (inputManager.MouseWheelDown || inputManager.PressDown)
            {
                // Wheel and arrow keys step 150 pixels in 0.05 seconds; down moves the offset more
                // negative.
                ScrollList(panelOffset - 150, 0.05f);
            }
            else if (inputManager.MouseWheelUp || inputManager.PressUp)
            {
                ScrollList(panelOffset + 150, 0.05f);
            }


            if (MouseIsInEntryPosition)
            {
                if (inputManager.PressPgdn)
                {
                    // Page keys move one screen height less 20 pixels, so a small strip of the
                    // previous view stays visible.
                    ScrollList(panelOffset - Constants.optionsData.VideoHeight + 20,
                        0.05f);
                }
                else if (inputManager.PressPgup)
                {
                    ScrollList(panelOffset + Constants.optionsData.VideoHeight - 20,
                        0.05f);
                }

                //home/end
                if (inputManager.PressEnd)
                {
                    // An extreme target that ClampScrollPos turns into the bottom limit.
                    ScrollList(-Int32.MaxValue, 0.7f);
                }
                else if (inputManager.PressHome)
                {
                    ScrollList(0, 0.7f);
                }



                //drag
                if (inputManager.MouseLeftClick)
                {
                    // Dragging sets panelOffset directly by the mouse's Y change since last frame.
                    // For example, a press at 300 and then 320 adds 20, which scrolls back toward
                    // the top. A scroll still easing in Update overwrites this until its
                    // transition finishes.
                    mouseClickPos = inputManager.MousePos.Y;
                }
                if (inputManager.MouseLeftHeld)
                {
                    panelOffset += inputManager.MousePos.Y - mouseClickPos;
                    panelOffset = ClampScrollPos(panelOffset);
                    mouseClickPos = inputManager.MousePos.Y;
                }
            }


            for (Int32 i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].UpdateInput(elapsedTime, inputManager);
            }
        }


        //}
        public Int32 GetPanelHeight(Int32 index)
        {
            return entries[index].TextboxHeight + Constants.PHOTOHEIGHT + 120;
        }

        /// <summary>
        /// Draws the fade, the index list, the title block that scrolls with the panels, then each
        /// panel stacked by height plus PANELGAP exactly as GetListLength counts them, and finally
        /// the exit button. The title is drawn first in black offset by (4, 4) as a shadow under
        /// the outlined yellow text.
        /// </summary>
        public override void Draw(Single elapsedTime)
        {
            ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0x00, 0x00, 0x00, 0xC0), Transition));
            //button list
            DrawList();
            //start
            Vector2 faceDrawPos = Helpers.GetScreenCenter() +
                new Vector2(PANEL_X_OFFSET, -230);
            //apply scroll
            faceDrawPos.Y += panelOffset;
            Vector2 transOffset = new Vector2();
            //apply camera push
            transOffset.X += Helpers.PopLerp(Constants.optionsData.VideoWidth - faceDrawPos.X,
                    -50f, 0, Transition);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette054, "Zedpedia",
                faceDrawPos + new Vector2(0, -80) + transOffset + new Vector2(4, 4),
                Color.Black, 0f, TextAlign.leftTop, 1.8f);
            Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.fette054, "Zedpedia",
                faceDrawPos + new Vector2(0, -80) + transOffset,
                new Color(0xff, 0xc8, 0x00), Color.Black, 0f, TextAlign.leftTop, 1.8f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, "Research conducted by Nuevos",
                faceDrawPos + new Vector2(350, -65) + transOffset,
                new Color(0xff, 0xc8, 0x00), 0f, TextAlign.leftTop, 0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo018, "Aires Dept. of Games & Theory",
                faceDrawPos + new Vector2(350, -45) + transOffset,
                new Color(0xff, 0xc8, 0x00), 0f, TextAlign.leftTop, 0.6f);

            for (Int32 i = 0; i < entries.Length; i++)
            {
                DrawPanel(i, faceDrawPos);
                Int32 panelHeight = GetPanelHeight(i);
                faceDrawPos.Y += panelHeight + PANELGAP;
            }
            DrawMenuButtons();
        }

        private void DrawMenuButtons()
        {
            // Only the first menu button, the exit button, is drawn. While Transition is below 1,
            // it slides in horizontally by the PopLerp offset.
            Vector2 exitPos = new Vector2(menuButtons[0].PositionX, menuButtons[0].PositionY - 4);
            //transition
            Single transOffset = Helpers.PopLerp(
                100,
                -20f, 0, Transition);
            if (Transition < 1f) { exitPos.X += transOffset; }

            // Hovering swaps the text and fill colors.
            Color exitUC = menuButtons[0].IsHovering ? new Color(0x00, 0x00, 0x00) : new Color(0xFF, 0xD2, 0x00);
            Color exitOC = menuButtons[0].IsHovering ? new Color(0xFF, 0xD2, 0x00) : new Color(0x00, 0x00, 0x00);
            //draw bg button
            this.ScreenManager.drawmanager.DrawRoundRectangle(
                new Vector2(menuButtons[0].PositionX + transOffset,
                    menuButtons[0].PositionY - 2),
                menuButtons[0].Width + 4,
                new Color(0xff, 0xd2, 0), PANELBUFFER_Y);
            this.ScreenManager.drawmanager.DrawRoundRectangle(
                new Vector2(menuButtons[0].PositionX + transOffset,
                    menuButtons[0].PositionY),
                menuButtons[0].Width, exitOC, PANELBUFFER_Y);
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, "DONE",
                exitPos, exitUC, 0f, TextAlign.CenterCenter, 0.6f);
        }

        /// <summary>
        /// Lays out one panel: paper, then a photo centered horizontally PANELBUFFER_Y below the
        /// top, the title 10 pixels under the photo, and the wrapped body 25 pixels below the
        /// title. While Transition is below 1, the panel slides in from the right.
        /// </summary>
        private void DrawPanel(Int32 index, Vector2 leftTopPos)
        {
            if(index < 0) { return; }
            if (Transition < 1f)
            {
                leftTopPos.X += Helpers.PopLerp(Constants.optionsData.VideoWidth - leftTopPos.X,
                    -50f, 0, Transition);
            }
            //panel paper
            Int32 panelHeight = GetPanelHeight(index);
            this.ScreenManager.drawmanager.DrawPaper(leftTopPos.X, leftTopPos.Y,
                PANELWIDTH, panelHeight, Constants.PAPERCOLOR);
            Vector2 photoPos = new Vector2();
            photoPos.X = leftTopPos.X + PANELWIDTH / 2 - Constants.PHOTOWIDTH / 2;
            photoPos.Y = leftTopPos.Y + PANELBUFFER_Y;
            this.ScreenManager.drawmanager.DrawPhoto(photoPos, entries[index].SpriteImage);
            Vector2 entryTitle = new Vector2();
            entryTitle.X = leftTopPos.X + PANELWIDTH / 2 - 210;
            entryTitle.Y = leftTopPos.Y + Constants.PHOTOHEIGHT + PANELBUFFER_Y;
            entryTitle.Y += 10;
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din027, 
                entries[index].Title, entryTitle, Color.Black, 
                0, TextAlign.leftTop, 0.9f);
            entryTitle.Y += 25;
            this.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, 
                entries[index].DisplayText, entryTitle, 
                Color.Black, 0f, TextAlign.leftTop, 0.6f);
            
        }

        private void DrawList()
        {
            // The list background is positioned from the first button, treated as a center point,
            // less half a row and a buffer. Its height is the row count times ENTRYHEIGHT plus a
            // buffer above and below.
            Vector2 panelDrawPos = new Vector2(entryButtons[0].PositionX,
                entryButtons[0].PositionY);
            panelDrawPos.X -= ENTRYWIDTH / 2;
            panelDrawPos.Y -= ENTRYHEIGHT / 2;
            panelDrawPos.X -= ENTRYBUFFERWIDTH;
            panelDrawPos.Y -= ENTRYBUFFERHEIGHT;

            Single transOffset = Helpers.PopLerp(-418f, 50f, 0, Transition);
            panelDrawPos.X += transOffset;
            Int32 entryHeight = ENTRYHEIGHT * entryButtons.Length;
            this.ScreenManager.drawmanager.DrawPaper(panelDrawPos.X,
                panelDrawPos.Y, ENTRYWIDTH + ENTRYBUFFERWIDTH * 2, entryHeight + ENTRYBUFFERHEIGHT*2,
                Constants.PAPERCOLOR);
            //draw instructions
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018,
                "Press F1 to open/close Zedpedia.",
                panelDrawPos + new Vector2(28, 12),
                new Color(0, 0, 0, 128),
                0, TextAlign.leftTop, 0.6f);
            //panel actual
            for (Int32 i = 0; i < entryButtons.Length; i++)
            {
                // Non-header rows are indented by ENTRY_OFFSET_X, so they appear nested under
                // their heading row.
                Int32 xOffset = 0;
                if (entries[i].IsHeader == false)
                {
                    xOffset = ENTRY_OFFSET_X;
                }
                Vector2 entryDrawPos = new Vector2(entryButtons[i].PositionX, entryButtons[i].PositionY);
                entryDrawPos.X -= ENTRYWIDTH / 2;
                entryDrawPos.Y -= ENTRYHEIGHT / 2;
                //push
                entryDrawPos.X += transOffset;
                    Color entryColor = i != selectedIndex ?
                        new Color(0x00, 0x00, 0x00) :
                        new Color(0xFF, 0xD2, 0x00);
                // The selected row gets a solid black bar with yellow text; a hovered, unselected
                // row gets a border and a translucent yellow fill starting 4 pixels lower.
                if (i == selectedIndex)
                {
                    Int32 onscreenWidth = (Int32)entryDrawPos.X;
                    Int32 onscreenHeight = (Int32)entryDrawPos.Y + 2;
                    this.ScreenManager.drawmanager.Draw(Sprites.blank,
                        new Vector2(onscreenWidth, onscreenHeight),
                        Color.Black,
                        0f,
                        new Vector2(0, 0),
                        new Vector2(ENTRYWIDTH, ENTRYHEIGHT));
                } //if selected
                else
                    if (entryButtons[i].IsHovering)
                    {
                        //top persp
                        this.ScreenManager.drawmanager.DrawBorder(
                            (Int32)entryDrawPos.X, (Int32)entryDrawPos.Y + 4,
                            ENTRYWIDTH, ENTRYHEIGHT - 4,
                            Color.Black);
                        //solid color
                        this.ScreenManager.drawmanager.Draw(Sprites.blank,
                            entryDrawPos + new Vector2(0.0f, 4.0f),
                            new Color(0xFF, 0xD2, 0x00, 0x40),
                            0f,
                            new Vector2(0, 0),
                            new Vector2(ENTRYWIDTH, ENTRYHEIGHT - 4));
                    }
                    this.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018,
                        entries[i].Title,
                        entryDrawPos + new Vector2(4 + xOffset, 0),
                        entryColor,
                        0f,
                        TextAlign.leftTop,
                        0.6f);
            } //foreach button
        }


        }
}
