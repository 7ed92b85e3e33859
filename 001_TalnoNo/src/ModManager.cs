/*
 * Presents the mod manager screen, which lists installed mod folders and lets the user select,
 * activate, unload, create, edit, delete, inspect, sort and rate them. Initialize reads each
 * folder through StorageManager and Helpers into two arrays of equal length: modEntries holds each
 * mod's data and modButtons holds the clickable row slots, so entry i is drawn and clicked through
 * button i. selectedIndex and activeIndex point into both arrays and are shared by every handler,
 * by UpdateInput and by Draw. Initialize also starts a request for the server's mod list; when it
 * completes it marks matching entries as online and then starts a ratings download that fills in
 * the vote counts. Initialize has to run before UpdateInput or Draw, because both read modButtons
 * without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;

using SFML.Audio;
using SFML.Graphics;
using SFML.Window;

using Color = SFML.Graphics.Color;

namespace TalnoNo
{
	/// <summary>
	/// A full-screen menu whose buttons are built once in the constructor, and whose mod rows are
	/// rebuilt by each call to Initialize.
	/// </summary>
	class ModManager : Screen
	{
		// General screen dimension.
		private const int HEIGHT = 720;
		/// <summary>
		/// HEIGHT and WIDTH size the paper panel. The list box, the banners and the info panel are
		/// placed from the screen center minus half of these values.
		/// </summary>
		private const int WIDTH = 900;

		// How tall the buttons will be in the mod list.
		private const int BUTTONHEIGHT = 22;
		// How wide the buttons can be in the mod list.
		private const int BUTTONWIDTH = 500;

		// Extra space along the side. Useful for drawing a border along the edges.
		private const int BUFFERSPACE = 30;

		// HORIZONTAL SORT BUTTONS
		MenuButton[] sortButtons;

		// Buttons that represent installed mods.
		MenuButton[] modButtons;
		// The rest: ACTIVATE, BACK, etc.
		MenuButton[] menuButtons;

		/// <summary>
		/// Index 0 is the thumbs-up button and index 1 is the thumbs-down button. ratingGlows uses
		/// the same indices: a value of 1.0 means no glow, a click sets it to 0, and UpdateInput
		/// eases it back toward 1 so that DrawPanelInfo can animate the ring.
		/// </summary>
		MenuButton[] ratingButtons;
		float[] ratingGlows;

		// Keep track of some info of the installed mods.
		// This is in addition to the mod buttons.
		ModEntry[] modEntries;

		// For scrolling through the modlist.
		// Use control iterator to re-position the buttons.
		int listoffset;

		// Keep track of which mod is currently active. Also the last selected.
		int selectedIndex = -1;
		/// <summary>
		/// Row of the mod whose path equals Constants.loadedModPath, or -1 when no mod is loaded.
		/// Draw puts the green marker on this row. Like selectedIndex, it is recovered by path
		/// after a sort.
		/// </summary>
		int activeIndex = -1;

		// Some click timers depending on motion:
		float clickTimer = 1.0f;
		/// <summary>
		/// Client for the ratings download only. StartGettingRatings replaces it on each call, and
		/// Exited sets it to null so that later ratings requests are skipped.
		/// </summary>
		WebClient webclient;

		// For sorting:
		bool nameReverse = false;
		/// <summary>
		/// Each sort button flips its own flag on every click. Name and author reverse when the
		/// flag was already true before it flips, so their first click sorts ascending. Rating
		/// flips first and then reverses, so its first click lists the highest-rated mods first.
		/// </summary>
		bool authReverse = false;
		bool ratingReverse = false;

		/// <summary>
		/// Places every fixed button relative to the screen center taken from the video settings.
		/// With a height of 720 the center is 360, so bottomY is 360 + 360 - 40 = 680, and the
		/// clamp to 720 - 30 = 690 leaves it at 680. With a height of 600 the center is 300, and
		/// bottomY drops from 620 to 570 so the bottom row stays on screen.
		/// </summary>
		public ModManager()
		{
			webclient = new WebClient();
			transitionOffTime = 0.15f;
			Assets.screenManager.audiomanager.PlaySound("whoosh");

			Point screenCenter = new Point(
				Constants.optionsData.VideoWidth / 2,
				Constants.optionsData.VideoHeight / 2);

			// Bottom row of buttons:
			int bottomY = screenCenter.Y + HEIGHT / 2 - 40;
			bottomY = Math.Min(bottomY, Constants.optionsData.VideoHeight - BUFFERSPACE);

			MenuButton activateButton = new MenuButton(
				screenCenter.X + WIDTH / 2 - 190, bottomY, 340, 50,
				OnClickDone);
			activateButton.name = "ACTIVATE";
			activateButton.SetTooltip(new string[] { "Active the selected", "mod. [Enter]" });

			MenuButton shareButton = new MenuButton(
				screenCenter.X + WIDTH / 2 - 190, bottomY - 55, 340, 50,
				OnClickShare);
			shareButton.name = "ONLINE FILE SHARE";
			shareButton.SetTooltip(new string[] { "Download user-made mods", "and upload your own. [F]" });

			MenuButton backButton = new MenuButton(
				screenCenter.X - WIDTH / 2 + 100, bottomY, 140, 50,
				OnClickCancel);
			backButton.name = "BACK";
			backButton.SetTooltip(new string[] { "[Esc]" });

			MenuButton helpButton = new MenuButton(
				screenCenter.X - WIDTH / 2 + 235, bottomY, 120, 50,
				OnClickHelp);
			helpButton.name = "HELP";
			helpButton.SetTooltip(new string[] { "[H]" });

			MenuButton newModButton = new MenuButton(
				screenCenter.X - WIDTH / 2 + 325, bottomY, 50, 50,
				OnClickNewMod);
			newModButton.SetTooltip(new string[] { "Make new mod." });

			MenuButton infoButton = new MenuButton(
				screenCenter.X - WIDTH / 2 + 380, bottomY, 50, 50,
				OnClickInfo);
			infoButton.SetTooltip(new string[] { "Get mod info.", "[Spacebar]" });

			MenuButton editButton = new MenuButton(
				screenCenter.X - WIDTH / 2 + 435, bottomY, 50, 50,
				OnClickEdit);
			editButton.SetTooltip(new string[] { "Edit mod. [E]" });

			MenuButton deleteButton = new MenuButton(
				screenCenter.X - WIDTH / 2 + 490, bottomY, 50, 50,
				OnClickDelete);
			deleteButton.SetTooltip(new string[] { "Delete. [Del]" });

			// Sort buttons along the top of the list:
			int sortY = screenCenter.Y - 343;
			// With a center of 360 this gives 17, which is above the floor of 15. On shorter
			// windows the sort labels stop at y = 15.
			sortY = Math.Max(sortY, 15);

			MenuButton sortNameButton = new MenuButton(
				screenCenter.X - 370, sortY, 100, 16,
				SortName);
			sortNameButton.name = "NAME";
			MenuButton sortAuthButton = new MenuButton(
				screenCenter.X - 66, sortY, 100, 16,
				SortAuth);
			sortAuthButton.name = "AUTHOR";
			MenuButton sortRatingButton = new MenuButton(
				screenCenter.X + 66, sortY, 100, 16,
				SortRating);
			sortRatingButton.name = "RATING";
			sortButtons = new MenuButton[] { sortNameButton, sortAuthButton, sortRatingButton };

			// Rating buttons:
			int rateY = screenCenter.Y - 255;
			// With a center of 360 this gives 105, which the clamp raises to 120.
			rateY = Math.Max(rateY, 120);

			MenuButton upButton = new MenuButton(
				screenCenter.X + 250, rateY, 48, 48,
				OnUpRate);
			upButton.playClickSound = true;
			MenuButton downButton = new MenuButton(
				screenCenter.X + 305, rateY, 48, 48,
				OnDownRate);
			downButton.playClickSound = true;

			// Both glows start at 1, so no ring is drawn until a rating is sent.
			ratingGlows = new float[] { 1.0f, 1.0f };
			ratingButtons = new MenuButton[] { upButton, downButton };

			// The order matters: Draw adds icons to the first four entries by index (question mark
			// on info, trash on delete, plus sign on new mod, pencil on edit).
			menuButtons = new MenuButton[]
			{
				infoButton, deleteButton, newModButton, editButton,
				backButton, activateButton, shareButton, helpButton
			};
		}

		/// <summary>
		/// Fixed pixel height of the list box. UpdateListPosition uses it to hide rows outside the
		/// box, and ScrollList uses it to find how many rows fit: 615 / 22 * 0.99 gives 27.
		/// </summary>
		private int BOXHEIGHT
		{
			get{	return 615;	}
		}

		/// <summary>
		/// Sends one up-vote for the selected mod. It then clears isOnline, which hides both rating
		/// buttons for that entry until Initialize rebuilds the entries and the server listing
		/// marks the mod again.
		/// </summary>
		void OnUpRate(Object sender, EventArgs e)
		{
			if (selectedIndex < 0)
			{
				NoModSelected();
				return;
			}

			SendRating(modEntries[selectedIndex].name, 1, 0);
			ratingGlows[0] = 0.0f;
			Assets.screenManager.audiomanager.PlaySound("chime", 1.20f);
			modEntries[selectedIndex].isOnline = false;
		}
		/// <summary>
		/// The same as OnUpRate, but it sends one down-vote, lights the second glow and plays the
		/// chime at a lower pitch.
		/// </summary>
		void OnDownRate(Object sender, EventArgs e)
		{
			if (selectedIndex < 0)
			{
				NoModSelected();
				return;
			}

			SendRating(modEntries[selectedIndex].name, 0, 1);
			ratingGlows[1] = 0.0f;
			Assets.screenManager.audiomanager.PlaySound("chime", 0.70f);
			modEntries[selectedIndex].isOnline = false;
		}

		/// <summary>
		/// Returns quietly when no network is found. The vote is sent with a blocking
		/// DownloadString, so the screen waits until the server answers or the call throws, and any
		/// exception is swallowed. The ratings are fetched again even when the vote request failed.
		/// </summary>
		void SendRating(string modName, int ratingsUp, int ratingsDown)
		{
			// The rating we want to add to the mod:
			if (!Helpers.IsNetworkAvailable())
				return;
			string ratetext = "http://www.modserver.example/atomzombiesmasher/addrating.php?modname=" +
				modName + "&ratings_up=" + ratingsUp + "&ratings_down=" + ratingsDown;
			try
			{
				WebClient rater = new WebClient();
				rater.DownloadString(ratetext);
			}
			catch { }

			// Then download the file listing again:
			StartGettingRatings();
		}

		/// <summary>
		/// Stops early on a null list, and plays the click before the empty check, so an empty list
		/// still gives feedback. The paths of the selected and active mods are saved before
		/// sorting, because the indices name positions that Array.Sort will change.
		/// </summary>
		private void SortName(Object sender, EventArgs e)
		{
			if (modEntries == null)
				return;
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			if (modEntries.Length <= 0)
				return;
			string selectedPath = selectedIndex >= 0 ? modEntries[selectedIndex].fullPath : null;
			string activePath = activeIndex >= 0 ? modEntries[activeIndex].fullPath : null;
			Array.Sort(this.modEntries,
				delegate(ModEntry user1, ModEntry user2)
				{
					// string.CompareTo uses the current culture's ordering, so the order follows
					// the user's locale rather than raw character codes.
					return user1.name.CompareTo(user2.name);
				});

			if (nameReverse)
				Array.Reverse(modEntries);

			nameReverse = !nameReverse;
			RestoreSortedIndices(selectedPath, activePath);
		}
		private void SortAuth(Object sender, EventArgs e)
		{
			if (modEntries == null)
				return;
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			if (modEntries.Length <= 0)
				return;
			string selectedPath = selectedIndex >= 0 ? modEntries[selectedIndex].fullPath : null;
			string activePath = activeIndex >= 0 ? modEntries[activeIndex].fullPath : null;
			Array.Sort(this.modEntries,
				delegate(ModEntry user1, ModEntry user2)
				{
					return user1.authorDisplay.CompareTo(user2.authorDisplay);
				});

			if (authReverse)
				Array.Reverse(modEntries);

			authReverse = !authReverse;
			RestoreSortedIndices(selectedPath, activePath);
		}
		/// <summary>
		/// Same flow as SortName, but it orders by vote counts and uses its own reverse flag.
		/// </summary>
		private void SortRating(Object sender, EventArgs e)
		{
			if (modEntries == null)
				return;
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			if (modEntries.Length <= 0)
				return;
			string selectedPath = selectedIndex >= 0 ? modEntries[selectedIndex].fullPath : null;
			string activePath = activeIndex >= 0 ? modEntries[activeIndex].fullPath : null;
			Array.Sort(this.modEntries,
				delegate(ModEntry user1, ModEntry user2)
				{
					// Ascending by up-votes. On a tie the order is ascending by down-votes with
					// the arguments swapped, so the mod with more down-votes comes first. After
					// the reverse, A (5 up, 1 down) is placed above B (5 up, 3 down).
					if (user1.ratingsUp.CompareTo(user2.ratingsUp) == 0)
						return user2.ratingsDown.CompareTo(user1.ratingsDown);
					else
						return user1.ratingsUp.CompareTo(user2.ratingsUp);
				});

			ratingReverse = !ratingReverse;
			if (ratingReverse)
				Array.Reverse(modEntries);
			RestoreSortedIndices(selectedPath, activePath);
		}

		/// <summary>
		/// Maps the saved paths back to new indices with a case-insensitive compare. A path with no
		/// match leaves its index at -1, and if two entries share a path the later one wins.
		/// </summary>
		private void RestoreSortedIndices(string selectedPath, string activePath)
		{
			selectedIndex = -1;
			activeIndex = -1;
			for (int i = 0; i < modEntries.Length; i++)
			{
				if (selectedPath != null && string.Compare(selectedPath, modEntries[i].fullPath, true) == 0)
					selectedIndex = i;
				if (activePath != null && string.Compare(activePath, modEntries[i].fullPath, true) == 0)
					activeIndex = i;
			}
		}

		/// <summary>
		/// Rebuilds the folder path from the mod's cleaned name through StorageManager rather than
		/// using fullPath, then opens the mod file inside it.
		/// </summary>
		private void OnClickEdit(Object sender, EventArgs e)
		{
			if (selectedIndex < 0)
			{
				NoModSelected();
				return;
			}

			string modname = modEntries[selectedIndex].name;
			string path = StorageManager.GetModFullPath(modname);
			path = Path.Combine(path, StorageManager.MODFILE);

			EditMod(path);
		}

		/// <summary>
		/// Asks for a name and passes the answer to OnSelectModName. This method is also the done
		/// handler of the "already exists" popup, so closing that popup asks for a name again.
		/// </summary>
		private void OnClickNewMod(Object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("chime");
			NameCustomizer newCustomizer = new NameCustomizer(
				"What would you like to name your mod?",
				OnSelectModName,
				string.Empty);

			Assets.screenManager.AddScreen(newCustomizer);
		}

		/// <summary>
		/// Creates a new mod in this order: clean the name, reject a duplicate, create the folder,
		/// fill it with base mod data, stamp the profile name, rebuild the list, and offer to edit.
		/// For example, " My Mod " becomes "My_Mod" before GetCleanModName runs. Each failing step
		/// shows a popup and stops the rest.
		/// </summary>
		private void OnSelectModName(Object sender, GenericArgs e)
		{
			if (e == null)
				return;
			if (e.string01 == null)
				return;

			// First try making the dir:
			string desiredName = e.string01;
			desiredName = desiredName.Trim();
			desiredName = desiredName.Replace(' ', '_');
			desiredName = Helpers.GetCleanModName(desiredName);

			// The basic requirements of a mod directory:
			// It must not already exist.
			if (CheckIfModExists(desiredName))
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				Popup existsPopup = new Popup(
					"MOD ALREADY EXISTS",
					"A mod named \"" + desiredName
					+ "\" already exists!\n\nPlease select a different name for your mod.");
				existsPopup.doneEvent += OnClickNewMod;
				Assets.screenManager.AddScreen(existsPopup);
				return;
			}

			// First, we need a valid directory name
			if (!StorageManager.CreateModDir(desiredName))
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				Popup errorPopup = new Popup(
					"FAILED TO CREATE MOD FOLDER",
					"There was a problem creating the \"" + desiredName
					+ "\" folder.");
				Assets.screenManager.AddScreen(errorPopup);
				return;
			}

			string rawModData;

			// Next, we need a a valid mod data file
			if (DownloadBaseMod(out rawModData))
			{
				// Try this one instead:
				if (string.IsNullOrEmpty(rawModData))
				{
					CreateBaseModFail(desiredName);
					return;
				}
				if (!StorageManager.SaveModFile(desiredName, rawModData))
				{
					CreateBaseModFail(desiredName);
					return;
				}
			}
			else
			{
				if (!StorageManager.CopyBaseModFile(desiredName))
				{
					CreateBaseModFail(desiredName);
					return;
				}
			}

			// Writes the player's profile name into the new mod file. A false result counts as the
			// same failure as missing data.
			if (!Helpers.ModifyModFile(desiredName, Constants.profileData.name))
			{
				CreateBaseModFail(desiredName);
				return;
			}

			// Rebuilds the installed list so the new mod shows up, and requests the online listing
			// and ratings again.
			OnFileshareDone(null, null);
			
			// Everything checks out! Mod folder has been created.

			Assets.screenManager.audiomanager.PlaySound("signature");

			string path = StorageManager.GetModFullPath(desiredName);
			path = Path.Combine(path, StorageManager.MODFILE);
			YesNoPopup askEdit = new YesNoPopup(
				"MOD CREATED!",
				"Mod \"" + desiredName + "\" successfully created!" +
				"\n\n" + path + "\n\n" +
				"Do you want to edit the mod now?",
				null,
				ModifyMod);

			// Carries the mod file path to ModifyMod, which reads it back from the popup that
			// sends the event.
			askEdit.paramStr1 = path;
			Assets.screenManager.AddScreen(askEdit);
		}

		/// <summary>
		/// Acts only when the sender is exactly a YesNoPopup, since the path is read from its
		/// paramStr1. When the game is fullscreen, it turns that option off and switches the window
		/// before the external program opens the file.
		/// </summary>
		private void ModifyMod(Object sender, EventArgs e)
		{
			if (sender == null)
				return;
			if (sender.GetType() != typeof(YesNoPopup))
				return;

			// Force windowed mode:
			if (Constants.optionsData.fullscreen)
			{
				Constants.optionsData.fullscreen = false;
				Assets.screenManager.ChangeAppWindow(false, null);
			}

			string fullpath = ((YesNoPopup)sender).paramStr1;
			EditMod(fullpath);
		}

		/// <summary>
		/// Process.Start with a file path opens the file in the program that the system associates
		/// with it. Any failure, such as no associated program, ends in an error popup instead of
		/// an exception.
		/// </summary>
		void EditMod(string fullPath)
		{
			try
			{
				System.Diagnostics.Process.Start(fullPath);
				Assets.screenManager.audiomanager.PlaySound("chime");
			}
			catch
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				Popup errorPopup = new Popup(
					"ERROR",
					"Couldn't open: \"" + fullPath + "\"");
				Assets.screenManager.AddScreen(errorPopup);
			}
		}

		void CreateBaseModFail(string desiredName)
		{
			Assets.screenManager.audiomanager.PlaySound("clickerror");

			Popup errorPopup = new Popup(
				"FAILED TO CREATE MOD DATA",
				"There was a problem creating the \"" + desiredName
				+ "\" mod data.");
			Assets.screenManager.AddScreen(errorPopup);
		}

		/// <summary>
		/// Returns true only when the download gave non-empty text. It tries the capitalised name
		/// first and then the lower-case name. On a false result rawModData is empty, so the caller
		/// copies the local base file instead.
		/// </summary>
		private bool DownloadBaseMod(out string rawModData)
		{
			// This mod gets downloaded from the internet.
			// On default, Atom Zombie Smasher comes with a copy of the mod installed.
			// If download fails, then copy the local mod.

			rawModData = string.Empty;

			// Don't download if not available.
			if (!Helpers.IsNetworkAvailable())
				return false;

			// Try the new one:
			rawModData = StorageManager.DownloadMod("Example_Mod");
			if (!string.IsNullOrEmpty(rawModData))
				return true;

			// Try the old one:
			rawModData = StorageManager.DownloadMod("example_mod");
			if (string.IsNullOrEmpty(rawModData))
				return false;

			return true;
		}

		void ModDownloadComplete(object sender, DownloadStringCompletedEventArgs e)
		{
		}

		/// <summary>
		/// Case-insensitive, so "my_mod" counts as a duplicate of "My_Mod". It reads modEntries, so
		/// Initialize must have run first.
		/// </summary>
		private bool CheckIfModExists(
			string desiredName)
		{
			for (int i = 0; i < modEntries.Length; i++)
			{
				if (string.Compare(modEntries[i].name, desiredName, true) == 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Builds the help text in parts and shows it in one popup.
		/// </summary>
		private void OnClickHelp(Object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("chime");

			string helptext = "";
			
			helptext += "WHAT'S A MOD?\nA mod, short for \"modification\", is a way to change the game rules and contents. Atom Zombie Smasher makes it easy to create your own mods and share them with others via the Online File Share feature.\n\n";

			helptext += "HOW DO I DOWNLOAD MODS?\nClick on the Online File Share button. Then, double-click on a mod to download it - done!\n\n";

			helptext += "HOW DO I PLAY A MOD?\nTo activate a mod, double-click on a mod in the \"Installed Mods\" list. Any game you start or continue will now use the mod's settings.\n\n";
			
			helptext += "HOW DO I MAKE MY OWN MOD?\nClick on the \"Make new mod\" button. You'll now have a new mod ready for you to edit.\n\n";

			helptext += "HOW DO I UNLOAD A MOD?\nJust double-click the mod name.\n\nEnjoy!";

			Assets.screenManager.AddScreen(
				new Popup(
					"ALL ABOUT MODS",
					helptext,
					600));
		}

		/// <summary>
		/// Toggles the double-clicked row: a mod that is already loaded is unloaded, and any other
		/// mod is loaded. The path compare here is case-sensitive, unlike the other path checks in
		/// this screen.
		/// </summary>
		void HandleDoubleClick()
		{
			if (selectedIndex < 0)
				return;

			string modname = modEntries[selectedIndex].fullPath;

			// If this is the active index, then unload the mod.
			// Otherwise, start the mod.
			if (string.Compare(modname, Constants.loadedModPath) == 0)
				OnClickUnload(null, null);
			else
				OnClickDone(null, null);
		}

		/// <summary>
		/// Every mod row shares this handler, so the row comes from whichever button is hovered. A
		/// second click on the same row before clickTimer climbs back to 1 (see UpdateInput) counts
		/// as a double-click, and the timer then starts over from 0.
		/// </summary>
		void OnClickMod(Object sender, EventArgs e)
		{
			int hover = GetHoverFile();
			if (hover < 0)
				return;

			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			if (selectedIndex == hover && clickTimer < 1.0f)
				HandleDoubleClick();

			clickTimer = 0.0f;
			selectedIndex = hover;
		}

		/// <summary>
		/// Needs a network. It passes the names of the installed mods to FileShare, and
		/// OnFileshareDone runs when that screen finishes.
		/// </summary>
		private void OnClickShare(Object sender, EventArgs e)
		{
			if (!Helpers.IsNetworkAvailable())
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				Assets.screenManager.AddScreen(new Popup(
					Resources.networkproblemtitle,
					Resources.networkproblemtext));
				return;
			}

			string[] installedFileNames = new string[modEntries.Length];
			for (int i = 0; i < modEntries.Length; i++)
				installedFileNames[i] = modEntries[i].name;
				
			Assets.screenManager.AddScreen(new FileShare(
				installedFileNames,
				OnFileshareDone));
		}

		/// <summary>
		/// Initialize replaces all entries, so online flags and ratings are empty until the new
		/// server responses arrive. Initialize already asks for the server list, and this call also
		/// fetches the ratings directly, cancelling any ratings request still pending.
		/// </summary>
		void OnFileshareDone(Object sender, EventArgs e)
		{
			// This just means that we did get a new mod apparently.
			// So now recreate the installed mods listing:
			Initialize();

			// Also reacquire the file listing:
			StartGettingRatings();
		}

		/// <summary>
		/// Deletes the selected folder. If that mod was loaded, it is unloaded first so no settings
		/// stay active from a mod that no longer exists. Initialize then rebuilds the list, and the
		/// selection is clamped to the new length: with five mods and row 4 selected, deleting one
		/// leaves row 3 selected.
		/// </summary>
		private void OnClickDelete(Object sender, EventArgs e)
		{
			if (selectedIndex < 0)
			{
				NoModSelected();
				return;
			}

			if (StorageManager.DeleteFolder(modEntries[selectedIndex].fullPath))
			{
				// Unload the mod if this was the mod that was deleted:
				if (Constants.loadedModPath != null)
				{
					if (string.Compare(
						Constants.loadedModPath,
						modEntries[selectedIndex].fullPath,
						true) == 0)
					{
						UnloadModData();
						activeIndex = -1;
					}
				}

				// If it was deleted fine, then play a sound and update the list:
				Assets.screenManager.audiomanager.PlaySound("minedelete");
				Initialize();

				// Delete the selected index:
				if  (modButtons == null || modButtons.Length <= 0)
					selectedIndex = -1;
				else if (selectedIndex > modButtons.Length - 1)
					selectedIndex = modButtons.Length - 1;
				return;
			}

			// Else, if it was not deleted fine, then show an error:
			Assets.screenManager.audiomanager.PlaySound("clickerror");
			string errorText = "There was an error deleting folder:\n"
				+ modEntries[selectedIndex].fullPath;
			Assets.screenManager.AddScreen(new Popup("ERROR", errorText));
		}

		/// <summary>
		/// Opens a DiffViewer for the selected mod's name.
		/// </summary>
		private void OnClickInfo(Object sender, EventArgs e)
		{
			if (selectedIndex < 0)
			{
				NoModSelected();
				return;
			}

			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			Assets.screenManager.AddScreen(
				new DiffViewer(modEntries[selectedIndex].name));
		}

		/// <summary>
		/// Clears both the selection and the active row, since no mod is loaded afterwards.
		/// </summary>
		private void OnClickUnload(Object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("minedelete");

			UnloadModData();

			selectedIndex = -1;
			activeIndex = -1;

			Assets.screenManager.AddScreen(new Popup("MOD UNLOADED", "Returning to default game settings."));
		}

		/// <summary>
		/// Clears the loaded mod's name and path, loads the manifest with a null path, and runs
		/// InitializeVariables again.
		/// </summary>
		private void UnloadModData()
		{
			Constants.loadedModName = null;
			Constants.loadedModPath = null;

			Constants.GetManifestDictionary(null);
			Constants.InitializeVariables();
		}

		private void OnClickCancel(Object sender, EventArgs e)
		{
			ExitScreen();
		}

		/// <summary>
		/// GetManifestDictionary loads the selected mod's manifest and reports success. Only on
		/// success does InitializeVariables run and the mod's name and path get recorded, after
		/// which the screen closes. On failure the loaded mod is left as it was and an error popup
		/// explains where to look.
		/// </summary>
		private void OnClickDone(Object sender, EventArgs e)
		{
			if (selectedIndex >= 0)
			{
				string thisModPath = modEntries[selectedIndex].fullPath;

				if (Constants.GetManifestDictionary(thisModPath))
				{
					activeIndex = selectedIndex;
					Constants.InitializeVariables();
					Constants.loadedModName = modEntries[selectedIndex].name;
					Constants.loadedModPath = thisModPath;

					Assets.screenManager.audiomanager.PlaySound("elephantready");
					OnClickCancel(null, null);
				}
				else // Play an error sound and pop up an error dialog.
				{
					Assets.screenManager.audiomanager.PlaySound("clickerror");
					string modname = modEntries[selectedIndex].name;
					string errormodtext =
						"There was a problem loading the mod \"" + modname + "\".\n\n"
						+ "Please check whether " + modname + "/manifest.txt"
						+ " has any valid game parameters. "
						+ "Refer to Example_Mod/manifest.txt "
						+ "for sample parameters.";
					Popup errormod = new Popup("MOD ERROR", errormodtext);
					Assets.screenManager.AddScreen(errormod);
				}
			}
			else
			{
				NoModSelected();
				return;
			}
		}

		private void NoModSelected()
		{
			Assets.screenManager.audiomanager.PlaySound("clickerror");
			Assets.screenManager.AddScreen(
				new Popup(Resources.nomodselecttitle,
					Resources.nomodselecttext));
		}

		/// <summary>
		/// Entries whose data file fails to load are skipped, so the list can be shorter than the
		/// folder array. Names, authors, descriptions, paths and buttons are collected in matching
		/// order so that index i refers to the same mod in every list. Each button's Y set here is
		/// later replaced by InitializeListPosition.
		/// </summary>
		public override void Initialize()
		{
			// Get the folder name
			string[] dir = StorageManager.GetModArray();

			Vector2 listTop = GetListTop();
			listTop.Y += 15;

			// Store some file info in these lists.
			List<string> fullPaths = new List<string>();
			List<string> modnames = new List<string>();
			List<string> modauthors = new List<string>();
			List<string> moddescs = new List<string>();

			// Create a list of mod buttons (not the ratings buttons)
			int buttonI = 0;
			List<MenuButton> buttonsList = new List<MenuButton>();

			for (int i = 0; i < dir.Length; i++)
			{
				// Get some data;
				string author, modname, description;
				if (!Helpers.LoadModDataFile(dir[i], out author, out modname, out description))
					continue;

				// Build the mod button and name sorter:
				MenuButton newButton = new MenuButton(
					(int)listTop.X + 250, (int)listTop.Y + buttonI * BUTTONHEIGHT,
					BUTTONWIDTH, BUTTONHEIGHT,
					OnClickMod);

				// Wraps the description to 340 px at the font scale used by the info panel, then
				// keeps at most 25 lines.
				description = Assets.screenManager.drawmanager.StringWrap(
					description, 340, Assets.Fonts.share018, 0.6f);
				description = Helpers.StringLineLimit(description, 25);

				if (string.IsNullOrEmpty(modname))
					modname = "<Unnamed mod>";
				if (string.IsNullOrEmpty(author))
					author = "<Unknown author>";
				if (string.IsNullOrEmpty(description))
					description = "<No description>";
				// Applied after the placeholders, so even "<Unnamed mod>" passes through
				// GetCleanModName.
				modname = Helpers.GetCleanModName(modname);

				modnames.Add(modname);
				modauthors.Add(author);
				moddescs.Add(description);
				buttonsList.Add(newButton);
				fullPaths.Add(dir[i]);

				buttonI++;
			}

			// Build mod entries from those data:
			modEntries = new ModEntry[modnames.Count];
			for (int i = 0; i < modEntries.Length; i++)
			{
				// Each entry starts new, so isOnline and ratings are reset until the server
				// responses come back.
				modEntries[i] = new ModEntry();
				try
				{
					modEntries[i].name = modnames[i];
					// Names are cut to 275 px and authors to 145 px, to fit the columns that Draw
					// places at +0 and +300 px.
					modEntries[i].nameDisplay = Helpers.StringDisplayTruncate(modnames[i], 275, Assets.Fonts.share018, 0.6f);
					modEntries[i].authorDisplay = Helpers.StringDisplayTruncate(modauthors[i], 145, Assets.Fonts.share018, 0.6f);
					modEntries[i].description = moddescs[i];
					modEntries[i].fullPath = fullPaths[i];
				}
				catch { }
			}

			modButtons = buttonsList.ToArray();

			// Select the already-active mod:
			HighlightActiveMod();

			// Move the mod list into the correct position:
			InitializeListPosition();

			// Then get the mods listed according to the server.
			GetServerMods();
		}

		// Reset the list to start at the correct spot.
		void InitializeListPosition()
		{
			// With a loaded mod, the list scrolls so that mod sits in the second row: an
			// activeIndex of 0 gives an offset of -1, which is the resting spot. Without one, the
			// list goes straight to the resting spot at -22 px.
			if (activeIndex >= 0)
			{
				listoffset = activeIndex - 1;
				ScrollList(0);
			}
			else
			{
				listoffset = -1;
				UpdateListPosition(-BUTTONHEIGHT);
			}
		}

		// Get the top of the list box in absolute terms.
		Vector2 GetListTop()
		{
			Vector2 listTop = Helpers.GetScreenCenter()
				+ new Vector2(-WIDTH / 2, -HEIGHT / 2)
				+ new Vector2(BUFFERSPACE, BUFFERSPACE);
			listTop.Y = Math.Max(listTop.Y, 25);
			return listTop;
		}

		// Pixel offset from the initial list listTop.
		void UpdateListPosition(int pixelOffset)
		{
			Vector2 listTop = GetListTop();
			listTop.Y -= pixelOffset + (BUTTONHEIGHT / 2);
			int top = (int)(GetListTop().Y);

			for (int i = 0; i < modButtons.Length; i++)
			{
				modButtons[i].SetPosition(modButtons[i].PositionX, (int)listTop.Y);
				listTop.Y += BUTTONHEIGHT;

				if (modButtons[i].PositionY < top)
					modButtons[i].active = false;
				else if (modButtons[i].PositionY > top + BOXHEIGHT)
					modButtons[i].active = false;
				else
					modButtons[i].active = true;
			}
		}

		/// <summary>
		/// Scroll the list of mods in a certain direction.
		/// The magnitude of the direction is the number of clicks.
		/// So -2 is basically scrolling up twice.
		/// </summary>
		void ScrollList(int dir)
		{
			// PgDn adds 20 and End half of int.MaxValue, so this addition cannot overflow; the
			// clamps below then bound the result.
			listoffset += dir;

			// Keep the list low enough:
			if (listoffset < -1)
				listoffset = -1;

			// Keep the list bounded:
			int clipoff = (int)((float)BOXHEIGHT
				/ (float)BUTTONHEIGHT * 0.99f);
			// With fewer than 27 mods this caps the offset below -1, so the low clamp is applied
			// again and a short list stays at its resting spot.
			if (listoffset > modButtons.Length - clipoff)
				listoffset = modButtons.Length - clipoff;
			if (listoffset < -1)
				listoffset = -1;

			// Rows become pixels: with 40 mods the largest offset is 40 - 27 = 13, which moves the
			// list up by 286 px.
			UpdateListPosition(listoffset * BUTTONHEIGHT);
		}

		/// <summary>
		/// Selects and marks the row of the loaded mod. If no entry matches the loaded path, the
		/// global mod state is cleared the same way UnloadModData does it.
		/// </summary>
		void HighlightActiveMod()
		{
			if (Constants.loadedModPath == null)
				return;

			for (int i = 0; i < modEntries.Length; i++)
			{
				if (string.Compare(Constants.loadedModPath, modEntries[i].fullPath, true) == 0)
				{
					selectedIndex = i;
					activeIndex = i;
					return;
				}
			}

			// If this mod unexpectedly didn't work, then unload it:
			Constants.loadedModName = null;
			Constants.loadedModPath = null;
			Constants.GetManifestDictionary(null);
			Constants.InitializeVariables();
		}

		/// <summary>
		/// Returns the first hovered row, or -1 when none is hovered.
		/// </summary>
		int GetHoverFile()
		{
			for (int i = 0; i < modButtons.Length; i++)
			{
				if (modButtons[i].IsHovering)
					return i;
			}
			return -1;
		}

		public override void ExitScreen()
		{
			Assets.screenManager.audiomanager.PlaySound("whoosh");
			base.ExitScreen();
		}

		/// <summary>
		/// Stops a pending ratings request and drops the client, so that StartGettingRatings stops
		/// issuing requests after the screen is gone.
		/// </summary>
		public override void Exited()
		{
			webclient.CancelAsync();
			webclient = null;
			base.Exited();
		}

		/// <summary>
		/// Advances the double-click timer first, then keys, then buttons. The shortcut keys call
		/// the same handlers as the buttons, so each handler's selection checks also apply to the
		/// keys.
		/// </summary>
		public override void UpdateInput(
			float elapsedTime,
			InputManager inputManager)
		{
			// iterators
			int i;

			// Transition for clicking mods to get selected:
			clickTimer = Helpers.Transition(elapsedTime, clickTimer, Constants.DOUBLECLICKTIMER);

			// Handle some functionality:
			if (inputManager.PressPgdn)
				ScrollList(20);
			if (inputManager.PressPgup)
				ScrollList(-20);
			if (inputManager.MouseWheelDown)
				ScrollList(1);
			if (inputManager.MouseWheelUp)
				ScrollList(-1);
			// Half of int.MaxValue and int.MinValue are steps too large for any list, so End and
			// Home simply hit the clamps in ScrollList.
			if (inputManager.PressEnd)
				ScrollList(int.MaxValue / 2);
			if (inputManager.PressHome)
				ScrollList(int.MinValue / 2);
			if (inputManager.PressF)
				OnClickShare(null, null);
			if (inputManager.PressEsc)
				OnClickCancel(null, null);
			if (inputManager.PressSpacebar)
				OnClickInfo(null, null);
			if (inputManager.PressEnter)
				OnClickDone(null, null);
			if (inputManager.PressDelete)
				OnClickDelete(null, null);
			if (inputManager.PressE)
				OnClickEdit(null, null);
			if (inputManager.PressUp)
				PressArrowKey(-1);
			if (inputManager.PressDown)
				PressArrowKey(1);

			// Update buttons
			for (i = 0; i < modButtons.Length; i++)
			{
				if (!modButtons[i].active)
					continue;
				modButtons[i].UpdateInput(elapsedTime, inputManager);
			}
			for (i = 0; i < menuButtons.Length; i++)
				menuButtons[i].UpdateInput(elapsedTime, inputManager);

			for (i = 0; i < sortButtons.Length; i++)
				sortButtons[i].UpdateInput(elapsedTime, inputManager);

			// The rating buttons take clicks only while the selected mod is marked as online,
			// which matches the condition DrawPanelInfo uses to show them.
			if (selectedIndex >= 0 && modEntries[selectedIndex].isOnline)
			{
				for (i = 0; i < ratingButtons.Length; i++)
					ratingButtons[i].UpdateInput(elapsedTime, inputManager);
			}

			// Update rating glows:
			for (i = 0; i < ratingGlows.Length; i++)
			{
				if (ratingGlows[i] < 1.0f)
					ratingGlows[i] = Helpers.Transition(elapsedTime, ratingGlows[i], 0.3f);
			}
		}

		/// <summary>
		/// General purpose function that connects to a web server to retrieve
		/// rating information from the server.
		/// </summary>
		void StartGettingRatings()
		{
			// Cancel the current request, if applicable.
			if (webclient == null)
				return;
			webclient.CancelAsync();

			// Create a new one:
			webclient = new WebClient();
			// The completion handler is attached after the new client is created, so this
			// request's result reaches GetFileListingComplete.
			const string files = "http://modserver.example/atomzombiesmasher/getratings.php";
			Uri fileListUri = new Uri(files);
			// An earlier request is cancelled but its handler stays attached.
			webclient.DownloadStringCompleted += GetFileListingComplete;
			webclient.DownloadStringAsync(fileListUri);
		}

		/// <summary>
		/// Function that receives the rating data after connecting to a web server
		/// and applies it to the installed mods.
		/// </summary>
		void GetFileListingComplete(object sender, DownloadStringCompletedEventArgs e)
		{
			try
			{
				if (e == null)
					return;
				if (e.Error != null)
					return;
				if (e.Result == null)
					return;
				if (e.Result.Length <= 0)
					return;
				modEntries = Helpers.ParseModRatings(e.Result, modEntries);
			}
			catch { }
		}

		/// <summary>
		/// Connects to a web server to retrieve the listing of mods that are
		/// available online.
		/// </summary>
		private void GetServerMods()
		{
			if (!Helpers.IsNetworkAvailable())
				return;

			Uri modListUri = new Uri("http://modserver.example/atomzombiesmasher/modlist.php");

			try
			{
				WebClient webclient = new WebClient();
				webclient.DownloadStringCompleted += GetOnlineListingComplete;
				webclient.DownloadStringAsync(modListUri);
			}
			catch { }
		}

		/// <summary>
		/// Function that receives data after connecting to a web server. This function's
		/// main purpose is to mark which installed mods are also available online.
		/// </summary>
		void GetOnlineListingComplete(object sender, DownloadStringCompletedEventArgs e)
		{
			try
			{
				if (e == null)
					return;
				if (e.Error != null)
					return;
				if (e.Result == null)
					return;
				if (e.Result.Length <= 0)
					return;

				// Parse the server listing:
				string[] serverListing = Helpers.ParseServerModList(e.Result);
				if (serverListing == null)
					return;
				if (serverListing.Length <= 0)
					return;

				// See if any of these are installed:
				for (int i = 0; i < serverListing.Length; i++)
				{
					serverListing[i] = serverListing[i].Trim();
					serverListing[i] = Helpers.GetCleanModName(serverListing[i]);

					for (int j = 0; j < modEntries.Length; j++)
					{
						try
						{
							// Both are compared to a modified version.
							if (string.Compare(
								Helpers.GetCleanModName(modEntries[j].name), serverListing[i], true) == 0)
							{
								modEntries[j].isOnline = true;
								// If we found it, then break the loop statement.
								j = modEntries.Length + 1;
							}
						}
						catch { }
					}
				}

				// Then get the mod ratings:
				StartGettingRatings();
			}
			catch { }
		}

		// Press up or down on the keyboard.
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
		/// Draws in this order: fade, paper, list box, mod rows, active marker, empty notice, menu
		/// buttons and tooltips, banner, info panel and sort labels. transOffset.X slides the whole
		/// panel in and out with Transition, and it is added to every position except the sort
		/// labels' Y, which it never changes.
		/// </summary>
		public override void Draw(float elapsedTime)
		{
			// bg fade
			Assets.screenManager.drawmanager.DrawFade(
				Helpers.fadeColor(
				new Color((byte)0, (byte)0, (byte)0, (byte)192),
				Transition));

			Vector2 screenCenter = Helpers.GetScreenCenter();
			Vector2 transOffset = new Vector2(0, 0);
			transOffset.X += Helpers.PopLerp(
				(float)Constants.optionsData.VideoWidth - (screenCenter.X - 450),
				-40, 0, Transition);
			screenCenter.X += transOffset.X;

			// paper
			Assets.screenManager.drawmanager.DrawPaper(
				screenCenter.X - 450, screenCenter.Y - (HEIGHT) / 2 - 20,
				900, 740,
				Constants.PAPERCOLOR);

			// Draw the mod button backing:
			Vector2 listTop = Helpers.GetScreenCenter()
				+ new Vector2(-WIDTH / 2, -HEIGHT / 2)
				+ new Vector2(BUFFERSPACE, BUFFERSPACE) + transOffset;
			Vector2 listWH = new Vector2(BUTTONWIDTH, BOXHEIGHT);
			// A black rectangle 1 px larger on each side, drawn before the white box, forms the
			// list's border.
			Assets.screenManager.drawmanager.Draw(
				Sprites.blank,
				listTop + new Vector2(-1, -1),
				Color.Black,
				0,
				new Vector2(0, 0),
				listWH + new Vector2(2, 2));
			Assets.screenManager.drawmanager.Draw(
				Sprites.blank,
				listTop,
				Color.White,
				0,
				new Vector2(0, 0),
				listWH);

			// Installed Mods banner
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.din027,
				"INSTALLED MODS:",
				listTop + new Vector2(0, -50),
				new Color((byte)0, (byte)0, (byte)0, (byte)160),
				0,
				TextAlign.leftTop,
				0.8f);

			// Draw the mod names
			int i;
			float offset;
			Color color, ratingColor;
			Vector2 drawmodpos;
			for (i = 0; i < modButtons.Length; i++)
			{
				if (!modButtons[i].active)
					continue;
				
				offset = 0;
				// Black text turns to the glow color while hovered. The selected row overrides
				// both the text and rating colors and draws its button outline.
				color = !modButtons[i].IsHovering ? Color.Black : Constants.UI_BUTTONIDLEGLOW;
				// Rows with no up-votes show "--" in light gray; rows with votes show the count in
				// green.
				ratingColor = modEntries[i].ratingsUp <= 0 ?
					new Color((byte)212, (byte)212, (byte)212) :
					new Color((byte)00, (byte)160, (byte)00);
				if (selectedIndex == i)
				{
					modButtons[i].DrawDebug(Constants.UI_BUTTONIDLEGLOW, transOffset);
					color = Constants.UICOLOR;
					ratingColor = Constants.UICOLOR;
				}
				// A hovered name moves 12 px to the right, while the author column stays put.
				if (modButtons[i].IsHovering)
					offset = 12.0f;
				drawmodpos = new Vector2(
					modButtons[i].PositionX - modButtons[i].Width / 2 + 5,
					modButtons[i].PositionY - modButtons[i].Height / 2) + transOffset;

				Assets.screenManager.drawmanager.DrawString(
					Assets.Fonts.share018,
					modEntries[i].nameDisplay,
					drawmodpos
						+ new Vector2(offset, 0),
					color,
					0,
					TextAlign.leftTop,
					0.6f);
				Assets.screenManager.drawmanager.DrawString(
					Assets.Fonts.share018,
					modEntries[i].authorDisplay,
					drawmodpos
						+ new Vector2(300, 0),
					color,
					0,
					TextAlign.leftTop,
					0.6f);
				string ratingstr = modEntries[i].ratingsUp <= 0 ? "--" : modEntries[i].ratingsUp.ToString();
				Assets.screenManager.drawmanager.DrawString(
					Assets.Fonts.share018,
					ratingstr,
					drawmodpos
						+ new Vector2(490, 0),
					ratingColor,
					0,
					TextAlign.RightTop,
					0.6f);
			}

			// Draw the little green circle on the active mod.
			if (activeIndex >= 0 && modButtons != null)
			{
				if (modButtons[activeIndex].active)
				{
					// PositionX - 250 is the row's left edge, so the marker sits 16 px to the left
					// of the list.
					Vector2 drawgreenpos = new Vector2(
						modButtons[activeIndex].PositionX - 250 - 16,
						modButtons[activeIndex].PositionY) + transOffset;
					Assets.screenManager.drawmanager.DrawArrowCircle(drawgreenpos, 3.14f);

					// Within 16 px of the marker, and only while this screen is on top, a tooltip
					// appears and a left click unloads the mod straight from Draw.
					if (Helpers.GetDistanceCheap((int)drawgreenpos.X, (int)drawgreenpos.Y,
						Assets.screenManager.inputmanager.MousePos.X,
						Assets.screenManager.inputmanager.MousePos.Y, 16) &&
						Assets.screenManager.IsTopScreen(this))
					{
						Assets.screenManager.drawmanager.DrawTooltip(new string[]
						{
							"This mod is currently active.", "", "Click here to deactivate it."});
						if (Assets.screenManager.inputmanager.MouseLeftClick)
							OnClickUnload(null, null);
					}
				}
			}

			// Draw "No Mods Found" text if there are no mods found.
			if (Transition >= 1.0f)
			{
				if (modButtons == null || modButtons.Length <= 0)
				{
					Assets.screenManager.drawmanager.DrawString(
						Assets.Fonts.dustismo036,
						"No mods found.",
						listTop + new Vector2(250, 288),
						Color.Black,
						0,
						TextAlign.CenterCenter,
						1.2f);
				}
			}

			// draw the buttons and tooltips:
			int iter;
			for (iter = 0; iter < menuButtons.Length; iter++)
			{
				menuButtons[iter].Draw(transOffset, 1.0f);

				// These indices follow the order of the menuButtons array built in the
				// constructor: info, delete, new mod, edit.
				if (iter <= 0)
					DrawTinyButton(iter, Sprites.question, transOffset);
				else if (iter == 1)
					DrawTinyButton(iter, Sprites.trash, transOffset);
				else if (iter == 2)
					DrawTinyButton(iter, Sprites.plusSign, transOffset);
				else if (iter == 3)
					DrawTinyButton(iter, Sprites.pencil, transOffset);
			}

			// And the tooltips.
			if (Transition >= 1.0f)
			{
				for (iter = 0; iter < menuButtons.Length; iter++)
					menuButtons[iter].DrawTooltip();
			}

			// "MODS" banner
			Vector2 modsPos = Helpers.GetScreenCenter()
				+ new Vector2(-WIDTH / 2, -HEIGHT / 2)
				+ new Vector2(WIDTH - 185, 10);
			// The banner is kept at least 20 px from the top, like the other clamped positions.
			modsPos.Y = Math.Max(modsPos.Y, 20);
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.fette036,
				"MODS",
				modsPos + transOffset + new Vector2(3, 3),
				Color.Black,
				0,
				TextAlign.CenterCenter,
				1.2f);
			Assets.screenManager.drawmanager.DrawStringOutline(
				Assets.Fonts.fette036,
				"MODS",
				modsPos + transOffset,
				Constants.UICOLOR,
				Color.Black,
				0,
				TextAlign.CenterCenter,
				1.2f);

			// Details / description
			DrawPanelInfo(this.selectedIndex, transOffset);

			// Buttons:
			for (i = 0; i < sortButtons.Length; i++)
			{
				Assets.screenManager.drawmanager.DrawString(
					Assets.Fonts.din015,
					sortButtons[i].name,
					new Vector2(
						(sortButtons[i].PositionX - sortButtons[i].Width / 2) + transOffset.X,
						(sortButtons[i].PositionY - sortButtons[i].Height / 2)),
					!sortButtons[i].IsHovering ? new Color(0, 0, 0, 96) : Color.Black,
					0,
					TextAlign.leftTop,
					0.5f);
			}
		}

		/// <summary>
		/// Draws an icon centered on a menu button. The icon uses the UI color while idle and the
		/// idle-button color while hovered.
		/// </summary>
		void DrawTinyButton(int index, SpriteData image, Vector2 offset)
		{
			Assets.screenManager.drawmanager.Draw(
				image,
				new Vector2(menuButtons[index].PositionX,
				menuButtons[index].PositionY) + offset,
				!menuButtons[index].IsHovering ? Constants.UICOLOR : Constants.UI_BUTTONIDLE,
				0,
				1);
		}

		/// <summary>
		/// Shows the selected mod's name, author, rating controls and description in a column at x
		/// = center - 450 + 545, with the top kept at y = 50 or lower on screen. Each block moves
		/// down by a fixed step: 20, then 32, then 33, then 20.
		/// </summary>
		void DrawPanelInfo(int index, Vector2 offset)
		{
			if (index < 0)
				return;

			// Draw the info on the right,
			// Along with the rating mechanisms.
			Vector2 initPos = Helpers.GetScreenCenter()
				+ new Vector2(-WIDTH / 2, -HEIGHT / 2 - 20)
				+ new Vector2(545, 60) + offset;
			initPos.Y = Math.Max(initPos.Y, 50);
			Color drawColors = new Color(0, 0, 0, 160);

			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				"NAME:",
				initPos,
				Color.Black,
				0,
				TextAlign.leftTop,
				0.6f);
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				this.modEntries[index].nameDisplay,
				initPos + new Vector2(67, 0),
				drawColors,
				0,
				TextAlign.leftTop,
				0.6f);
			initPos.Y += 20;
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				"AUTHOR:",
				initPos,
				Color.Black,
				0,
				TextAlign.leftTop,
				0.6f);
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				this.modEntries[index].authorDisplay,
				initPos + new Vector2(67, 0),
				drawColors,
				0,
				TextAlign.leftTop,
				0.6f);

			// Rating buttons and glows:
			initPos.Y += 32;
			// Glows:
			for (int i = 0; i < ratingGlows.Length; i++)
			{
				if (ratingGlows[i] < 1.0f)
				{
					// As a glow eases from 0 to 1, its ring grows from 1x to 3x scale while its
					// color fades from solid green or red to fully transparent.
					float x = Helpers.Lerp(1.0f, 3.0f, ratingGlows[i]);
					Color col;
					if (i == 0)
						col = Helpers.Lerp(
							Color.Green, new Color((byte)0, (byte)255, (byte)0, (byte)0), ratingGlows[i]);
					else
						col = Helpers.Lerp(
					        Color.Red, new Color((byte)255, (byte)0, (byte)0, (byte)0), ratingGlows[i]);
					Assets.screenManager.drawmanager.Draw(Sprites.particles.lightdonut64,
						new Vector2(ratingButtons[i].PositionX, ratingButtons[i].PositionY),
						col,
						0,
						x);
				}
			}
			if (Transition >= 1.0f)
			{
				// The up and down buttons are drawn only for mods marked as online, and only after
				// the transition, which matches when UpdateInput lets them take clicks.
				if (modEntries[index].isOnline)
				{
					Assets.screenManager.drawmanager.DrawString(
						Assets.Fonts.share018,
						"RATE THIS MOD:",
						initPos,
						Color.Black,
						0,
						TextAlign.leftTop,
						0.6f);
					// Up and down buttons.
					for (int i = 0; i < ratingButtons.Length; i++)
					{
						// General purpose "all buttons are this way"
						float radoffset;
						Color ringCol;

						// Glows:
						if (ratingGlows[i] < 1.0f)
						{
							radoffset = Helpers.Lerp(1.0f, 3.0f, ratingGlows[i]);
							ringCol = Helpers.Lerp(
								Color.White, new Color((byte)255, (byte)255, (byte)255, (byte)0), ratingGlows[i]);
							Assets.screenManager.drawmanager.Draw(Sprites.particles.lightdonut64,
								new Vector2(ratingButtons[i].PositionX, ratingButtons[i].PositionY),
								ringCol,
								0,
								radoffset);
						}

						// HoverTransition scales the thumb icon from 1.1x to 1.6x and the backing
						// circle from 1.0x to 1.2x.
						float r = Helpers.Lerp(
							1.1f, 1.6f, ratingButtons[i].HoverTransition);
						Color col1 = Color.White;
						float r2 = Helpers.Lerp(
							1.0f, 1.2f, ratingButtons[i].HoverTransition);
						Color col2 = Color.White;
						SpriteData sprite = null;

						if (i == 0)
						{
							col2 = Helpers.Lerp(
								new Color((byte)0, (byte)96, (byte)0),
								new Color((byte)0, (byte)128, (byte)0),
								ratingButtons[i].HoverTransition);
							col1 = Helpers.Lerp(
								new Color((byte)0, (byte)224, (byte)0),
								new Color((byte)180, (byte)255, (byte)180),
								ratingButtons[i].HoverTransition);
							sprite = Sprites.thumbUp;
						}
						else
						{
							col2 = Helpers.Lerp(
								new Color((byte)96, (byte)0, (byte)0),
								new Color((byte)128, (byte)0, (byte)0),
								ratingButtons[i].HoverTransition);
							col1 = Helpers.Lerp(
								new Color((byte)224, (byte)0, (byte)0),
								new Color((byte)255, (byte)180, (byte)180),
								ratingButtons[i].HoverTransition);
							sprite = Sprites.thumbDn;
						}

						Assets.screenManager.drawmanager.Draw(
							Sprites.menu.circle40,
							new Vector2(ratingButtons[i].PositionX, ratingButtons[i].PositionY),
							col2,
							0,
							r2);
						// The thumb icon is drawn last over its circle, with a small rotation from
						// Helpers.Pulse.
						Assets.screenManager.drawmanager.Draw(sprite,
							new Vector2(ratingButtons[i].PositionX, ratingButtons[i].PositionY),
							col1,
							Helpers.Pulse(0.05f, 4.0f),
							r);
					}
				}
			}
			
			// Description:
			initPos.Y += 33;
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				"DESCRIPTION:",
				initPos,
				Color.Black,
				0,
				TextAlign.leftTop,
				0.6f);
			initPos.Y += 20;
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				this.modEntries[index].description,
				initPos,
				drawColors,
				0,
				TextAlign.leftTop,
				0.6f);
		}
	}
}
