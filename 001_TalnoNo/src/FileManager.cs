/*
 * Shows the current profile's campaign save files in a scrollable, sortable list and lets the
 * player select, load, rename, delete or inspect one. The constructor fills the rows from disk
 * through PopulateFileButtons and builds a fixed array of menu buttons; Draw depends on their
 * order. Each frame UpdateInput forwards input to the rows and buttons and maps keys and the mouse
 * wheel onto the same click handlers. The rows, the selected row's index and the scroll offset are
 * shared by every handler. Handlers that find the disk out of step with the list rebuild it
 * through PopulateFileButtons.
 */
using System;
using System.IO;
using SFML.Audio;
using SFML.Graphics;

namespace TalnoNo
{
    class FileManager : Screen
    {
		/// <summary>
		/// Row height in pixels. Draw also uses it as the line spacing between the two header
		/// strings.
		/// </summary>
		private const int FILEHEIGHT = 22;
		private const int FILEWIDTH = 550;
		private const int FILEWINDOWHEIGHT = 650;
		/// <summary>
		/// Used both as the paper margin around the window in Draw and as a row-count threshold in
		/// the mouse-wheel scroll limit.
		/// </summary>
		private const int PAPERBUFFER = 20;
		private const int BUTTONWIDTH = 150;
		
		/// <summary>
		/// One row per save file, or null when the profile has no saves; most code checks for null
		/// before using it.
		/// </summary>
		private FileButton[] fileButtons;
		private MenuButton[] menuButtons;
		
		/// <summary>
		/// Index into fileButtons, or -1 for no selection. It is an index rather than a file, so
		/// re-sorting the array makes it point at whichever file now sits at that position.
		/// </summary>
		private int selectedFile = -1;
		/// <summary>
		/// Starts at 1 so the first click can't count as a double-click. OnClickFile resets it to
		/// 0, and UpdateInput advances it through Helpers.Transition using
		/// Constants.DOUBLECLICKTIMER.
		/// </summary>
		private float clickTimer = 1f;
		private EventHandler<EventArgs> onDoneFileManager;
		
		/// <summary>
		/// Zero or negative, and changed in steps of 10 rows; -scrollIndex is the index of the
		/// first row Draw shows.
		/// </summary>
		private int scrollIndex = 0;
		/// <summary>
		/// Each flag flips on every click of its column header, so clicks alternate between
		/// descending and ascending order.
		/// </summary>
		private bool nameReverse, dateReverse;
		
		private static Comparison<FileButton> byName =
			(FileButton user1, FileButton user2) => user1.name.CompareTo(user2.name);
		private static Comparison<FileButton> byDate =
			(FileButton user1, FileButton user2) => user1.datetime.CompareTo(user2.datetime);
		
		public FileManager(EventHandler<EventArgs> doneEvent)
        {
			this.onDoneFileManager = doneEvent;

			PopulateFileButtons();

			//--------------------    
			//  BUTTONS
			
			Vector2 origin = Helpers.GetScreenCenter();
			
			// Load, rename and done stack 60 px apart to the right of the file window. With a
			// screen centre at y=540 they land at 490, 550 and 610.
			origin.X += 365;
			origin.Y -= 50;
			MenuButton loadButton = new MenuButton(
				(int)origin.X,
				(int)origin.Y,
				BUTTONWIDTH,
				50,
				OnClickLoad);
			loadButton.name = "LOAD";
			
			origin.Y += 60;
			MenuButton renameButton = new MenuButton(
				(int)origin.X,
				(int)origin.Y,
				BUTTONWIDTH,
				50,
				OnClickRename);
			renameButton.name = "RENAME";
			
			origin.Y += 60;
			MenuButton doneButton = new MenuButton(
				(int)origin.X,
				(int)origin.Y,
				BUTTONWIDTH,
				50,
				OnClickDone);
			doneButton.name = "DONE";
			
			
			// Info and delete sit 232 px below the done button, clamped to 30 px above the bottom
			// edge so that short screens don't push them off.
			origin.Y += 232;
			MenuButton infoButton = new MenuButton(
				(int)origin.X - 50,
				(int)Math.Min(origin.Y, Constants.optionsData.VideoHeight - 30),
				50,
				50,
				OnClickInfo);
			infoButton.SetTooltip(new string[] {
				"Get file info.",
				"[Spacebar]",
			});
			
			MenuButton deleteButton = new MenuButton(
				(int)origin.X + 10,
				(int)Math.Min(origin.Y, Constants.optionsData.VideoHeight - 30),
				50,
				50,
				OnClickDelete);
			deleteButton.SetTooltip(new string[] {
				"Delete. [Del]",
			});
			
			
			const int CENTERWINDOW = 275;
			const int COLUMNHEIGHT = 30;
			// The two sort headers sit 17 px above the top edge of the file window and are drawn
			// as text labels rather than buttons.
			MenuButton sortByName = new MenuButton(
				(Constants.optionsData.VideoWidth / 2) - CENTERWINDOW + 60,
				(Constants.optionsData.VideoHeight / 2) - (FILEWINDOWHEIGHT / 2) - 17,
				120,
				COLUMNHEIGHT,
				OnSortByName);
			sortByName.name = "NAME";
			sortByName.SetTooltip(new string[] { "Sort by name." });
			
			MenuButton sortByDate = new MenuButton(
				(Constants.optionsData.VideoWidth / 2) + CENTERWINDOW - 119,
				(Constants.optionsData.VideoHeight / 2) - (FILEWINDOWHEIGHT / 2) - 17,
				120,
				COLUMNHEIGHT,
				OnSortByDate);
			sortByDate.name = "DATE";
			sortByDate.SetTooltip(new string[] { "Sort by date." });
			
			// Draw relies on this order: index 0 gets the question icon, index 1 the trash icon,
			// and indices 5 and up are drawn as column-header text.
			this.menuButtons = new MenuButton[] {
				infoButton,
				deleteButton,
				loadButton,
				renameButton,
				doneButton,
				sortByName,
				sortByDate,
			};
			
			Assets.screenManager.audiomanager.PlaySound("whoosh");
		}
		
		/// <summary>
		/// Array.Sort is ascending and the flag is flipped first, so the first click reverses into
		/// descending order and the second gives ascending. Rows are re-laid from the top and the
		/// scroll resets to match.
		/// </summary>
		private void OnSortByName(object sender, EventArgs e)
		{
			if (fileButtons == null || fileButtons.Length <= 0) {
				Assets.screenManager.audiomanager.PlaySound("minedelete");
				return;
			}
			
			Array.Sort<FileButton>(fileButtons, byName);
			nameReverse = !nameReverse;
			if (nameReverse) { Array.Reverse(fileButtons); }
			scrollIndex = 0;
			PositionMenuItems();
		}
		/// <summary>
		/// Same toggle as the name sort, but it compares the stored DateTime values rather than the
		/// displayed date and time strings.
		/// </summary>
		private void OnSortByDate(object sender, EventArgs e)
		{
			if (fileButtons == null || fileButtons.Length <= 0) {
				Assets.screenManager.audiomanager.PlaySound("minedelete");
				return;
			}
			
			Array.Sort<FileButton>(fileButtons, byDate);
			dateReverse = !dateReverse;
			if (dateReverse) { Array.Reverse(fileButtons); }
			scrollIndex = 0;
			PositionMenuItems();
		}

		public override void ExitScreen()
		{
			// The owner is notified with null sender and args before the base screen exit runs.
			if (onDoneFileManager != null) {
				onDoneFileManager(null, null);
			}
			base.ExitScreen();
		}

		/// <summary>
		/// Rebuilds every row from the files on disk. It replaces the whole array and leaves
		/// selectedFile as an index, which is clamped at the end.
		/// </summary>
		private void PopulateFileButtons()
		{
			string[] data = StorageManager.GetCampaignArray(Constants.profileData.name);
			
			if (data == null || data.Length <= 0) {
				fileButtons = null;
				selectedFile = -1;
				return;
			}
			else {
				fileButtons = new FileButton[data.Length];
			}
			
			// These arrays are all derived from the same path list and are read by the same index
			// i, so each is assumed to have one entry per file.
			string[] dates = StorageManager.GetFileDates(data);
			string[] times = StorageManager.GetFileTimes(data);
			string[] cleanNames = StorageManager.GetCleanCampaignNames(data, Constants.profileData.name);
			string[] completions = GetCompletionArray(data);
			DateTime[] datetimes = StorageManager.GetFileDateTime(data);
			
			for (int i = 0; i != data.Length; i++) {
				
				// A file whose cleaned name is empty still gets a row, with a placeholder name, so
				// it stays visible and can be deleted.
				if (string.IsNullOrEmpty(cleanNames[i])) {
					cleanNames[i] = "< bad file >";
				}
				
				FileButton fileButton = new FileButton(
					0, 0,
					FILEWIDTH, FILEHEIGHT,
					OnClickFile);
				
				fileButton.name = cleanNames[i];
				fileButton.date = dates[i];
				fileButton.time = times[i];
				fileButton.fullpath = data[i];
				fileButton.completionAmount = completions[i];
				fileButton.datetime = datetimes[i];
				fileButtons[i] = fileButton;
			}
			
			// Rows are created at (0,0) and only get their real stacked positions here.
			PositionMenuItems();
			
			//Keep the selection valid after files have been deleted.
			if (fileButtons.Length <= 0) {
				selectedFile = -1;
			}
			else if (selectedFile > fileButtons.Length - 1) {
				// Example: with five files and the last (index 4) selected, deleting it leaves
				// four rows and the selection moves to index 3.
				selectedFile = fileButtons.Length - 1;
			}
		}
		
		/// <summary>
		/// Loads every save fully to work out its progress text, so its cost grows with the number
		/// and size of files.
		/// </summary>
		private string[] GetCompletionArray(string[] saveFiles)
		{
			if (saveFiles == null) { return null; }
			if (saveFiles.Length <= 0) { return null; }
			
			string[] completions = new string[saveFiles.Length];
			
			for (int i = 0; i != saveFiles.Length; i++) {
				
				CampaignData campaignData = StorageManager.LoadCampaignData(saveFiles[i]);
				if (campaignData == null) {
					completions[i] = "-";
					continue;
				}
				
				int max = campaignData.player.MaxVictoryPoints;
				int human = campaignData.player.HumanScore;
				// Integer truncation: a human score of 37 out of 120 gives 30.83, shown as "30%".
				int percent = (int)(100f * ((float)human / (float)max));
				completions[i] = string.Format("{0}%", percent);
			}
			
			return completions;
		}
		
		private void OnClickFile(object sender, EventArgs e)
		{
			int hoverFile = GetHoverFile();
			if (hoverFile < 0) { return; }
			
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			// A second click on the same row before clickTimer climbs back to 1 loads that file.
			// The timer and selection are then reset as for any click.
			if (selectedFile == hoverFile && clickTimer < 1f)
				OnClickLoad(null, null);
			clickTimer = 0;
			selectedFile = hoverFile;
		}
		private void OnClickRename(object sender, EventArgs e)
		{
			if (selectedFile < 0) {
				OnNoFileSelected();
				return;
			}
			
			// The path is rebuilt from the profile folder and the displayed name, not taken from
			// the row's stored fullpath, so a missing file is reported before the rename prompt
			// opens.
			string path = Path.Combine(
				Path.Combine(StorageManager.GetSettingsDirectory(), StorageManager.PROFILEDIR),
				Constants.profileData.name);
			
			string absolutePath = Path.Combine(path, this.fileButtons[selectedFile].name + StorageManager.SAVESUFFIX);
			if (File.Exists(absolutePath) == false) {
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				string message = string.Format("Couldn't find file: \n{0}", absolutePath);
				Assets.screenManager.AddScreen(new Popup("FILE ERROR", message));
				return;
			}
			
			Assets.screenManager.AddScreen(new NameCustomizer(
				string.Format("Rename {0} to what?", this.fileButtons[selectedFile].name),
				OnRenameFile,
				string.Empty));
		}
		/// <summary>
		/// Called back by NameCustomizer; a null sender or an empty name is taken as nothing to do.
		/// </summary>
		private void OnRenameFile(object sender, GenericArgs e)
		{
			if (sender == null) { return; }
			if (string.IsNullOrEmpty(e.string01)) { return; }
			
			string newName = e.string01;
			
			string path = Path.Combine(
				Path.Combine(StorageManager.GetSettingsDirectory(), StorageManager.PROFILEDIR),
				Constants.profileData.name);
			
			string oldFullpath = Path.Combine(path, this.fileButtons[selectedFile].name + StorageManager.SAVESUFFIX);
			string newFullpath = Path.Combine(path, newName + StorageManager.SAVESUFFIX);
			
			// Refuses to overwrite, so renaming onto an existing save name reports an error
			// instead.
			if (File.Exists(newFullpath) == true) {
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				string message = string.Format("A file named {0} already exists.", newFullpath);
				Assets.screenManager.AddScreen(new Popup("FILE ERROR", message));
				return;
			}
			
			try {
				File.Move(oldFullpath, newFullpath);
			}
			catch {
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				Assets.screenManager.AddScreen(new Popup("FILE ERROR", "There was a problem renaming the file."));
				return;
			}
			
			Assets.screenManager.audiomanager.PlaySound("signature");
			// The row is updated in place rather than rebuilt, so its date, time and position stay
			// as they were.
			this.fileButtons[selectedFile].name = newName;
			this.fileButtons[selectedFile].fullpath = newFullpath;
		}
		private void OnClickLoad(object sender, EventArgs e)
		{
			if (selectedFile < 0) {
				OnNoFileSelected();
				return;
			}
			
			string path = this.fileButtons[this.selectedFile].fullpath;
			// The file is loaded only to check that it reads; ContinueCampaign is given the path,
			// not this data.
			CampaignData loadData = StorageManager.LoadCampaignData(path);
			
			if (loadData == null) {
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				string message = string.Format("Failed to load file:\n{0}", path);
				Assets.screenManager.AddScreen(new Popup("FILE ERROR", message));
				
				// A file that fails to load may have changed on disk, so the list is rebuilt from
				// the top.
				this.scrollIndex = 0;
				this.PopulateFileButtons();
				
				return;
			}
			
			StorageManager.ContinueCampaign(path);
		}
		private void OnClickDelete(object sender, EventArgs e)
		{
			// Unlike the other actions, having no selection here gives only an error sound and no
			// popup.
			if (selectedFile < 0) {
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				return;
			}
			
			if (fileButtons == null || fileButtons.Length <= 0) {
				return;
			}
			
			if (StorageManager.DeleteFile(fileButtons[selectedFile].fullpath)) {
				Assets.screenManager.audiomanager.PlaySound("minedelete");
			} else {
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				string message = string.Format("Failed to delete file:\n\n{0}", fileButtons[selectedFile].fullpath);
				Assets.screenManager.AddScreen(new Popup("FILE ERROR", message));
			}
			
			// Rebuilt whether or not the delete worked, so the list always reflects the files on
			// disk. The list is rebuilt from the top, so the scroll offset is reset to match the
			// freshly positioned rows.
			this.scrollIndex = 0;
			PopulateFileButtons();
		}
		/// <summary>
		/// Loads the selected save and shows its date, scores, progress, modifiers, mod and path in
		/// a popup; a load failure rebuilds the list the same way as OnClickLoad.
		/// </summary>
		private void OnClickInfo(object sender, EventArgs e)
		{
			if (this.selectedFile < 0) {
				OnNoFileSelected();
				return;
			}
			
			CampaignData loadData = StorageManager.LoadCampaignData(fileButtons[selectedFile].fullpath);
			if (loadData == null) {
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				string errorMessage = string.Format("Failed to load file:\n{0}", fileButtons[selectedFile].fullpath);
				Assets.screenManager.AddScreen(new Popup("FILE ERROR", errorMessage));
				
				this.scrollIndex = 0;
				this.PopulateFileButtons();
				
				return;
			}
			
			Assets.screenManager.audiomanager.PlaySound("clickselect");
			
			string modifiers = string.Empty;
			// GameModifiers flags and CAMPAIGNMODIFIERNAMES are read by the same index, and each
			// enabled modifier adds one line.
			for (int i = 0; i < loadData.player.GameModifiers.Length; i++) {
				if (loadData.player.GameModifiers[i]) {
					modifiers += Constants.CAMPAIGNMODIFIERNAMES[i] + "\n";
				}
			}
			if (string.IsNullOrEmpty(modifiers)) { modifiers = "<none>"; }
			
			string modName = string.Empty;
			if (string.IsNullOrEmpty(loadData.modName) == false) {
				modName = loadData.modName;
			}
			if (string.IsNullOrEmpty(modName)) { modName = "<none>"; }
			
			// Placeholders are not in argument order: {6} is the progress percent, worked out as
			// in GetCompletionArray, and {5} the file path comes last.
			string message = string.Format(
                "Campaign date: {0} {1}\n\nCampaign progress: {6}%\nYour victory points: {2} / {4}\nZed victory points: {3} / {4}\n\nModifiers:\n{7}\n\nMod:\n{8}\n\nFile location: {5}", 
                    Helpers.GetMonthName(loadData.dateMonth), 
                    loadData.dateYear + Constants.START_YEAR, 
                    loadData.player.HumanScore,
                    loadData.player.ZombieScore,
                    loadData.player.MaxVictoryPoints, 
                    fileButtons[selectedFile].fullpath,
                    (int)(100f * ((float)loadData.player.HumanScore / (float)loadData.player.MaxVictoryPoints)),
                    modifiers,
                    modName);

            Assets.screenManager.AddScreen(new Popup(fileButtons[selectedFile].name.ToUpper(), message));
		}
		private void OnClickDone(object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("whoosh");
			ExitScreen();
		}
		private void OnNoFileSelected()
		{
			Assets.screenManager.audiomanager.PlaySound("clickerror");
			Assets.screenManager.AddScreen(new Popup("NO FILE SELECTED", "You currently do not have a file selected. Please select a file."));
		}
		/// <summary>
		/// Returns the first row that reports hovering, or -1, which makes OnClickFile ignore the
		/// click.
		/// </summary>
		private int GetHoverFile()
		{
			for (int i = 0; i != fileButtons.Length; i++) {
				if (fileButtons[i].IsHovering) { return i; }
			}
			return -1;
		}
		
		/// <summary>
		/// Stacks every row 23 px apart from a top edge 325 px above the screen centre plus 11.
		/// With a centre at 540 the first row is at 226. The Max keeps the first row at y=30 or
		/// lower on short screens.
		/// </summary>
		public override void PositionMenuItems()
		{
			const int DISTANCEBETWEEN = 23;
			const int CENTERWINDOW = 325;
			
			Vector2 origin = Helpers.GetScreenCenter();
			Point origin2 = new Point((int)origin.X, (int)Helpers.GetScreenCenter().Y + 11 - CENTERWINDOW);
			origin2.Y = Math.Max(origin2.Y, DISTANCEBETWEEN + 7);
			
			if (fileButtons != null) {
				for (int i = 0; i != fileButtons.Length; i++) {
					fileButtons[i].SetPosition(origin2.X, origin2.Y);
					origin2.Y += DISTANCEBETWEEN;
				}
			}
		}
		
		/// <summary>
		/// Shifts every row by 23 px per row of scroll: a moveAmount of -10 moves them all up 230
		/// px. Positions are changed relative to where the rows already are, so PositionMenuItems
		/// must run first.
		/// </summary>
		private void RepositionItems(int moveAmount)
		{
			if (fileButtons == null) { return; }
			if (fileButtons.Length <= 0) { return; }
			
			for (int i = 0; i != fileButtons.Length; i++) {
				int dY = moveAmount * 23;
				fileButtons[i].SetPosition(fileButtons[i].PositionX, fileButtons[i].PositionY + dY);
			}
		}

        public override void UpdateInput(float elapsedTime, InputManager inputManager)
        {
			// Advanced every frame, including frames with no click, so a double-click needs two
			// clicks close together in time.
			clickTimer = Helpers.Transition(elapsedTime, clickTimer, Constants.DOUBLECLICKTIMER);
			
			// Row input comes before the key checks so that hover states are current when handlers
			// call GetHoverFile.
			if (fileButtons != null && fileButtons.Length > 0) {
				for (int i = 0; i != fileButtons.Length; i++) {
					fileButtons[i].UpdateInput(elapsedTime, inputManager);
				}
			}
			
			for (int i = 0; i != menuButtons.Length; i++) {
				menuButtons[i].UpdateInput(elapsedTime, inputManager);
			}
			
			if (inputManager.PressSpacebar) { OnClickInfo(null, null); }
			if (inputManager.PressR) { OnClickRename(null, null); }
			if (inputManager.PressDelete || inputManager.PressBackspace) { OnClickDelete(null, null); }
			if (inputManager.PressEsc) { OnClickDone(null, null); }
			
			if (inputManager.PressUp) { PressArrowKey(-1); }
			if (inputManager.PressDown) { PressArrowKey(1); }
			
			if (inputManager.PressHome) {
				// With no files, Home and End clear the selection and return early, which also
				// skips the mouse-wheel handling below for that frame.
				if (fileButtons == null || fileButtons.Length <= 0) {
					selectedFile = -1;
					return;
				} else {
					if (fileButtons.Length > 0) {
						selectedFile = 0;
						Assets.screenManager.audiomanager.PlaySound("clicktiny");
					}
				}
			}
			
			if (inputManager.PressEnd) {
				if (fileButtons == null || fileButtons.Length <= 0) {
					selectedFile = -1;
					return;
				} else {
					if (fileButtons.Length > 0) {
						selectedFile = fileButtons.Length - 1;
						Assets.screenManager.audiomanager.PlaySound("clicktiny");
					}
				}
			}
			
			if (inputManager.MouseWheelDown) {
				// Scrolls down 10 rows while -scrollIndex is at most Length - 20. With 45 files it
				// goes 0, -10, -20, -30 and stops, showing rows 30 to 44. With fewer than 20 files
				// it never scrolls.
				if (fileButtons == null || -scrollIndex > fileButtons.Length - PAPERBUFFER) {
					return;
				}
				scrollIndex -= 10;
				RepositionItems(-10);
				
			} else if (inputManager.MouseWheelUp) {
				// scrollIndex never goes above zero, so the wheel can't scroll past the first row.
				if (scrollIndex >= 0) {
					return;
				}
				scrollIndex += 10;
				RepositionItems(10);
			}
        }
		
		/// <summary>
		/// Moves the selection one row up or down and stops at either end without scrolling the
		/// view. From no selection, both directions select row 0, and the click sound plays even
		/// when the selection can't move.
		/// </summary>
		private void PressArrowKey(int dir)
		{
			if (fileButtons == null || fileButtons.Length <= 0) {
				selectedFile = -1;
				return;
			} else {
				if (fileButtons.Length <= 0) {
					selectedFile = -1;
					return;
				}
			}
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			
			if (dir < 0) {
				if (selectedFile >= 1) {
					selectedFile -= 1;
				}
				if (selectedFile < 0) { selectedFile = 0; }
			}
			
			if (dir > 0) {
				if (selectedFile < fileButtons.Length - 1) {
					selectedFile += 1;
				}
			}
		}
		
        public override void Draw(float elapsedTime)
        {
			//Draw screen fading panel.
			Assets.screenManager.drawmanager.DrawFade(
				Helpers.fadeColor(new Color(0, 0, 0, 192), this.Transition));
			
			const int PANELOFFSET = 550 / 2;
			
			Vector2 origin = Helpers.GetScreenCenter();
			Vector2 origin2 = new Vector2(0, 0);
			// Slides the panel in from the right as Transition rises; origin2.X is that slide
			// offset. Rows and buttons keep their unshifted positions for hit testing and get the
			// offset only when drawn.
			origin2.X += Helpers.PopLerp(
				Constants.optionsData.VideoWidth - (origin.X - PANELOFFSET),
				-40, 0, this.Transition);
			origin.X += origin2.X;
			
			
			Assets.screenManager.drawmanager.DrawPaper(
				origin.X -275 - PAPERBUFFER,
				origin.Y -325 - PAPERBUFFER - 14,
				750, 650 + 54, 
				Constants.PAPERCOLOR);
			Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest56x56, new Vector2(origin.X +275 + 90, origin.Y + 30 -325), Color.White, 0f, 1f);
			
			int heightOffset = 62;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "ATOM ZOMBIE",
				new Vector2(origin.X +275 + 90, origin.Y + heightOffset -325), new Color(0,0,0,128),0f, TextAlign.CenterCenter, 0.5f);
			heightOffset += FILEHEIGHT;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "FILE MANAGER",
				
				new Vector2(origin.X +275 + 90, origin.Y + heightOffset -325), new Color(0,0,0,128),0f, TextAlign.CenterCenter, 0.5f);
			
			
			//  PAPER
			Assets.screenManager.drawmanager.Draw(	Sprites.blank,
				new Vector2(origin.X - PANELOFFSET - 1,
				            origin.Y - (FILEWINDOWHEIGHT / 2) - 1),
				Color.Black, 0f, new Vector2(0, 0), new Vector2(FILEWIDTH + 2, FILEWINDOWHEIGHT + 2));
			// The black rectangle drawn just before is 1 px larger on each side, so drawing this
			// white one over it leaves a 1 px border.
			Assets.screenManager.drawmanager.Draw(	Sprites.blank,
				new Vector2(origin.X - PANELOFFSET,
				            origin.Y - (FILEWINDOWHEIGHT / 2)),
				Color.White, 0f, new Vector2(0, 0), new Vector2(FILEWIDTH, FILEWINDOWHEIGHT));
			
			if (fileButtons != null && fileButtons.Length > 0) {
				
				// Up to 28 rows are drawn from the first scrolled-to row; the end is clamped to
				// the row count. With scrollIndex -30 and 45 files this draws rows 30 to 44.
				int bottomRow = -scrollIndex + 28; //  HARD CODING, WOO!
				
				if (bottomRow > fileButtons.Length) {
					bottomRow = fileButtons.Length;
				}
				
				for (int i = -scrollIndex; i != bottomRow; i++) {
					DrawFileButton(i, origin2);
				}
				
			} else {
				if (Transition >= 1) {
					Assets.screenManager.drawmanager.DrawString(
						Assets.Fonts.dustismo036, "No save files found.",
						Helpers.GetScreenCenter(),
						Color.Black, 0f, TextAlign.CenterCenter, 1f);
				}
			}
			

			for (int i = 0; i != this.menuButtons.Length; i++) {
				
				// The sort headers (indices 5 and 6) are drawn as labels that darken on hover, and
				// only once the slide-in is finished.
				if (i >= 5) {
					if (Transition >= 1f) {
						Assets.screenManager.drawmanager.DrawString(
							Assets.Fonts.din018, this.menuButtons[i].name,
							new Vector2(this.menuButtons[i].PositionX - 56, this.menuButtons[i].PositionY - 10),
							this.menuButtons[i].IsHovering ? Color.Black : new Color(0,0,0,128),
							0f, TextAlign.leftTop, 0.6f);
					}
				} else {
					this.menuButtons[i].Draw(origin2, 1f);
				}
				if (i <= 0) {
					this.DrawTinyButton(i, Sprites.question, origin2);
				}
				else if (i == 1) {
					this.DrawTinyButton(i, Sprites.trash, origin2);
				}
			}
			
			//  Draw menu tooltips last.
			for (int i = 0; i != this.menuButtons.Length; i++) {
				// A separate pass after all the buttons, so each tooltip draws on top of every
				// button.
				this.menuButtons[i].DrawTooltip();
			}
		}
		
		/// <summary>
		/// Draws an icon at the button's position plus the slide offset, swapping between the two
		/// UI colours while hovered.
		/// </summary>
		private void DrawTinyButton(int index, SpriteData image, Vector2 offset)
		{
			Assets.screenManager.drawmanager.Draw(image,
				new Vector2(menuButtons[index].PositionX, menuButtons[index].PositionY) + offset, !this.menuButtons[index].IsHovering ? Constants.UICOLOR : Constants.UI_BUTTONIDLE, 0f, 1f);
		}

		/// <summary>
		/// Row positions are centres, so Width/2 is subtracted to reach the left edge. Completion,
		/// date and time are placed from the right edge: with a width of 550 they land 45, 100 and
		/// 210 px right of centre.
		/// </summary>
		private void DrawFileButton(int index, Vector2 offset)
		{
			float posX = this.fileButtons[index].PositionX + offset.X;
			bool isSelected = index == this.selectedFile;
			
			if (isSelected)
			{
				Assets.screenManager.drawmanager.Draw(Sprites.blank,
				                                       new Vector2(posX - fileButtons[index].Width / 2, fileButtons[index].PositionY - fileButtons[index].Height / 2),
				                                       Constants.UI_BUTTONIDLEGLOW,
				                                       0f,
				                                       new Vector2(0,0),
				                                       new Vector2(fileButtons[index].Width, fileButtons[index].Height));
			}
			
			// A hovered row's name slides 15 px right; the other columns only change colour.
			int hoverAmount = this.fileButtons[index].IsHovering ? 15 : 0;
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018, this.fileButtons[index].name,
				new Vector2(posX + hoverAmount + 5 - fileButtons[index].Width / 2, fileButtons[index].PositionY - 3),
				!isSelected ? Color.Black : Constants.UICOLOR, 0f, TextAlign.leftCenter, 0.6f);
			
			Color columnColor = !this.fileButtons[index].IsHovering ? new Color(128,128,128) : new Color(64,64,64);
			Color dateColor = !this.fileButtons[index].IsHovering ? new Color(160,160,160) : new Color(64,64,64);
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018, this.fileButtons[index].completionAmount,
				new Vector2(posX - 230 + fileButtons[index].Width / 2, fileButtons[index].PositionY - 3),
				!isSelected ? columnColor : Constants.UICOLOR, 0f, TextAlign.leftCenter, 0.6f);
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018, this.fileButtons[index].date,
				new Vector2(posX - 175 + fileButtons[index].Width / 2, fileButtons[index].PositionY - 3),
				!isSelected ? dateColor : Constants.UICOLOR, 0f, TextAlign.leftCenter, 0.6f);
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018, this.fileButtons[index].time,
				new Vector2(posX - 65 + fileButtons[index].Width / 2, fileButtons[index].PositionY - 3),
				!isSelected ? dateColor : Constants.UICOLOR, 0f, TextAlign.leftCenter, 0.6f);
		}
    }
}
