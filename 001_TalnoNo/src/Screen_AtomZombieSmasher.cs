/*
 * Two screens share this file. UpdateScreen runs a one-time version check on its first input tick.
 * When the server lists a newer version and the matching patcher exists, it asks the user whether
 * to update. It can then download the patcher asynchronously, with a progress bar and an Esc
 * cancel, close the window and start the patcher; every other path ends in SkipUpdate, which opens
 * the new-game or title screen. UploadManager lists local mods from the mods folder and greys out
 * names already in the server's mod list. The user picks a row by click, double-click or arrow
 * keys and uploads it, and scrolling moves the row buttons and switches off those outside the
 * visible box.
 */
using System;
using System.Collections.Generic;
using System.Net;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
	class UpdateScreen  : Screen
	{
        /// <summary>
        /// Kept as a field so the Esc handler in UpdateInput can cancel the download that
        /// DownloadPatcher started.
        /// </summary>
        private WebClient downloadClient;
        /// <summary>
        /// Both patcher fields are filled by IsNewVersionAvailable. The URL feeds DownloadPatcher,
        /// and the file name builds the local save path, the launch path and the title drawn under
        /// the progress bar.
        /// </summary>
        private string patcherFullPath;
        private string patcherFileName;
        /// <summary>
        /// Download fraction in 0..1, written by the progress handler and read by Draw.
        /// </summary>
        private float totalProgress;
        /// <summary>
        /// Seconds left before Esc-cancel is offered. UpdateInput counts it down while downloading
        /// and each progress event resets it to TIMEOUTMAX, so cancelling unlocks only after 10
        /// seconds pass with no progress report.
        /// </summary>
        private float timeoutTimer = TIMEOUTMAX; 
        /// <summary>
        /// Once set to true it is not reset, so the cancel prompt stays visible for the rest of the
        /// download.
        /// </summary>
        private bool canCancel = false;
        private const float TIMEOUTMAX = 10f;

		public UpdateScreen ()
		{
		}

        enum UpdateScreenState
        {
            dormant,
            downloading
        }

        /// <summary>
        /// Stays dormant until the user accepts the update; Draw and the Esc handling only act in
        /// the downloading state.
        /// </summary>
        UpdateScreenState updateScreenState = UpdateScreenState.dormant;

        /// <summary>
        /// Returns true only when the server's version is higher than Resources.version and the
        /// patcher file is reachable. It also shows the popup and fills both patcher fields before
        /// returning. The popup appears before the fields are set, which works because its buttons
        /// can only fire on a later frame.
        /// </summary>
        bool IsNewVersionAvailable()
        {
            string[] results = GetLatestVersionData();
            if (results == null || results.Length <= 0)
                return false;

            float newVersion = GetLatestVersionNumber(results);
            float currVersion = Resources.version;
                    
            // Plain float comparison of the first line of the server data, e.g. a server value of
            // 1.3 against a local 1.2 shows the popup.
            if (newVersion > currVersion)
            {
                // let's make sure the patcher is there first, before we tell the user there's a new version..
                if (!PatcherExistsOnServer(newVersion))
                    return false;

                DoUpdatePopup(results);
                patcherFullPath = GetPatcherFullPath(newVersion);
                patcherFileName = GetPatcherFilename(newVersion);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The URL is the fixed download folder plus the name from GetPatcherFilename, so both
        /// always name the same file.
        /// </summary>
        string GetPatcherFullPath(float versionNumber)
        {
            string filename = GetPatcherFilename(versionNumber);
            return string.Format("http://www.blendogames.example/files/{0}", filename);

        }
                
        /// <summary>
        /// Splits the version into major and minor parts for the file name. For example, 1.2f gives
        /// major 1 and the string "1.2", whose Version.Minor is 2, producing
        /// "atomzombiepatch_v1_2.exe". A whole number such as 2f prints as "2" with no dot, so
        /// minor falls back to 0 and gives "atomzombiepatch_v2_0.exe".
        /// </summary>
        string GetPatcherFilename(float versionNumber)
        {
            int major = (int)versionNumber;
            string versionString = versionNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
            float minor = versionString.Contains(".") ? new Version(versionString).Minor : 0;
            string filename = string.Format("atomzombiepatch_v{0}_{1}.exe", major, minor);
            return filename;
        }

        bool PatcherExistsOnServer(float versionNumber)
        {
            string fullpath = GetPatcherFullPath(versionNumber);
            return Helpers.FileExistsOnServer(fullpath);
        }

        /// <summary>
        /// Reads the first line as an invariant-culture number. An empty array or a parse failure
        /// returns the current version, and the caller's greater-than test then treats that as "no
        /// update".
        /// </summary>
        float GetLatestVersionNumber(string[] result)
        {
            if (result == null || result.Length <= 0)
                return Resources.version;

            try
            {
                return (float)Convert.ToDouble(result[0], System.Globalization.CultureInfo.InvariantCulture);
            }
            catch { }

            return Resources.version;
        }

        void DoUpdatePopup(string[] results)
        {
            string s = string.Empty;
            for (int i = 0; i < results.Length; i++)
            {
                if (i <= 0) // first line is version number
                    s += string.Format("Your version: v{0}\nNew version: v{1}\n\n", Resources.version, results[0]);
                else
                {
                    s += results[i];
                    s += Environment.NewLine;
                }
            }

            s += "\nDownload and install the update now?";
    
            YesNoPopup p = new YesNoPopup("NEW UPDATE AVAILABLE!", s, OnClickNo, OnClickYes);
            p.transitionOffTime = 0.1f;
            Assets.screenManager.AddScreen(p);
        }

        void OnClickNo(object sender, EventArgs e)
        {
            SkipUpdate();
        }

        void OnClickYes(object sender, EventArgs e)
        {
            DownloadPatcher();
        }

        /// <summary>
        /// Returns null when the network is unavailable or the download throws. Splitting on "\n"
        /// with RemoveEmptyEntries drops blank lines, so the version must sit on the first
        /// non-empty line.
        /// </summary>
        string[] GetLatestVersionData()
        {
            if (!Helpers.IsNetworkAvailable())
                return null;

            string dataPath = "http://www.blendogames.example/atomzombiesmasher/version.txt";

            string content = null;
            try
            {
                WebClient client = new WebClient();
                content = client.DownloadString(dataPath);
                string[] data = content.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                return data;
            }
            catch { }
            
            return null;
        }

        /// <summary>
        /// Makes the check in UpdateInput run on the first call only, even though the screen keeps
        /// receiving updates during a download.
        /// </summary>
        private bool hasChecked = false;
        /// <summary>
        /// Common exit for every non-install path: declining, demo mode, no update, Esc cancel and
        /// both network-error popups. A null profile starts a NewGameScreen with the default
        /// victory points and a modifier array of all false. Otherwise the loaded profile is stored
        /// globally before the title screen opens.
        /// </summary>
        public void SkipUpdate()
        {
            // turn on telemetry..
            TelemetryManager.Init(); 

            ExitScreen();

            ProfileData data = StorageManager.LoadLatestProfile();
            if (data == null) // there was no file (or file was corrupt)
            {
                // choose default game settings
                Screen ns = new NewGameScreen(Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS]);
                ScreenManager.AddScreen(ns);
            }
            else
            {
                Constants.profileData = data;
                Screen t = new TitleScreen();
                Assets.screenManager.AddScreen(t);
            }

        }

        /// <summary>
        /// The version check runs synchronously inside this first call, so that frame waits on the
        /// network requests.
        /// </summary>
        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            if (!hasChecked)
            {
                hasChecked = true;

                // skip when in demo mode..
                if (Helpers.isDemo)
                {
                    SkipUpdate();
                    return;
                }

                // With an update pending the screen stays open for the popup; otherwise it falls
                // through and skips straight on.
                if (IsNewVersionAvailable())
                    return;

                SkipUpdate(); 
            }

            if (updateScreenState == UpdateScreenState.downloading)
            {
                timeoutTimer -= elapsedTime;
                if (timeoutTimer <= 0f)
                    canCancel = true;

                // Esc works only after the inactivity timer unlocks it. CancelAsync raises the
                // completed event with Cancelled set, and the handler then returns early because
                // SkipUpdate already moved on here.
                if (inputManager.PressEsc && canCancel)
                {
                    try
                    {
                        if (downloadClient != null)
                            downloadClient.CancelAsync();
                    }
                    catch { }
                    SkipUpdate();
                }
            }

         
        }

        void OnPatchPopupDone(object sender, EventArgs e)
        {
            ScreenManager.App.Close();

            // need to open browser and tell them to update manually if the problem is being proble-matic
            Helpers.OpenBrowser("http://blendogames.example/atomzombiesmasher/help.htm#versions");
        }


        /* download patcher */
        void DownloadPatcher()
        {
            // Set before starting so Draw shows the progress panel right away.
            updateScreenState = UpdateScreenState.downloading;

            try
            {
                downloadClient = new WebClient();

                // The patcher is saved in the settings directory under its server file name;
                // OnPressInstall rebuilds this same path to launch it.
                string patchFullPath = System.IO.Path.Combine(StorageManager.GetSettingsDirectory(), patcherFileName);
                Uri uri = new Uri(patcherFullPath);
                // Handlers are attached before DownloadFileAsync so no progress or completion
                // event is missed.
                downloadClient.DownloadFileCompleted += client_DownloadFileCompleted;
                downloadClient.DownloadProgressChanged += client_DownloadFileProgress;
                downloadClient.DownloadFileAsync(uri, patchFullPath);
            }
            catch
            {
                // A setup failure shows the network error popup; closing it runs OnClickNo and so
                // SkipUpdate.
                Popup errorPopup = new Popup(Resources.networkproblemtitle, Resources.networkproblemtext);
                errorPopup.doneEvent += OnClickNo;
                Assets.screenManager.AddScreen(errorPopup);
                return;
            }
        }

        void client_DownloadFileProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            // Converts the 0–100 percentage to a fraction, e.g. 45 becomes 0.45, clamped in case
            // of out-of-range reports.
            totalProgress = Helpers.Clamp(e.ProgressPercentage / 100f, 0f, 1f);

            timeoutTimer = TIMEOUTMAX;
        }

        /// <summary>
        /// Outcome of the async download: a cancel is ignored, an error shows the network popup
        /// leading to SkipUpdate, and success shows a popup whose OK runs OnPressInstall.
        /// </summary>
        void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // the user cancelled the download and already moved on
            if (e != null && e.Cancelled)
                return;

            if (e != null && e.Error != null)
            {
                Popup errorPopup = new Popup(Resources.networkproblemtitle, Resources.networkproblemtext);
                errorPopup.doneEvent += OnClickNo;
                Assets.screenManager.AddScreen(errorPopup);
                return;
            }

            Popup p = new Popup("READY TO INSTALL PATCH", "Click OK to install the patch.");
            p.doneEvent += OnPressInstall;
            Assets.screenManager.AddScreen(p);
        }

        /// <summary>
        /// Closes the game window first and then starts the patcher. If starting fails, a WinForms
        /// dialog shows the downloaded path and offers one retry, and a second failure tells the
        /// user to run it by hand.
        /// </summary>
        void OnPressInstall(object sender, EventArgs e)
        {
            ScreenManager.App.Close();

            // try to run the patcher.. if it fails, tell the user to run it manually..
            string patcherPath = System.IO.Path.Combine(StorageManager.GetSettingsDirectory(), patcherFileName);
            
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = patcherPath;
                p.Start();
                return;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            string msg = string.Format("Patcher has been downloaded: {0}\n\nDo you want to run the patcher now?", patcherPath);
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(msg, "Patcher", System.Windows.Forms.MessageBoxButtons.YesNo);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = patcherPath;
                    p.Start();
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("There was a problem running the patcher.\n\nPlease close this window and manually run the patcher: {0}", patcherPath), "Patcher");
                }
            }
        }

        /* draw */
        public override void Draw(float elapsedTime)
        {
            // The screen draws nothing until a download has started.
            if (updateScreenState != UpdateScreenState.downloading)
                return;

            Vector2 center = Helpers.GetScreenCenter();

            int width = 400;
            int height = 200;
            int progressbarWidth = 350;
            int progressbarHeight = 16;

            // background
            Assets.screenManager.drawmanager.DrawPaper(center.X - width / 2, center.Y - height / 2, width, height, Constants.PAPERCOLOR);

            // title
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "DOWNLOADING PATCH", center + new Vector2(0, -80), new Color(0, 0, 0, 192), 0, TextAlign.CenterCenter, 0.6f);
            // patcherFileName was set by the successful version check, which is the only route
            // into the downloading state.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, patcherFileName.ToUpper(), center + new Vector2(0, -58), new Color(0, 0, 0, 128), 0, TextAlign.CenterCenter, 0.6f);


            // reload icon
            Assets.screenManager.drawmanager.Draw(Sprites.menu.reloadIcon, center + new Vector2(0, -20), new Color(0, 0, 0, 96), Constants.worldTimer * -8, 1);

            // progress bar
            Vector2 bartop = center + new Vector2(0, progressbarHeight);

            // progress bar background
            Assets.screenManager.drawmanager.Draw(Sprites.blank, bartop + new Vector2(-progressbarWidth / 2, -progressbarHeight / 2) + new Vector2(-1, -1), Color.Black, 0, new Vector2(0, 0), new Vector2(progressbarWidth + 2, progressbarHeight + 2));

            // Fill width is 350 times the fraction, drawn from the bar's left edge; e.g. 0.45
            // gives a fill about 157 pixels wide.
            if (totalProgress > 0)
            {
                // progress bar progress
                float w = (progressbarWidth) * totalProgress;
                Assets.screenManager.drawmanager.Draw(Sprites.blank, bartop + new Vector2(-progressbarWidth / 2, -progressbarHeight / 2), Constants.UICOLOR, 0, new Vector2(0, 0), new Vector2(w, progressbarHeight));
            }

            // Shown only once the inactivity timer has unlocked cancelling.
            if (canCancel)
            {
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, "Press ESC to cancel", center + new Vector2(0, 60), new Color(0, 0, 0, 96), 0, TextAlign.CenterCenter, 0.6f);
            }
        }

	}


    /// <summary>
    /// Modal screen for picking one local mod and uploading it. modButtons and modEntries are built
    /// side by side in Initialize, so index i in one always matches index i in the other.
    /// </summary>
    class UploadManager : Screen
    {
        /// <summary>
        /// Window size in pixels; each mod row is BUTTONHEIGHT pixels tall.
        /// </summary>
        const int HEIGHT = 720;
        const int WIDTH = 460;
        const int BUTTONHEIGHT = 22;
        const int BUTTONWIDTH = 400;
        const int BUFFERSPACE = 30;

        MenuButton[] modButtons;
        MenuButton[] menuButtons;
        ModEntry[] modEntries;

        /// <summary>
        /// Called with null arguments from ExitScreen so the opening screen learns this one closed.
        /// </summary>
        private EventHandler<EventArgs> onDoneEvent;

        string modFolder;
        
        /// <summary>
        /// Places the two menu buttons near the window bottom, at center.Y + 320 but no lower than
        /// VideoHeight - 30. For a 720-pixel display that gives 680; for 600 it gives min(570, 620)
        /// = 570.
        /// </summary>
        public UploadManager(EventHandler<EventArgs> doneevent)
        {
            transitionOffTime = 0.15f;
            onDoneEvent = doneevent;
            
            Assets.screenManager.audiomanager.PlaySound("whoosh");

            Point center;
            Vector2 v;

            v = getScreenCenter();
            center = new Point((int)v.X, (int)getScreenCenter().Y);
                    
            int buttonHeight = center.Y + 360 - 40;
            buttonHeight = Math.Min(Constants.optionsData.VideoHeight - BUFFERSPACE, buttonHeight);

            // Back sits left of centre and Upload right of it (centre x minus 135, centre x plus
            // 75); the tooltips name the Esc and Enter shortcuts UpdateInput handles.
            MenuButton backButton = new MenuButton(center.X - (130 / 2) - 70, buttonHeight, 130, 50, OnClickDone);
            backButton.name = "BACK";
            backButton.SetTooltip(new string[] { "[Esc]" });

            MenuButton jumpButton = new MenuButton(center.X + (250 / 2) - 50, buttonHeight, 250, 50, OnClickUpload);
            jumpButton.name = "UPLOAD MOD";
            jumpButton.SetTooltip(new string[] { "Upload and share your mod on the", "blendogames.example servers. [Enter]" });

            menuButtons = new MenuButton[] { jumpButton, backButton };

            // Shown at the bottom of the left text column so users know where to put mods.
            modFolder = System.IO.Path.Combine(StorageManager.GetSettingsDirectory(), StorageManager.MODDIR);
        }

        /// <summary>
        /// clickTimer is reset to 0 on each row click and moved toward 1 in UpdateInput.
        /// selectedIndex -1 means nothing is selected.
        /// </summary>
        float clickTimer = 1f;
        int selectedIndex = -1;
        /// <summary>
        /// Every row button shares this handler, so the clicked row is found by hover. A second
        /// click on the already-selected row before clickTimer reaches 1 counts as a double-click
        /// and uploads.
        /// </summary>
        void OnClickMod(object sender, EventArgs e)
        {
            int i = GetHoverFile();
            if (i < 0)
                return;

            // can double click the mod name to upload it..
            if (selectedIndex == i && clickTimer < 1f)
            {
                OnClickUpload(null, null);

                return;
            }

            clickTimer = 0;
            Assets.screenManager.audiomanager.PlaySound("clicktiny");
            selectedIndex = i;
        }

        /// <summary>
        /// Checks run in order: a selection exists, the network is up, the name isn't already on
        /// the server, and the name isn't one of the example names. Only then does it upload. After
        /// success it reloads the server flags so the new mod greys out.
        /// </summary>
        void OnClickUpload(object sender, EventArgs e)
        {
            // make sure internet works..

            if (selectedIndex < 0)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup(Resources.nomodselecttitle, Resources.nomodselecttext));
                return;
            }

            if (!Helpers.IsNetworkAvailable())
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                Assets.screenManager.AddScreen(new Popup(Resources.networkproblemtitle, Resources.networkproblemtext));
                return;
            }

            //check if mod with the same name is already on the server..
            string modname = modEntries[selectedIndex].name;
            // If the server list can't be fetched this returns false, leaving the final say to
            // Helpers.UploadMod.
            if (CheckIfModOnServer(modname))
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                string message = string.Format("A mod named \"{0}\" already exists on the server.\n\nChange the MODNAME in your mod's manifest.txt file.", modname);
                Popup popup = new Popup("MOD ALREADY EXISTS", message);
                popup.transitionOnTime = 0.1f;
                popup.transitionOffTime = 0.1f;
                Assets.screenManager.AddScreen(popup);
                return;
            }

            // The upload sends the mod-data file inside the selected mod's folder, not the folder
            // itself.
            string modFullPath = System.IO.Path.Combine(modEntries[selectedIndex].fullPath, StorageManager.MODFILE);

            // Case-insensitive match, so "Example Mod" or "EXAMPLE_MOD" is also refused.
            if (String.Compare(modname, "example mod", true) == 0 || String.Compare(modname, "example_mod", true) == 0)
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                string message = string.Format("There was a problem uploading your mod.", modname);
                Popup popup = new Popup("UPLOAD ERROR", message);
                popup.transitionOnTime = 0.1f;
                popup.transitionOffTime = 0.1f;
                Assets.screenManager.AddScreen(popup);
                return;
            }

            if (Helpers.UploadMod(modEntries[selectedIndex].name, modFullPath))
            {
                Assets.screenManager.audiomanager.PlaySound("elephantready");
                string message = string.Format("Your mod \"{0}\" is now available on the blendogames.example servers.", modEntries[selectedIndex].name);
                Assets.screenManager.AddScreen(new Popup("MOD UPLOADED!", message));
                GenerateServerData();
            }
            else
            {
                Assets.screenManager.audiomanager.PlaySound("clickerror");
                string message = string.Format("There was a problem uploading your mod \"{0}\".", modEntries[selectedIndex].name);
                Assets.screenManager.AddScreen(new Popup("UPLOAD ERROR", message));
            }
        }

        void OnClickDone(object sender, EventArgs e)
        {
            ExitScreen();
        }

        void NoModSelected()
        {
            Assets.screenManager.audiomanager.PlaySound("clickerror");
            Assets.screenManager.AddScreen(new Popup(Resources.nomodselecttitle, Resources.nomodselecttext));
        }
        
        /// <summary>
        /// Returns null when offline or when the download throws; otherwise the reply is turned
        /// into names by Helpers.ParseServerModList.
        /// </summary>
        string[] GetServerMods()
        {
            if (!Helpers.IsNetworkAvailable())
                return null;

            string dataPath = "http://blendogames.example/atomzombiesmasher/modlist.php";
            string content = null;

            Uri websiteUri = new Uri(dataPath);
            try
            {
                WebClient client = new WebClient();
                content = client.DownloadString(websiteUri);
            }
            catch { return null; }

            return Helpers.ParseServerModList(content);
        }

        /// <summary>
        /// Builds one row per mod folder whose data file loads and has a non-empty name. Skipped
        /// folders don't use up a row, so offset and both lists stay in step. The Y given to each
        /// button is provisional, because InitializeListPosition sets every row's final position.
        /// </summary>
        public override void Initialize()
        {
            
            string[] results = StorageManager.GetModArray();

            Vector2 startpos = getScreenCenter() + new Vector2(-WIDTH/2,-HEIGHT/2) + new Vector2(30, 30);

            List<MenuButton> menuItems = new List<MenuButton>();
            List<ModEntry> entries = new List<ModEntry>();

            int offset = 0;
            for (int i = 0; i < results.Length; i++)
            {
                string manifest, name, description;
                if (!Helpers.LoadModDataFile(results[i], out manifest, out name, out description))
                    continue;

                if (string.IsNullOrEmpty(name))
                    continue;



                // MenuButton positions are centres (Draw subtracts half the width), so adding half
                // the width puts the row's left edge at startpos.X.
                int BUTTONX = BUTTONWIDTH / 2;

                MenuButton button = new MenuButton((int)startpos.X + BUTTONX, (int)startpos.Y + offset * BUTTONHEIGHT, BUTTONWIDTH, BUTTONHEIGHT, OnClickMod);

                // The value read into manifest is stored as the author; empty author or
                // description fields get placeholder text so the popup and row never show blanks.
                if (string.IsNullOrEmpty(manifest))
                    manifest = "<Unknown author>";
                if (string.IsNullOrEmpty(description))
                    description = "<No description>";

                ModEntry modEntry = new ModEntry();
                modEntry.name = name;
                modEntry.SetNameDisplay(220);
                modEntry.author = manifest;
                modEntry.SetAuthorDisplay(135);
                modEntry.description = description;
                modEntry.fullPath = results[i];
                entries.Add(modEntry);

                menuItems.Add(button);

                offset++;
            }

            modButtons = menuItems.ToArray();
            modEntries = entries.ToArray();


            // check our local mods against server's mods...
            GenerateServerData();

            InitializeListPosition();
        }

        bool CheckIfModOnServer(string localModName)
        {
            string[] modsOnServer = GetServerMods();
            if (modsOnServer == null)
                return false;

            return ModAlreadyExists(modsOnServer, localModName);
        }

        /// <summary>
        /// Sets existsOnServer for every entry. With no entries, or when the server list can't be
        /// fetched, the flags stay as they were.
        /// </summary>
        void GenerateServerData()
        {
            if (modEntries == null || modEntries.Length <= 0)
                return;

            string[] modsOnServer = GetServerMods();
            if (modsOnServer == null)
                return;

            // save array of bools for each of our local mod results 
            for (int i = 0; i < modEntries.Length; i++)
            {
                modEntries[i].existsOnServer = ModAlreadyExists(modsOnServer, modEntries[i].name);
            }
        }

        /// <summary>
        /// string.Compare here is case-sensitive, so "My Mod" and "my mod" count as different mods.
        /// </summary>
        bool ModAlreadyExists(string[] modsOnServer, string localModName)
        {
            for (int i = 0; i < modsOnServer.Length; i++)
            {
                if (string.Compare(modsOnServer[i], localModName) == 0)
                    return true;
            }

            return false;
        }

        int listoffset = 0;


        // find out if we're hovering over any of our file list buttons
        int GetHoverFile()
        {
            for (int i = 0; i < modButtons.Length; i++)
            {
                if (modButtons[i].IsHovering)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Invokes the done callback before playing the sound and handing off to the base
        /// ExitScreen.
        /// </summary>
        public override void ExitScreen()
        {
            if (onDoneEvent != null)
            {
                onDoneEvent(null, null);
            }
            Assets.screenManager.audiomanager.PlaySound("whoosh");

            base.ExitScreen();
        }


        /// <summary>
        /// Spacebar action: shows the selected mod's author and description, and does nothing when
        /// no row is selected.
        /// </summary>
        void ShowPopup(object sender, EventArgs e)
        {
            if (selectedIndex < 0)
                return;

            Assets.screenManager.audiomanager.PlaySound("cashbeep");

            string s = string.Format("Author: {0}\n\nDescription:\n{1}", modEntries[selectedIndex].author, modEntries[selectedIndex].description);

            Popup p = new Popup(modEntries[selectedIndex].name, s, 800);

            Assets.screenManager.AddScreen(p);
        }

        /// <summary>
        /// Page keys scroll 20 rows, the mouse wheel 1, and Home/End pass
        /// int.MinValue/int.MaxValue, which ScrollList clamps. Only active rows get input, so rows
        /// scrolled outside the box can't be clicked.
        /// </summary>
        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            clickTimer = Helpers.Transition(elapsedTime, clickTimer, Constants.DOUBLECLICKTIMER);
            
            if (inputManager.PressEnter)
                OnClickUpload(null, null);
            
            if (inputManager.PressSpacebar)
                ShowPopup(null, null);
            
            if (inputManager.PressEsc)
                OnClickDone(null, null);

            if (inputManager.PressUp)
                PressArrowKey(-1);

            if (inputManager.PressDown)
                PressArrowKey(1);

            if (inputManager.PressPgdn)
                ScrollList(20);

            if (inputManager.PressPgup)
                ScrollList(-20);

            if (inputManager.MouseWheelDown)
                ScrollList(1);

            if (inputManager.MouseWheelUp)
                ScrollList(-1);

            if (inputManager.PressEnd)
                ScrollList(int.MaxValue);

            if (inputManager.PressHome)
                ScrollList(int.MinValue);

            for (int i = 0; i < modButtons.Length; i++)
            {
                if (!modButtons[i].active)
                    continue;

                modButtons[i].UpdateInput(elapsedTime, inputManager);
            }

            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].UpdateInput(elapsedTime, inputManager);
            }
        }


        /// <summary>
        /// Moves the selection one row and stops at both ends. From no selection, either direction
        /// picks row 0. It doesn't scroll the list to follow the selection.
        /// </summary>
        void PressArrowKey(int dir)
        {
            if (modButtons == null || modButtons.Length <= 0)
            {
                selectedIndex = -1;
                return;
            }

            Assets.screenManager.audiomanager.PlaySound("clicktiny");
            
            if (dir < 0)
            {
                if (selectedIndex >= 1)
                    selectedIndex--;

                if (selectedIndex < 0)
                    selectedIndex = 0;
            }

            if (dir > 0)
            {
                if (selectedIndex < modButtons.Length - 1)
                    selectedIndex++;
            }
        }


        /// <summary>
        /// 620 pixels: the visible height of the mod list box.
        /// </summary>
        int BOXHEIGHT { get { return HEIGHT-100; } }

        void InitializeListPosition()
        {
            // Index -1 makes UpdateListPosition shift the rows down by 22 - 11 = 11 pixels, so the
            // first row sits 11 pixels below the box top.
            UpdateListPosition(-1 );
        }

        Vector2 GetListTop()
        {
            // Same top-left as the box drawn in Draw, but not allowed above y = 15. For a
            // 720-pixel display it is 360 - 360 + 30 = 30.
            Vector2 listtop = Helpers.GetScreenCenter() + new Vector2(-WIDTH / 2, -HEIGHT / 2) + new Vector2(30, 30);
            
            listtop.Y = Math.Max(listtop.Y, 15);

            return listtop;
        }

        /// <summary>
        /// Puts row 0 at top - (22 * index + 11) and each next row 22 pixels lower. A row stays
        /// active only when its Y lies between the top and top + 609. For index 2 the rows fall at
        /// top-55, top-33 and top-11 (inactive), then top+11, the first active one.
        /// </summary>
        void UpdateListPosition(int index)
        {
            // scroll the list up/down
            Vector2 listtop = GetListTop();
            listtop.Y -= (BUTTONHEIGHT * index + 11);

            int topbuttonheight = (int)GetListTop().Y;
            for (int i = 0; i < modButtons.Length; i++)
            {
                modButtons[i].SetPosition(modButtons[i].PositionX, (int)listtop.Y);
                listtop.Y += BUTTONHEIGHT;

                // if it's out of the mask, disable button..
                if (modButtons[i].PositionY < topbuttonheight)
                    modButtons[i].active = false;
                else if (modButtons[i].PositionY > topbuttonheight + BOXHEIGHT - 11 )
                    modButtons[i].active = false;
                else
                    modButtons[i].active = true;
            }
        }

        void ScrollList(int dir)
        {

            // Done in long so adding int.MaxValue or int.MinValue from End/Home can't overflow
            // before clamping.
            long newOffset = (long)listoffset + dir;

            if (newOffset < -1)
                newOffset = -1;

            // Rows that fit: 620 / 22 is 28 in integer division, times 0.99 is 27.72, truncated to
            // 27.
            int shown = (int)(BOXHEIGHT / BUTTONHEIGHT * 0.99f);

            // The offset is capped so the last row stays in view, e.g. 40 mods allow at most 13.
            // With fewer rows than fit the cap goes below -1, and the next check pulls it back to
            // -1, so short lists never scroll.
            if (newOffset > modButtons.Length - shown)
                newOffset = modButtons.Length - shown;

            if (newOffset < -1)
                newOffset = -1;

            listoffset = (int)newOffset;

            UpdateListPosition(listoffset);

        }

		Vector2 getScreenCenter()
		{
			// Keeps the window centre at x = 774 or more, e.g. 774 on a 1280-wide display and 960
			// on a 1920-wide one.
			float centerX = Math.Max (Constants.optionsData.VideoWidth / 2, 774);
			return new Vector2 (centerX, (int)(Constants.optionsData.VideoHeight / 2));
		}

        public override void Draw(float elapsedTime)
        {
            /* fade background, make window slide in from the right of screen */
            Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 224), Transition));
           
            Vector2 center = getScreenCenter();
            Vector2 transPos = new Vector2(0f, 0f);
            // At the start of the transition the window is pushed right by the distance from its
            // left edge to the screen edge, then PopLerp brings it to rest at 0.
            transPos.X += Helpers.PopLerp(Constants.optionsData.VideoWidth - (center.X - WIDTH / 2), -40f, 0f, Transition);
            center.X += transPos.X;
            
            Assets.screenManager.drawmanager.DrawPaper(center.X - WIDTH / 2, center.Y - HEIGHT / 2, WIDTH, HEIGHT, Constants.PAPERCOLOR);
                  
            // box
            Vector2 boxtop_nooffset = getScreenCenter() + new Vector2(-WIDTH / 2, -HEIGHT / 2) + new Vector2(30, 30);
            // Rows are drawn from their stored positions plus transPos, so they slide in together
            // with the box.
            Vector2 boxtop = boxtop_nooffset + transPos;

            Assets.screenManager.drawmanager.Draw(Sprites.blank, boxtop + new Vector2(-1, -1), Color.Black, 0, new Vector2(0, 0), new Vector2(BUTTONWIDTH + 2, BOXHEIGHT + 2));
            Assets.screenManager.drawmanager.Draw(Sprites.blank, boxtop, Color.White, 0, new Vector2(0, 0), new Vector2(BUTTONWIDTH, BOXHEIGHT));
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "SELECT MOD TO UPLOAD:", boxtop + new Vector2(0, -25), new Color(0, 0, 0, 128), 0, TextAlign.leftTop, 0.6f);

            for (int i = 0; i < modButtons.Length; i++)
            {
                if (!modButtons[i].active)
                    continue;

                // Colour rules: hover glows, server-known rows are grey, and the selected row gets
                // a filled highlight and its own text colour, tinted differently when already on
                // the server.
                bool isOnServer = false;
                if (modEntries[i].existsOnServer)
                    isOnServer = true;
                   
                float offset = 0;

                // highlight color
                Color textcolor;
                textcolor = modButtons[i].IsHovering ? Constants.UI_BUTTONIDLEGLOW : Color.Black;
                
                if (isOnServer)
                    textcolor = new Color(180, 180, 180);

                // highlight color if selected
                if (selectedIndex == i)
                {
                    modButtons[i].DrawDebug(isOnServer ? new Color(212, 212, 212) : Constants.UI_BUTTONIDLEGLOW, transPos);
                    textcolor = isOnServer ? new Color(180, 160, 90) : Constants.UICOLOR;
                }
     

                if (modButtons[i].IsHovering)
                    offset = 12;

                // Text starts 5 pixels in from the row's left edge. Hovering nudges only the name
                // 12 pixels right, and the author column is fixed 240 pixels in.
                Vector2 offsetPos = new Vector2(modButtons[i].PositionX - modButtons[i].Width / 2 + 5, modButtons[i].PositionY - modButtons[i].Height / 2) + transPos;

                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, modEntries[i].nameDisplay, offsetPos + new Vector2(0 + offset, 0), textcolor, 0, TextAlign.leftTop, 0.6f);

                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, modEntries[i].authorDisplay, offsetPos + new Vector2(240, 0), textcolor, 0, TextAlign.leftTop, 0.6f);
            }

            // Waits for the slide-in to finish so the message doesn't appear at a moving position.
            if (Transition >= 1f)
            {
                // no mods found message
                if (modButtons == null || modButtons.Length <= 0)
                {
                    Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo036, "No mods found.", boxtop + new Vector2(200, 288), Color.Black, 0, TextAlign.CenterCenter, 1.2f);
                }
            }

            // draw buttons
            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].Draw(transPos, 1f);
            }

            // draw tooltips (last so they show up over the buttons)
            if (Transition >= 1f)
            {
                // Tooltips are drawn after all buttons so they stay on top.
                for (int i = 0; i < menuButtons.Length; i++)
                {
                    menuButtons[i].DrawTooltip();
                }
            }

            // The left-hand text column slides in from off-screen, and its top is kept at least 30
            // pixels from the screen edge.
            Vector2 logotop = new Vector2(40, Constants.optionsData.VideoHeight / 2 - HEIGHT / 2);

            logotop.X += Helpers.PopLerp(-300, 50, 0, Transition);
            logotop.Y = Math.Max(logotop.Y, 30);

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette036, "Mod Upload", logotop, Constants.UICOLOR, 0, TextAlign.leftTop, 1.2f);
            logotop.Y += 40;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, "Share your mod with the world", logotop, Constants.UICOLOR, 0, TextAlign.leftTop, 0.6f);

            logotop.Y += 60;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, "Upload your mod to the Teltavel Games servers,", logotop, Color.White, 0, TextAlign.leftTop, 0.6f);
            logotop.Y += 20;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, "where it will be made available for everyone", logotop, Color.White, 0, TextAlign.leftTop, 0.6f);
            logotop.Y += 20;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, "to download and play. Make, share, be merry.", logotop, Color.White, 0, TextAlign.leftTop, 0.6f);

            logotop.Y += 70;
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, "Mods folder:", logotop, Constants.UICOLOR, 0, TextAlign.leftTop, 0.6f);
            logotop.Y += 20;
            // The folder path is drawn twice, the dark copy offset by one pixel to act as a
            // shadow.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, modFolder, logotop + new Vector2(1, 1), Color.Black, 0, TextAlign.leftTop, 0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, modFolder, logotop, new Color(192, 212, 192), 0, TextAlign.leftTop, 0.6f);
            
        }
    }
}
