/*
 * Lists the profile folders as selectable rows and lets the player create, choose or delete a
 * profile. A new name is cleaned and checked against the list, then saved and made current at
 * once. Choosing reloads the profile from storage, makes it current, saves it and closes the
 * screen, which runs onDone. Deleting asks for confirmation in a YesNoPopup and refuses the
 * profile being played. Each create or delete rebuilds the rows through RefreshList, which
 * re-selects the current profile.
 */
using System;
using System.IO;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Making, choosing and deleting player profiles (each a folder in the settings folder with
    /// its campaign saves). The chosen profile becomes Constants.profileData and is saved, so the
    /// next start loads it. onDone runs when the screen closes.
    /// </summary>
    class ProfileManager : PanelScreen
    {
        const int WINDOWWIDTH = 500;
        const int WINDOWHEIGHT = 600;
        const int ROWHEIGHT = 30;
        /// <summary>
        /// Only the first 12 profiles get a row; later ones stay in profiles but cannot be selected
        /// here.
        /// </summary>
        const int MAXROWS = 12;
        const int COMICSLOTS = 32;

        private EventHandler<EventArgs> onDone;
        private string[] profiles;
        private MenuButton[] rows;
        private int selectedIndex = -1;
        /// <summary>
        /// Starts at 1 so the first click on a row never counts as a second click; OnClickRow sets
        /// it to 0 and UpdateInput advances it.
        /// </summary>
        private float clickTimer = 1f;

        public ProfileManager(EventHandler<EventArgs> onDone)
        {
            this.onDone = onDone;
            MenuButton newButton = new MenuButton(0, 0, 200, 44, OnClickNew);
            newButton.name = "New profile";
            MenuButton chooseButton = new MenuButton(0, 0, 200, 44, OnClickChoose);
            chooseButton.name = "Choose";
            chooseButton.SetTooltip("Play as the selected", "profile. [Enter]");
            MenuButton deleteButton = new MenuButton(0, 0, 200, 44, OnClickDelete);
            deleteButton.name = "Delete";
            deleteButton.SetTooltip("Delete the selected profile", "and its saves. [Del]");
            MenuButton doneButton = new MenuButton(0, 0, 200, 44, OnClickBack);
            doneButton.name = "Done";
            doneButton.SetTooltip("[Esc]");
            // PositionMenuItems addresses the buttons by index, so this order of new, choose,
            // delete, done must stay.
            menuButtons = new MenuButton[] { newButton, chooseButton, deleteButton, doneButton };
            RefreshList();
        }

        /// <summary>
        /// Rebuilds the rows from the profile folders and selects the current profile.
        /// </summary>
        void RefreshList()
        {
            profiles = StorageManager.GetProfileNames();
            int count = Math.Min(profiles.Length, MAXROWS);
            rows = new MenuButton[count];
            // Stays -1 when there is no current profile or it lies beyond the first MAXROWS;
            // Choose and Delete then refuse until a row is picked.
            selectedIndex = -1;
            for (int i = 0; i < count; i++)
            {
                rows[i] = new MenuButton(0, 0, WINDOWWIDTH - 60, ROWHEIGHT, OnClickRow);
                rows[i].name = profiles[i];
                // parameter1 carries the row index back to OnClickRow, which also indexes profiles
                // with it.
                rows[i].parameter1 = i;
                if (Constants.profileData != null && profiles[i] == Constants.profileData.name)
                    selectedIndex = i;
            }
            PositionMenuItems();
        }

        public override void PositionMenuItems()
        {
            Vector2 center = Helpers.GetScreenCenter();
            // With the 600-pixel window, rows start 210 pixels above the screen centre and step
            // down 30 pixels each.
            Vector2 top = center + new Vector2(0, -WINDOWHEIGHT / 2 + 90);
            for (int i = 0; i < rows.Length; i++)
                rows[i].SetPosition((int)top.X, (int)top.Y + i * ROWHEIGHT);
            // The four buttons form a 2x2 grid, 110 pixels either side of centre, and 180 and 240
            // pixels below it.
            menuButtons[0].SetPosition((int)center.X - 110, (int)center.Y + WINDOWHEIGHT / 2 - 120);
            menuButtons[1].SetPosition((int)center.X + 110, (int)center.Y + WINDOWHEIGHT / 2 - 120);
            menuButtons[2].SetPosition((int)center.X - 110, (int)center.Y + WINDOWHEIGHT / 2 - 60);
            menuButtons[3].SetPosition((int)center.X + 110, (int)center.Y + WINDOWHEIGHT / 2 - 60);
        }

        void OnClickRow(object sender, EventArgs e)
        {
            int i = ((MenuButton)sender).parameter1;
            // A second click on the same row soon after the first chooses it.
            if (i == selectedIndex && clickTimer < 1f)
            {
                OnClickChoose(null, null);
                return;
            }
            clickTimer = 0;
            selectedIndex = i;
            ScreenManager.audiomanager.PlaySound("clicktiny");
        }

        void OnClickNew(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new NameCustomizer("NEW PROFILE", OnNewProfileName, null));
        }

        void OnNewProfileName(object sender, GenericArgs e)
        {
            string name = e.string01;
            // The name becomes a folder name, so characters the file system rejects are removed
            // first; for example, "Ann?" becomes "Ann".
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c.ToString(), string.Empty);
            name = name.Trim();
            // The duplicate test ignores case, so "ann" clashes with an existing "Ann"; a name
            // left empty after stripping is refused the same way.
            if (name.Length <= 0 || Array.Exists(profiles, p => string.Compare(p, name, true) == 0))
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                ScreenManager.AddScreen(new Popup("PROFILE EXISTS", "A profile with that name already exists. Pick another name."));
                return;
            }
            ProfileData profile = new ProfileData();
            profile.name = name;
            // The stat arrays get one slot per Faction and Medal value, so they can be indexed by
            // those enums.
            profile.stat_kills = new int[Enum.GetValues(typeof(Faction)).Length];
            profile.stat_medals = new int[Enum.GetValues(typeof(Medal)).Length];
            profile.comicsUnlocked = new string[COMICSLOTS];
            StorageManager.SaveProfile(profile);
            // The new profile is current at once, and RefreshList then finds and selects its row,
            // but the screen stays open.
            Constants.profileData = profile;
            ScreenManager.audiomanager.PlaySound("signature");
            RefreshList();
        }

        void OnClickChoose(object sender, EventArgs e)
        {
            if (selectedIndex < 0)
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            // The profile is read again from storage by name rather than taken from any data
            // already held.
            ProfileData profile = StorageManager.LoadProfile(profiles[selectedIndex]);
            if (profile == null)
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                ScreenManager.AddScreen(new Popup("PROFILE ERROR", "This profile could not be read."));
                return;
            }
            Constants.profileData = profile;
            // Saving it makes it the latest profile, which the next start loads.
            StorageManager.SaveProfile(profile);
            ScreenManager.audiomanager.PlaySound("signature");
            ExitScreen();
        }

        void OnClickDelete(object sender, EventArgs e)
        {
            if (selectedIndex < 0)
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                return;
            }
            // The profile being played is refused here before any confirmation is asked.
            if (Constants.profileData != null && profiles[selectedIndex] == Constants.profileData.name)
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                ScreenManager.AddScreen(new Popup("PROFILE IN USE", "This is the profile you are playing. Choose another profile before deleting this one."));
                return;
            }
            // Nothing is removed yet; OnConfirmDelete is handed to the popup and does the
            // deletion.
            ScreenManager.AddScreen(new YesNoPopup("DELETE PROFILE", string.Format("Delete the profile \"{0}\" and all its saved campaigns?", profiles[selectedIndex]), null, OnConfirmDelete));
        }

        void OnConfirmDelete(object sender, EventArgs e)
        {
            // Checks the selection again and treats a false return from DeleteProfile as a
            // failure.
            if (selectedIndex < 0 || !StorageManager.DeleteProfile(profiles[selectedIndex]))
            {
                ScreenManager.audiomanager.PlaySound("clickerror");
                ScreenManager.AddScreen(new Popup("PROFILE ERROR", "The profile could not be deleted."));
            }
            else
                ScreenManager.audiomanager.PlaySound("minedelete");
            // The rows are rebuilt on success and on failure, which clears the selection unless
            // the remaining current profile is listed.
            RefreshList();
        }

        public override void ExitScreen()
        {
            base.ExitScreen();
            // onDone runs as soon as the fade-out starts, not when the screen is finally removed.
            if (onDone != null)
                onDone(this, EventArgs.Empty);
        }

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
            // Advances the double-click clock with Helpers.Transition over DOUBLECLICKTIMER;
            // OnClickRow treats any value below 1 as a second click.
            clickTimer = Helpers.Transition(elapsedTime, clickTimer, Constants.DOUBLECLICKTIMER);
            if (inputManager.PressEnter)
                OnClickChoose(null, null);
            if (inputManager.PressDelete)
                OnClickDelete(null, null);
            if (inputManager.PressUp && rows.Length > 0)
                selectedIndex = Math.Max(0, selectedIndex - 1);
            if (inputManager.PressDown && rows.Length > 0)
                selectedIndex = Math.Min(rows.Length - 1, selectedIndex + 1);
            for (int i = 0; i < rows.Length; i++)
                rows[i].UpdateInput(elapsedTime, inputManager);
            base.UpdateInput(elapsedTime, inputManager);
        }

        public override void Draw(float elapsedTime)
        {
            Vector2 offset = DrawPanel("PROFILES", WINDOWWIDTH, WINDOWHEIGHT);
            for (int i = 0; i < rows.Length; i++)
            {
                // The selected row gets a glow behind it, and the text turns UICOLOR under the
                // mouse.
                if (i == selectedIndex)
                    rows[i].DrawDebug(Constants.UI_BUTTONIDLEGLOW, offset);
                Color color = rows[i].IsHovering ? Constants.UICOLOR : Color.Black;
                string label = rows[i].name;
                // Only the drawn label gets the marker; rows[i].name keeps the plain profile name.
                if (Constants.profileData != null && label == Constants.profileData.name)
                    label += "  (current)";
                ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, label, new Vector2(rows[i].PositionX, rows[i].PositionY) + offset, color, 0, TextAlign.CenterCenter, 0.7f);
            }
            DrawButtonsAndTooltips(elapsedTime, offset);
        }
    }
}
