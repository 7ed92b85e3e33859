/*
 * Runs a browser for shared mods: it fetches a listing and ratings from a web service, then lets
 * the player sort, scroll, select, download and upload mods. Initialize starts a chain of
 * asynchronous WebClient requests. DownloadFileInfoDone parses the listing into modEntries and
 * builds a modButtons array aligned by index, and StartGettingRatings then merges the ratings.
 * FinalInformationCleanup ends the chain by switching to Orders and enabling sorting. Each frame,
 * UpdateInput handles keys, timers, buttons and the scrollbar drag, and Draw renders only the rows
 * that UpdateListPosition left active. Downloads go through StorageManager, and a row is flagged
 * as installed only in the completion callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using SFML.Graphics;
using SFML.Window;
using System.Net;

namespace TalnoNo
{
	class FileShare : Screen
	{
		/// <summary>
		/// GettingListings is set when a listing request starts, and Orders is set once
		/// FinalInformationCleanup runs; HandleEntries and Draw check for Orders to fade the
		/// spinner and to allow the empty-list message.
		/// </summary>
		enum FileShareState
		{
			GettingListings,
			GettingDates,
			GettingFileInfo,
			Orders
		}

		private const int HEIGHT = 720;
		private const int WIDTH = 1024;
		private const int BUTTONHEIGHT = 22;
		private const int BUTTONWIDTH = 944;
		private const int BUFFERSPACE = 40;
		private const int MODNAMELENGTH = 21;
		private const int AUTHORLENGTH = 16;
		private const int DESCRIPTIONLENGTH = 55;
		/// <summary>
		/// Height in pixels of the white list box; the integer quotient 605 / 22 = 27 is the base
		/// for maxVisible in ScrollList and ScrollToPosition.
		/// </summary>
		private int BOXHEIGHT { get { return 605; } }
		/// <summary>
		/// One button per listed mod, aligned by index with modEntries; UpdateListPosition sets
		/// each position and the active flag that marks rows inside the box.
		/// </summary>
		private MenuButton[] modButtons;
		private MenuButton[] menuButtons;
		private ModEntry[] modEntries;
		private MenuButton[] sortButtons;
		/// <summary>
		/// Scroll offset in rows; -1 is the resting spot that shows the first row, and the upper
		/// bound is numMods - maxVisible.
		/// </summary>
		private int listoffset;
		/// <summary>
		/// -1 means nothing is selected; otherwise it indexes both modEntries and modButtons.
		/// </summary>
		private int selectedIndex = -1;
		/// <summary>
		/// Reset to 0 on each row click; a second click on the same row while this is still below
		/// 1.0 counts as a double-click and downloads.
		/// </summary>
		private float clickTimer = 1.0f;
		private FileShareState fileShareState;
		private string[] installedMods;
		private EventHandler<EventArgs> onDoneEvent;
		private WebClient client;
		/// <summary>
		/// Each flag records whether the next click on that column sorts descending; each sort
		/// handler flips only its own flag.
		/// </summary>
		private bool nameReverse, authReverse, dateReverse, ratingReverse;
		/// <summary>
		/// Opacity of the loading spinner; it stays at 1.0 during requests and HandleEntries drives
		/// it toward -1 once the state is Orders.
		/// </summary>
		private float circleTransition = 1.0f;
		/// <summary>
		/// Set by FinalInformationCleanup; it gates sorting, the scrollbar drag and the sort labels
		/// until the network requests have settled.
		/// </summary>
		private bool canSort = false;
		private bool ScrollbarActive;
		/// <summary>
		/// Knob position as a fraction of the track, written while dragging and read by
		/// DrawScrollBar.
		/// </summary>
		private float scrollbarPos = 0.0f;
		/// <summary>
		/// Cleared as soon as the listing reply arrives, whatever its outcome.
		/// </summary>
		private bool showGettingListingMessage = true;

		public FileShare(string[] installedmods, EventHandler<EventArgs> doneevent)
		{
			transitionOffTime = 0.15f;
			onDoneEvent = doneevent;
			installedMods = installedmods;
			Assets.screenManager.audiomanager.PlaySound("whoosh");

			// Layout is relative to the screen center around a 1024x720 panel; buttony is capped
			// 30 pixels above the bottom edge and sortbuttony kept at least 10 from the top, so
			// both rows stay on short screens.
			Point ScreenCenter = new Point(Constants.optionsData.VideoWidth / 2, Constants.optionsData.VideoHeight / 2);
			int buttony = ScreenCenter.Y + HEIGHT / 2 - BUFFERSPACE;
			buttony = Math.Min(Constants.optionsData.VideoHeight - 30, buttony);

			MenuButton btn_info = new MenuButton(ScreenCenter.X - 512 + 210, buttony, 50, 50, new EventHandler<EventArgs>(OnClickInfo));
			btn_info.SetTooltip("Mod info.", "[Spacebar]");
			MenuButton btn_cancel = new MenuButton(ScreenCenter.X - 512 + 110, buttony, 140, 50, new EventHandler<EventArgs>(OnClickDone));
			btn_cancel.name = "BACK";
			btn_cancel.SetTooltip("[Esc]");
			MenuButton btn_upload = new MenuButton(ScreenCenter.X - 100, buttony, 230, 50, new EventHandler<EventArgs>(OnClickUpload));
			btn_upload.name = "UPLOAD MOD";
			btn_upload.SetTooltip("Share your mod with", "everyone. [U]");
			MenuButton btn_download = new MenuButton(ScreenCenter.X + 100 + 150, buttony, 450, 50, new EventHandler<EventArgs>(OnClickDownload));
			btn_download.name = "DOWNLOAD MOD";
			btn_download.SetTooltip("Save this mod to your", "hard drive. [Enter]");

			// Order matters here: DrawTinyButton(0, ...) draws the question icon over index 0,
			// which is the info button.
			menuButtons = new MenuButton[] { btn_info, btn_upload, btn_cancel, btn_download };

			int sortbuttony = ScreenCenter.Y - 333;
			sortbuttony = Math.Max(sortbuttony, 10);
			MenuButton btn_sortname = new MenuButton(ScreenCenter.X - 512 + 102, sortbuttony, 120, 20, new EventHandler<EventArgs>(OnSortName));
			btn_sortname.name = "NAME";

			MenuButton btn_sortauth = new MenuButton(ScreenCenter.X + 512 - 259, sortbuttony, 120, 20, new EventHandler<EventArgs>(OnSortAuth));
			btn_sortauth.name = "AUTHOR";

			MenuButton btn_sortdate = new MenuButton(ScreenCenter.X + 512 - 145, sortbuttony, 80, 20, new EventHandler<EventArgs>(OnSortDate));
			btn_sortdate.name = "DATE";

			MenuButton btn_sortrat = new MenuButton(ScreenCenter.X + 512 - 72, sortbuttony, 64, 20, new EventHandler<EventArgs>(SortRating));
			btn_sortrat.name = "RATING";

			sortButtons = new MenuButton[] { btn_sortname, btn_sortauth, btn_sortdate, btn_sortrat };
		}

		#region Buttons

		/// <summary>
		/// Sorts ascending, reverses when nameReverse was set, then flips the flag, so clicks
		/// alternate A to Z and Z to A, starting with A to Z. Only entries move; buttons stay in
		/// place, so row i shows whichever entry now sits at index i, and selectedIndex keeps its
		/// row number.
		/// </summary>
		private void OnSortName(object sender, EventArgs e)
		{
			if (!ModEntrySanityCheck())
			{
				return;
			}
			Array.Sort(modEntries, (user1, user2) => user1.name.CompareTo(user2.name));
			if (nameReverse)
			{
				Array.Reverse(modEntries);
			}
			nameReverse = !nameReverse;
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
		}

		private void OnSortAuth(object sender, EventArgs e)
		{
			if (!ModEntrySanityCheck())
			{
				return;
			}
			Array.Sort(modEntries, (user1, user2) => user1.author.CompareTo(user2.author));
			if (authReverse)
			{
				Array.Reverse(modEntries);
			}
			authReverse = !authReverse;
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
		}

		/// <summary>
		/// Compares dateRaw, the parsed DateTime, so the order is chronological rather than by the
		/// displayed text; records whose date text failed to parse sort as today.
		/// </summary>
		private void OnSortDate(object sender, EventArgs e)
		{
			if (!ModEntrySanityCheck())
			{
				return;
			}
			Array.Sort(modEntries, (user1, user2) => user1.dateRaw.CompareTo(user2.dateRaw));
			if (dateReverse)
			{
				Array.Reverse(modEntries);
			}
			dateReverse = !dateReverse;
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
		}

		/// <summary>
		/// Unlike the other sorts, the flag flips before the reverse, so the first click puts the
		/// most upvoted mods first.
		/// </summary>
		private void SortRating(object sender, EventArgs e)
		{
			if (!ModEntrySanityCheck())
			{
				return;
			}
			if (modEntries == null)
			{
				return;
			}
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			// ties in ratings are sorted by who has the least amount of downvotes
			if (modEntries.Length > 0)
			{
				// Ascending by upvotes; on a tie the operands are swapped for downvotes. Example:
				// A has 5 up and 1 down, B has 5 up and 3 down; compare(A, B) returns
				// 3.CompareTo(1) > 0, so the order is B, A, and after the reverse A leads.
				Array.Sort(modEntries, (user1, user2) => user1.ratingsUp.CompareTo(user2.ratingsUp) == 0 ? user2.ratingsDown.CompareTo(user1.ratingsDown) : user1.ratingsUp.CompareTo(user2.ratingsUp));
				ratingReverse = !ratingReverse;
				if (ratingReverse)
				{
					Array.Reverse(modEntries);
				}
			}
		}

		/// <summary>
		/// True only after FinalInformationCleanup has run and at least one row exists; every sort
		/// handler returns early otherwise.
		/// </summary>
		private bool ModEntrySanityCheck()
		{
			if (!canSort)
			{
				return false;
			}
			if (modButtons == null)
			{
				return false;
			}
			if (modButtons.Length <= 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Flags each entry whose name matches an installed mod name, using the cleaned,
		/// case-insensitive match of GetItemIndex; installed names with no row are ignored.
		/// </summary>
		private void MarkInitialDownloadFlags(string[] modlist)
		{
			if (modlist == null || modlist.Length <= 0)
			{
				return;
			}
			for (int i = 0; i < modlist.Length; i++)
			{
				int index = GetItemIndex(modlist[i]);
				if (index >= 0)
				{
					modEntries[index].isDownloaded = true;
				}
			}
		}

		private void MarkDownloadFlag(string modname)
		{
			if (string.IsNullOrEmpty(modname))
			{
				return;
			}
			int index = GetItemIndex(modname);
			if (index >= 0)
			{
				modEntries[index].isDownloaded = true;
			}
		}

		/// <summary>
		/// Linear search that compares Helpers.GetCleanModName of both names with case ignored; if
		/// two entries clean to the same name the first wins, and -1 means no match.
		/// </summary>
		private int GetItemIndex(string modname)
		{
			for (int i = 0; i < modEntries.Length; i++)
			{
				if (string.Compare(Helpers.GetCleanModName(modEntries[i].name), Helpers.GetCleanModName(modname), true) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		private void OnClickDownload(object sender, EventArgs e)
		{
			// Network availability is checked before the selection, so with no connection the
			// network popup appears even when nothing is selected.
			if (!Helpers.IsNetworkAvailable())
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				Popup p = new Popup(Resources.networkproblemtitle, Resources.networkproblemtext);
				Assets.screenManager.AddScreen(p);
				return;
			}
			if (selectedIndex < 0)
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				Assets.screenManager.AddScreen(new Popup(Resources.nomodselecttitle, Resources.nomodselecttext));
				return;
			}
			string modname = modEntries[selectedIndex].name;
			// A true return means the request was started; the completion arrives later in
			// ModDownloadComplete.
			if (StorageManager.DownloadMod(modname, ModDownloadComplete))
			{
				Assets.screenManager.audiomanager.PlaySound("cashbeep");
				// We'll flag this file as downloaded once the modfile is finished downloading and saved to the hard drive,
				// that way we don't flag a modfile that didn't make the download because of network error,
				// or a modfile that was saved to the hard drive because of file error.
			}
			else
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
			}
		}

		private void ModDownloadComplete(object sender, DownloadStringCompletedEventArgs e)
		{
			// Callback triggered when download would be complete.
			try
			{
				// Reading e.Result throws when the download failed or was cancelled, and here it
				// is read before e.Error, so those cases land in the catch.
				if (e == null || string.IsNullOrEmpty(e.Result) || e.Error != null)
				{
					ModDownloadError(null);
					return;
				}
			}
			catch
			{
				ModDownloadError(null);
				return;
			}

			string modname, modauthor, moddescription;
			// The text is checked and its name read by Helpers.LoadModDataRaw; the row to flag is
			// then found by this name from the file, not by the row that was clicked.
			bool modSane = Helpers.LoadModDataRaw(e.Result, out moddescription, out modname, out modauthor);
			if (!modSane)
			{
				ModDownloadError(null);
				return;
			}
			if (string.IsNullOrEmpty(modname))
			{
				ModDownloadError(modname);
				return;
			}

			// At this point, we should be okay to save the raw mod file to the hard drive.
			if (StorageManager.SaveModFile(modname, e.Result))
			{
				// GetFileListing may have cleared the list while the download ran; the file is
				// already saved, and only the flag is skipped.
				if (modEntries == null)
				{
					return;
				}
				MarkDownloadFlag(modname);
				// Flash the mod entry that we successfully downloaded.
				int modindex = GetItemIndex(modname);
				if (modindex >= 0)
				{
					// Restarting flashTransition at 0 makes HandleEntries animate it and Draw pop
					// the check mark in with a flash ring.
					modEntries[modindex].flashTransition = 0.0f;
				}
			}
			else
			{
				ModDownloadError(modname);
			}
		}

		private void ModDownloadError(string modname)
		{
			Assets.screenManager.audiomanager.PlaySound("clickerror");
			// The mod name is included only when one was read from the file.
			string filename = !string.IsNullOrEmpty(modname) ? string.Format("Problem saving mod \"{0}\" to hard drive.", modname) : "Problem saving mod to hard drive.";
			Popup p = new Popup("FILE ERROR", filename);
			Assets.screenManager.AddScreen(p);
		}

		private void OnClickMod(object sender, EventArgs e)
		{
			// The row comes from hover state, not from sender.
			int index = GetHoverFile();
			if (index < 0)
			{
				return;
			}
			// A second click on the selected row before clickTimer climbs back to 1.0 downloads
			// it; any other click selects the row and restarts the timer.
			if (selectedIndex == index)
			{
				if (clickTimer < 1.0f)
				{
					OnClickDownload(null, null);
					return;
				}
			}
			Assets.screenManager.audiomanager.PlaySound("clicktiny");
			clickTimer = 0.0f;
			selectedIndex = index;
		}

		private void OnClickUpload(object sender, EventArgs e)
		{
			if (!Helpers.IsNetworkAvailable())
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				Assets.screenManager.AddScreen(new Popup(Resources.networkproblemtitle, Resources.networkproblemtext));
				return;
			}
			// Any listing or ratings request still in flight is cancelled before UploadManager
			// opens; OnDoneUpload then fetches the whole listing again.
			CancelClientAsync();
			Assets.screenManager.AddScreen(new UploadManager(OnDoneUpload));
		}

		private void OnDoneUpload(object sender, EventArgs e)
		{
			GetFileListing();
		}

		private void OnClickDone(object sender, EventArgs e)
		{
			ExitScreen();
		}

		private void OnClickInfo(object sender, EventArgs e)
		{
			if (selectedIndex < 0)
			{
				NoModSelected();
				return;
			}
			Assets.screenManager.audiomanager.PlaySound("cashbeep");
			var p = new Popup(modEntries[selectedIndex].name, "Author: " + modEntries[selectedIndex].author + "\n\nDescription:\n" + modEntries[selectedIndex].description, 800);
			Assets.screenManager.AddScreen(p);
		}

		private void NoModSelected()
		{
			Assets.screenManager.audiomanager.PlaySound("clickerror");
			Assets.screenManager.AddScreen(new Popup(Resources.nomodselecttitle, Resources.nomodselecttext));
		}

		#endregion Buttons

		/// <summary>
		/// Clears the entries, buttons, selection and spinner, then starts the listing request,
		/// whose handler DownloadFileInfoDone continues the chain. If the request can't start, a
		/// popup shows the error and the chain moves on to ratings; with no entries, that step only
		/// runs FinalInformationCleanup.
		/// </summary>
		private void GetFileListing()
		{
			CancelClientAsync();

			modEntries = null;
			modButtons = null;
			selectedIndex = -1;
			circleTransition = 1.0f;

			fileShareState = FileShareState.GettingListings;

			Uri myUri = new Uri("http://modshare.example/atomzombiesmasher/fileinfoall.php");
			try
			{
				client = new WebClient();
				client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(DownloadFileInfoDone);
				client.DownloadStringAsync(myUri);
			}
			catch (Exception e)
			{
				Assets.screenManager.audiomanager.PlaySound("clickerror");
				string errormsg = string.Format("There was a problem accessing the mod database.\n\nError:\n{0}", e.Message);
				Assets.screenManager.AddScreen(new Popup("NETWORK PROBLEM", errormsg));
				StartGettingRatings();
			}
		}

		/// <summary>
		/// One full-width button per entry. X is listtop.X + 472, half of BUTTONWIDTH, because
		/// buttons are placed by their center; InitializeListPosition replaces the Y set here right
		/// away.
		/// </summary>
		private void GenerateModButtons()
		{
			Vector2 listtop = GetListTop();
			listtop.Y += 20.0f;
			List<MenuButton> buttonlist = new List<MenuButton>();
			for (int i = 0; i < modEntries.Length; i++)
			{
				MenuButton btn = new MenuButton((int)listtop.X + 472, (int)listtop.Y + i * BUTTONHEIGHT, BUTTONWIDTH, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickMod));
				buttonlist.Add(btn);
			}
			modButtons = buttonlist.ToArray();
		}

		public override void Initialize()
		{
			GetFileListing();
		}

		/// <summary>
		/// Second request of the chain; if it can't start, FinalInformationCleanup still runs so
		/// the screen leaves its loading state.
		/// </summary>
		private void StartGettingRatings()
		{
			Uri myUri = new Uri("http://modshare.example/atomzombiesmasher/getratings.php");
			try
			{
				client = new WebClient();
				client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(GetRatingsComplete);
				client.DownloadStringAsync(myUri);
			}
			catch
			{
				FinalInformationCleanup();
			}
		}

		/// <summary>
		/// Every path through this handler, including a cancelled request whose Result throws, ends
		/// in FinalInformationCleanup, so the state reaches Orders.
		/// </summary>
		private void GetRatingsComplete(object sender, DownloadStringCompletedEventArgs e)
		{
			if (e == null || e.Error != null)
			{
				FinalInformationCleanup();
				return;
			}
			try
			{
				if (e.Result == null)
				{
					FinalInformationCleanup();
					return;
				}
			}
			catch
			{
				FinalInformationCleanup();
				return;
			}
			if (e.Result.Length <= 0)
			{
				FinalInformationCleanup();
				return;
			}
			// Ratings are applied to whatever entries exist now. If the listing failed, there are
			// none to rate.
			if (modEntries != null)
				modEntries = Helpers.ParseModRatings(e.Result, modEntries);
			FinalInformationCleanup();
		}

		/// <summary>
		/// Errors, cancellation or an empty reply skip the ratings request and go straight to
		/// FinalInformationCleanup.
		/// </summary>
		private void DownloadFileInfoDone(object sender, DownloadStringCompletedEventArgs e)
		{
			showGettingListingMessage = false;
			try
			{
				if (e.Error != null)
				{
					FinalInformationCleanup();
					return;
				}
				if (string.IsNullOrEmpty(e.Result))
				{
					FinalInformationCleanup();
					return;
				}
			}
			catch
			{
				FinalInformationCleanup();
				return;
			}

			// Records are separated by the split marker; empty pieces are dropped, so a trailing
			// marker adds no blank row.
			string[] splitresult = e.Result.Split(new string[] { "<<.split.>>" }, StringSplitOptions.RemoveEmptyEntries);

			// Every record gets an entry, and a button below, before any parsing, keeping indexes
			// aligned. A record that fails to parse stays a blank entry that
			// FinalInformationCleanup later fills with placeholder text.
			modEntries = new ModEntry[splitresult.Length];
			for (int j = 0; j < splitresult.Length; j++)
			{
				modEntries[j] = new ModEntry();
			}
			// Now that we have our mods available, create our buttons.
			GenerateModButtons();
			InitializeListPosition();
			for (int i = 0; i < modEntries.Length; i++)
			{
				string tname, tdesc, tauth, tdate;
				try
				{
					bool gotName = ParseDownloadedInfo(splitresult[i], out tname, out tdesc, out tauth, out tdate);
					if (!gotName)
					{
						continue;
					}
				}
				catch
				{
					continue;
				}

				// Records whose date text contains no comma are left blank, like a failed parse.
				if (tdate.IndexOf(",") < 0)
				{
					continue;
				}

				modEntries[i].name = tname;
				modEntries[i].nameDisplay = StringCheapTruncate(tname, MODNAMELENGTH);

				modEntries[i].author = tauth;
				modEntries[i].authorDisplay = StringCheapTruncate(tauth, AUTHORLENGTH);

				modEntries[i].description = tdesc;
				modEntries[i].descriptionDisplay = StringCheapTruncate(tdesc, DESCRIPTIONLENGTH);

				modEntries[i].date = tdate;
				// Parse date raw.
				try
				{
					// The invariant culture keeps the parse independent of the player's locale; on
					// failure the sort key falls back to today while the raw text is still
					// displayed.
					modEntries[i].dateRaw = DateTime.Parse(tdate, CultureInfo.InvariantCulture);
				}
				catch
				{
					modEntries[i].dateRaw = DateTime.Today;
				}
			}

			// Runs after every entry has its name, because the matching is done by name.
			MarkInitialDownloadFlags(installedMods);

			// Now that file listings are loaded, start loading ratings
			StartGettingRatings();
		}

		/// <summary>
		/// Trims the text, turns line breaks into spaces, and cuts anything longer than charAmt.
		/// Example: a 25-character name with MODNAMELENGTH 21 becomes its first 21 characters plus
		/// "...", 24 characters in all.
		/// </summary>
		private string StringCheapTruncate(string baseStr, int charAmt)
		{
			baseStr = baseStr.Trim();
			baseStr = baseStr.Replace("\r\n", " ");
			baseStr = baseStr.Replace("\n", " ");
			if (baseStr.Length <= charAmt)
			{
				return baseStr;
			}
			return baseStr.Substring(0, charAmt) + "...";
		}

		/// <summary>
		/// Splits one record laid out as name, desc marker, description, author marker, author,
		/// date marker, date. Example:
		/// "Foo&lt;&lt;.desc.&gt;&gt;Bar&lt;&lt;.author.&gt;&gt;Ann&lt;&lt;.date.&gt;&gt; x,y"
		/// yields Foo, Bar, Ann and "x,y"; the date is trimmed and the other fields are not.
		/// </summary>
		private bool ParseDownloadedInfo(string raw, out string name, out string description, out string author, out string date)
		{
			name = description = author = date = string.Empty;
			const string descText = "<<.desc.>>";
			const string authorText = "<<.author.>>";
			const string dateText = "<<.date.>>";
			try
			{
				int i = raw.IndexOf(descText);
				// When a marker is missing, IndexOf returns -1 and Substring(0, -1) throws, which
				// the catch turns into false.
				name = raw.Substring(0, i);
				i = raw.IndexOf(descText);
				raw = raw.Remove(0, i);
				// Replace drops every copy of the marker, so the same marker appearing inside
				// later text is removed as well.
				raw = raw.Replace(descText, string.Empty);

				i = raw.IndexOf(authorText);
				description = raw.Substring(0, i);
				i = raw.IndexOf(authorText);
				raw = raw.Remove(0, i);
				raw = raw.Replace(authorText, string.Empty);

				i = raw.IndexOf(dateText);
				author = raw.Substring(0, i);
				i = raw.IndexOf(dateText);
				raw = raw.Remove(0, i);
				raw = raw.Replace(dateText, string.Empty);

				raw = raw.Trim();
				date = raw;
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Last step of every request path: it fills empty fields with placeholders, sets Orders
		/// and enables sorting. Truncating the display strings a second time changes nothing,
		/// because a string already cut to 21 characters plus "..." is cut back to the same text.
		/// </summary>
		private void FinalInformationCleanup()
		{
			fileShareState = FileShareState.Orders;

			// Make sure everything has valid input.
			if (modEntries != null)
			{
				for (int i = 0; i < modEntries.Length; i++)
				{
					if (string.IsNullOrEmpty(modEntries[i].description))
					{
						modEntries[i].description = "<No description>";
					}
					if (string.IsNullOrEmpty(modEntries[i].author))
					{
						modEntries[i].author = "<Unknown author>";
					}
					if (string.IsNullOrEmpty(modEntries[i].name))
					{
						modEntries[i].name = "<Unnamed mod>";
					}
					if (string.IsNullOrEmpty(modEntries[i].date))
					{
						modEntries[i].date = "<Unknown>";
					}
					if (!string.IsNullOrEmpty(modEntries[i].nameDisplay))
					{
						modEntries[i].nameDisplay = StringCheapTruncate(modEntries[i].nameDisplay, MODNAMELENGTH);
					}
					if (!string.IsNullOrEmpty(modEntries[i].authorDisplay))
					{
						modEntries[i].authorDisplay = StringCheapTruncate(modEntries[i].authorDisplay, AUTHORLENGTH);
					}
					if (!string.IsNullOrEmpty(modEntries[i].descriptionDisplay))
					{
						modEntries[i].descriptionDisplay = StringCheapTruncate(modEntries[i].descriptionDisplay, DESCRIPTIONLENGTH);
					}
				}
			}
			canSort = true;
		}

		private void InitializeListPosition()
		{
			// -1 is the resting offset; UpdateListPosition turns it into an 11-pixel top margin.
			UpdateListPosition(-1);
		}

		/// <summary>
		/// Top-left of the list box, 40 pixels inside the panel centered on screen, which is center
		/// + (-472, -320); Y is kept at least 40 on short screens.
		/// </summary>
		private Vector2 GetListTop()
		{
			Vector2 topLeft = Helpers.GetScreenCenter() + new Vector2(-512, -360) + new Vector2(40, 40);
			topLeft.Y = Math.Max(topLeft.Y, 40.0f);
			return topLeft;
		}

		/// <summary>
		/// Places rows 22 pixels apart starting at top - 22 * index - 11, and leaves active only
		/// the rows whose Y lies in [top, top + 594]. Example: index -1 puts row i at top + 11 +
		/// 22i, so rows 0 to 26 are active; index 0 moves row 0 to top - 11 and clips it.
		/// </summary>
		private void UpdateListPosition(int index)
		{
			if (modButtons == null)
			{
				return;
			}
			if (modButtons.Length <= 0)
			{
				return;
			}
			Vector2 topLeft = GetListTop();
			topLeft.Y -= BUTTONHEIGHT * index + 11;
			int clipBottom = (int)GetListTop().Y;
			for (int i = 0; i < modButtons.Length; i++)
			{
				if (modButtons[i] == null)
				{
					continue;
				}
				// Make adjustments
				modButtons[i].SetPosition(modButtons[i].PositionX, (int)topLeft.Y);
				topLeft.Y += BUTTONHEIGHT;

				// Clip items.
				if (modButtons[i].PositionY < clipBottom)
				{
					modButtons[i].active = false;
				}
				else if (modButtons[i].PositionY > clipBottom + BOXHEIGHT - 11)
				{
					modButtons[i].active = false;
				}
				else
				{
					modButtons[i].active = true;
				}
			}
		}

		/// <summary>
		/// Adds dir to the offset and clamps the result to [-1, numMods - maxVisible], then lays
		/// the rows out again.
		/// </summary>
		private void ScrollList(int dir)
		{
			listoffset += dir;
			if (listoffset < -1)
			{
				listoffset = -1;
			}
			// 605 / 22 is integer division and gives 27; 27 * 0.99 truncates to 26. Example: with
			// 40 mods the deepest offset is 14, which leaves rows 15 to 39 inside the box.
			int maxVisible = (int)((BOXHEIGHT / BUTTONHEIGHT) * 0.99f);
			int numMods = 0;
			if (modButtons != null && modButtons.Length > 0)
			{
				numMods = modButtons.Length;
			}
			// When there are fewer mods than visible rows, this limit falls below -1, so the low
			// clamp is applied again and a short list stays at its resting spot.
			if (listoffset > numMods - maxVisible)
			{
				listoffset = numMods - maxVisible;
			}
			if (listoffset < -1)
			{
				listoffset = -1;
			}
			UpdateListPosition(listoffset);
		}

		/// <summary>
		/// Returns the first hovering row, or -1 when the list is null or nothing is hovered.
		/// </summary>
		private int GetHoverFile()
		{
			if (modButtons == null)
			{
				return -1;
			}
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
		/// Notifies the caller through onDoneEvent with null arguments, then cancels any request in
		/// flight and drops the client before the base exit.
		/// </summary>
		public override void ExitScreen()
		{
			// pass mod info back
			if (onDoneEvent != null)
			{
				onDoneEvent.Invoke(null, null);
			}
			CancelClientAsync();
			client = null;
			Assets.screenManager.audiomanager.PlaySound("whoosh");
			base.ExitScreen();
		}

		/// <summary>
		/// Errors thrown by CancelAsync are swallowed, so cancelling can't interrupt the caller.
		/// </summary>
		private void CancelClientAsync()
		{
			try
			{
				if (client != null)
				{
					client.CancelAsync();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Key handling runs first, then the timers, the buttons and finally the scrollbar drag.
		/// </summary>
		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			HandleKeys(inputManager);
			HandleEntries(elapsedTime);
			HandleButtons(elapsedTime, inputManager);
			for (int i = 0; i < sortButtons.Length; i++)
			{
				sortButtons[i].UpdateInput(elapsedTime, inputManager);
			}
			// set off scrollbar
			Point p = inputManager.MousePos;
			// A drag starts only on a left click in a strip 38 pixels wide at the panel's right
			// edge, spanning the same 605 pixels as the box, and only after canSort; it then
			// continues while the button is held, even outside the strip.
			if (inputManager.MouseLeftClick &&
				canSort &&
				p.X > Constants.optionsData.VideoWidth / 2 + 512 - 38 &&
				p.Y > Constants.optionsData.VideoHeight / 2 - 320 &&
				p.Y < Constants.optionsData.VideoHeight / 2 + 285)
			{
				ScrollbarActive = true;
			}
			// kill scrollbar
			else if (!inputManager.MouseLeftHeld && ScrollbarActive)
			{
				ScrollbarActive = false;
			}

			// scroll the scrollbar
			if (ScrollbarActive)
			{
				scrollbarPos = GetScrollPos(inputManager.MousePos.Y);
				ScrollToPosition(scrollbarPos);
			}
		}

		/// <summary>
		/// Sends the clamped fraction through Helpers.Lerp from -1 to numMods - maxVisible and
		/// truncates the result. Example: with 40 mods, position 0.5 gives 6.5, so the offset
		/// becomes 6.
		/// </summary>
		private void ScrollToPosition(float position)
		{
			position = Helpers.Clamp(position, 0, 1);
			int maxVisible = (int)((BOXHEIGHT / BUTTONHEIGHT) * 0.99f);
			int numMods = 0;
			if (modButtons != null && modButtons.Length > 0)
			{
				numMods = modButtons.Length;
			}
			listoffset = (int)Helpers.Lerp(-1.0f, (float)numMods - (float)maxVisible, position);
			UpdateListPosition(listoffset);
		}

		/// <summary>
		/// Converts mouse Y into a fraction of the 605-pixel track. Example: at VideoHeight 720 the
		/// track runs from 40 to 645, so y = 342.5 gives 302.5 / 605 = 0.5. Values at or below
		/// 0.005, including anything above the track, become 0; values past the bottom are left as
		/// they are, and ScrollToPosition clamps its own copy.
		/// </summary>
		private float GetScrollPos(float y)
		{
			y -= (Constants.optionsData.VideoHeight / 2 - 320);
			int topdist = (Constants.optionsData.VideoHeight / 2 - 320);
			int bottomdist = (Constants.optionsData.VideoHeight / 2 + 285);
			y /= (bottomdist - topdist);
			if (y <= 0.005f)
			{
				y = 0.0f;
			}
			return y;
		}

		private void HandleEntries(float elapsedTime)
		{
			if (fileShareState == FileShareState.Orders)
			{
				// The spinner fades only after the request chain has reached Orders.
				circleTransition = Helpers.Transition(elapsedTime, circleTransition, -1.0f);
			}
			clickTimer = Helpers.Transition(elapsedTime, clickTimer, Constants.DOUBLECLICKTIMER);
			if (modEntries == null)
			{
				return;
			}
			if (modEntries.Length <= 0)
			{
				return;
			}
			for (int i = 0; i < modEntries.Length; i++)
			{
				if (modEntries[i] == null)
				{
					continue;
				}
				// Finished flashes are skipped; a successful download restarts an entry at 0.
				if (modEntries[i].flashTransition >= 1.0f)
				{
					continue;
				}
				modEntries[i].flashTransition = Helpers.Transition(elapsedTime, modEntries[i].flashTransition, 0.5f);
			}
		}

		private void HandleButtons(float elapsedTime, InputManager inputManager)
		{
			// Clipped rows skip UpdateInput, so only rows inside the box receive input.
			if (modButtons != null)
			{
				for (int i = 0; i < modButtons.Length; i++)
				{
					if (!modButtons[i].active)
					{
						continue;
					}
					modButtons[i].UpdateInput(elapsedTime, inputManager);
				}
			}
			if (menuButtons != null)
			{
				for (int i = 0; i < menuButtons.Length; i++)
				{
					menuButtons[i].UpdateInput(elapsedTime, inputManager);
				}
			}
		}

		private void HandleKeys(InputManager inputManager)
		{
			if (inputManager.PressPgdn)
			{
				// Several keys can fire in one frame, and they are handled in this order.
				ScrollList(20);
			}
			if (inputManager.PressPgup)
			{
				ScrollList(-20);
			}
			if (inputManager.MouseWheelDown)
			{
				ScrollList(1);
			}
			if (inputManager.MouseWheelUp)
			{
				ScrollList(-1);
			}
			if (inputManager.PressHome)
			{
				// Half of int.MinValue or int.MaxValue can't overflow when added to the small,
				// clamped listoffset, and ScrollList's clamp then lands on the first or last page.
				ScrollList(int.MinValue / 2);
			}
			if (inputManager.PressEnd)
			{
				ScrollList(int.MaxValue / 2);
			}
			if (inputManager.PressU)
			{
				OnClickUpload(null, null);
			}
			if (inputManager.PressEsc)
			{
				OnClickDone(null, null);
			}
			if (inputManager.PressEnter)
			{
				OnClickDownload(null, null);
			}
			if (inputManager.PressSpacebar)
			{
				OnClickInfo(null, null);
			}
			if (inputManager.PressUp)
			{
				PressArrowKey(-1);
			}
			if (inputManager.PressDown)
			{
				PressArrowKey(1);
			}
		}

		/// <summary>
		/// With no selection (-1), both Up and Down select row 0. Down stops at the last row and Up
		/// at row 0; the list doesn't scroll to follow the selection.
		/// </summary>
		private void PressArrowKey(int dir)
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
				{
					selectedIndex--;
				}
				if (selectedIndex < 0)
				{
					selectedIndex = 0;
				}
			}
			if (dir > 0)
			{
				if (selectedIndex < modButtons.Length - 1)
				{
					selectedIndex++;
				}
			}
		}

		public override void Draw(float elapsedTime)
		{
			Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(Color.Black, Transition));

			Vector2 ScreenCenter = Helpers.GetScreenCenter();
			Vector2 transitionOffset = new Vector2(0, 0);
			// Helpers.PopLerp slides the panel in from the right edge as Transition grows, and the
			// resulting X offset is added to everything drawn for the panel.
			transitionOffset.X += Helpers.PopLerp(Constants.optionsData.VideoWidth - (ScreenCenter.X - WIDTH / 2), -BUFFERSPACE, 0, Transition);
			ScreenCenter.X += transitionOffset.X;

			// Draw Paper
			Assets.screenManager.drawmanager.DrawPaper(ScreenCenter.X - WIDTH / 2, ScreenCenter.Y - HEIGHT / 2 - 25, WIDTH, HEIGHT + 25, Constants.PAPERCOLOR);

			Vector2 listtopleft = Helpers.GetScreenCenter() + new Vector2(-512, -360) + new Vector2(40, 40) + transitionOffset;
			Assets.screenManager.drawmanager.Draw(Sprites.blank, listtopleft + new Vector2(-1, -1), Color.Black, 0.0f, new Vector2(0, 0), new Vector2(BUTTONWIDTH + 2, BOXHEIGHT + 2));
			Assets.screenManager.drawmanager.Draw(Sprites.blank, listtopleft, Color.White, 0.0f, new Vector2(0, 0), new Vector2(BUTTONWIDTH, BOXHEIGHT));
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette036, "FILE SHARE", listtopleft + new Vector2(0, -67) + new Vector2(2, 2), Color.Black, 0.0f, TextAlign.leftTop, 1.2f);
			Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.fette036, "FILE SHARE", listtopleft + new Vector2(0, -67), Constants.UICOLOR, Color.Black, 0.0f, TextAlign.leftTop, 1.2f);

			int modAmt = 0;
			if (modButtons != null)
			{
				modAmt = modButtons.Length;
			}
			string modcount = string.Format("{0} USER-MADE MODS AVAILABLE TO DOWNLOAD", modAmt);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din027, modcount, listtopleft + new Vector2(335, -58), new Color(0, 0, 0, 192), 0.0f, TextAlign.leftTop, 0.66f);
			int halfBUTTONWIDTH = BUTTONWIDTH / 2;
			if (modButtons != null)
			{
				for (int i = 0; i < modButtons.Length; i++)
				{
					if (!modButtons[i].active)
					{
						continue;
					}
					float xOffset = 0;
					Color nameColor = modButtons[i].IsHovering ? Constants.UI_BUTTONIDLEGLOW : Color.Black;
					Color otherColor = modButtons[i].IsHovering ? Constants.UI_BUTTONIDLEGLOW : new Color(140, 140, 140);
					// The selected row gets a highlight box and UICOLOR text, which also overrides
					// the hover colors.
					if (selectedIndex == i)
					{
						modButtons[i].DrawDebug(Constants.UI_BUTTONIDLEGLOW, transitionOffset);
						nameColor = Constants.UICOLOR;
						otherColor = Constants.UICOLOR;
					}
					if (modButtons[i].IsHovering)
					{
						xOffset = 6;
					}
					Vector2 linepos = new Vector2(modButtons[i].PositionX - modButtons[i].Width / 2 + 5, modButtons[i].PositionY - modButtons[i].Height / 2 - 1) + transitionOffset;
					// draw name
					Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, modEntries[i].nameDisplay, linepos + new Vector2(xOffset, 0), nameColor, 0.0f, TextAlign.leftTop, 0.6f);

					// draw description
					if (!string.IsNullOrEmpty(modEntries[i].descriptionDisplay))
					{
						Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, modEntries[i].descriptionDisplay, linepos + new Vector2(200, 0), otherColor, 0.0f, TextAlign.leftTop, 0.6f);
					}

					// draw author
					if (!string.IsNullOrEmpty(modEntries[i].authorDisplay))
					{
						Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, modEntries[i].authorDisplay, linepos + new Vector2(660, 0), nameColor, 0.0f, TextAlign.leftTop, 0.6f);
					}

					// draw date
					if (!string.IsNullOrEmpty(modEntries[i].date))
					{
						Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, modEntries[i].date, linepos + new Vector2(795, 0), nameColor, 0.0f, TextAlign.leftTop, 0.6f);
					}

					// draw rating
					Color ratingColor = modEntries[i].ratingsUp > 0 ? new Color(0, 160, 0) : new Color(212, 212, 212);
					string ratingString = modEntries[i].ratingsUp > 0 ? modEntries[i].ratingsUp.ToString() : "--";
					if (selectedIndex == i)
					{
						ratingColor = Constants.UICOLOR;
					}
					Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, ratingString, linepos + new Vector2(935, 0), ratingColor, 0.0f, TextAlign.RightTop, 0.6f);

					// draw downloaded check mark
					if (modEntries[i].isDownloaded)
					{
						// flashTransition drives the check mark's pop-in scale and, while it is
						// below 1, an additive ring that grows to 3x as it fades.
						float xscaleCheck = Helpers.PopLerp(0.0f, 1.3f, 0.9f, modEntries[i].flashTransition);
						Vector2 checkpos = linepos + new Vector2(-24, 12);
						Assets.screenManager.drawmanager.Draw(Sprites.menu.checkmark, checkpos, Constants.UICOLOR, 0.0f, xscaleCheck);
						if (modEntries[i].flashTransition < 1.0f)
						{
							Color flashcolor = Helpers.Lerp(Constants.UICOLOR, Helpers.fadeColor(Constants.UICOLOR), modEntries[i].flashTransition);
							float flashScale = Helpers.Lerp(0.0f, 3.0f, modEntries[i].flashTransition);
							Assets.screenManager.drawmanager.Draw(Sprites.particles.lightdonut64, checkpos, flashcolor, 0.0f, flashScale, BlendMode.Add);
						}
					}
					else
					{
						Assets.screenManager.drawmanager.Draw(Sprites.particles.circle16, linepos + new Vector2(-24, 12), new Color(0, 0, 0, 72), 0, 1.0f);
					}
				} // end of for loop
				// Tooltips are drawn in a second pass, after every row, so they sit on top; the
				// test is an 8-pixel radius around a downloaded row's check mark, only while this
				// screen is on top.
				for (int i = 0; i < modButtons.Length; i++)
				{
					Vector2 linepos = new Vector2(modButtons[i].PositionX - modButtons[i].Width / 2 + 5, modButtons[i].PositionY - modButtons[i].Height / 2 - 1) + transitionOffset;
					Vector2 checkPos = linepos + new Vector2(-24, 12);
					if (modEntries[i].isDownloaded && Helpers.GetDistanceCheap((int)checkPos.X, (int)checkPos.Y, Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y, 8) && Assets.screenManager.IsTopScreen(this))
					{
						Assets.screenManager.drawmanager.DrawTooltip(new string[] { "You have this", "mod installed." });
					}
				}
				// The spinner stays at full opacity while requests run; its tooltip shows only at
				// full opacity.
				if (circleTransition > 0)
				{
					Color tcolor = Helpers.fadeColor(new Color(0, 0, 0, 192), circleTransition);
					Vector2 circlepos = listtopleft + new Vector2(-18, -18);
					Assets.screenManager.drawmanager.Draw(Sprites.helicopter.selector, circlepos, tcolor, Constants.worldTimer * -6.0f, 1.5f);
					if (circleTransition >= 1.0f && Helpers.GetDistanceCheap((int)circlepos.X, (int)circlepos.Y, Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y, 12) && Assets.screenManager.IsTopScreen(this))
					{
						Assets.screenManager.drawmanager.DrawTooltip(new string[] { "Retrieving data", "from server..." });
					}
				}
			}

			// draw no mods warning
			if (Transition >= 1.0f)
			{
				// Shown only after the requests have finished, so an empty list during loading
				// isn't reported as having no mods.
				if (modButtons == null || modButtons.Length <= 0)
				{
					if (fileShareState == FileShareState.Orders)
					{
						Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismo036, "No mods found.", listtopleft + new Vector2(halfBUTTONWIDTH, 288), Color.Black, 0.0f, TextAlign.CenterCenter, 1.2f);
					}
				}
			}

			for (int i = 0; i < menuButtons.Length; i++)
			{
				menuButtons[i].Draw(transitionOffset, 1.0f);
			}

			// draw question
			DrawTinyButton(0, Sprites.question, transitionOffset);

			// draw extra information only when transition is done, so it doesn't interfere with transitions.
			if (Transition >= 1.0f)
			{
				// Draw scrollbar
				DrawScrollBar();
				for (int i = 0; i < menuButtons.Length; i++)
				{
					menuButtons[i].DrawTooltip();
				}

				// draw sort strings
				if (canSort)
				{
					for (int i = 0; i < sortButtons.Length; i++)
					{
						Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din015, sortButtons[i].name, new Vector2(sortButtons[i].PositionX - sortButtons[i].Width / 2, sortButtons[i].PositionY - sortButtons[i].Height / 2), !sortButtons[i].IsHovering ? new Color(0, 0, 0, 96) : Color.Black, 0.0f, TextAlign.leftTop, 0.5f);
					}
				}

				// draw getting listing message
				if (showGettingListingMessage)
				{
					// Drawn until the listing reply arrives, whatever its result.
					Assets.screenManager.drawmanager.Draw(Sprites.menu.hoverCircle, Helpers.GetScreenCenter(), new Color(0, 0, 0, 128), Constants.worldTimer * -3.0f, 1.5f);
				}
			}
		}

		/// <summary>
		/// Drawn only after canSort. The knob's Y runs from 4 pixels below the track top down to
		/// the track bottom according to scrollbarPos.
		/// </summary>
		private void DrawScrollBar()
		{
			if (!canSort)
			{
				return;
			}
			Vector2 scrollbuttPos = new Vector2(Constants.optionsData.VideoWidth / 2 + 512 - 20, 0);
			scrollbuttPos.Y = Helpers.Lerp((float)(Constants.optionsData.VideoHeight / 2 - 320 + 4), Constants.optionsData.VideoHeight / 2 + 285, scrollbarPos);
			Assets.screenManager.drawmanager.Draw(Sprites.blank, new Vector2(Constants.optionsData.VideoWidth / 2 + 512 - BUTTONHEIGHT, Constants.optionsData.VideoHeight / 2 - 320 + 4), new Color(135, 120, 70, 128), 0.0f, new Vector2(0, 0), new Vector2(4.5f, 600));
			Assets.screenManager.drawmanager.Draw(Sprites.menu.checkbox28Button, scrollbuttPos, new Color(135, 120, 70), 0.0f, 1.0f);
		}

		/// <summary>
		/// Draws an icon at a menu button's position, in UICOLOR normally and UI_BUTTONIDLE while
		/// that button is hovered.
		/// </summary>
		private void DrawTinyButton(int index, SpriteData image, Vector2 offset)
		{
			Assets.screenManager.drawmanager.Draw(image, new Vector2(menuButtons[index].PositionX, menuButtons[index].PositionY) + offset, !menuButtons[index].IsHovering ? Constants.UICOLOR : Constants.UI_BUTTONIDLE, 0.0f, 1.0f);
		}

		/// <summary>
		/// Draws a dark 650x60 backing centered on screen with the text centered on it.
		/// </summary>
		private void DrawBanner(string text)
		{
			int TUTORIALWIDTH = 650;
			int TUTORIALHEIGHT = 60;

			Assets.screenManager.drawmanager.Draw(Sprites.tutorialBG, Helpers.GetScreenCenter() + new Vector2(TUTORIALWIDTH / -2, TUTORIALHEIGHT / -2), new Color(0, 0, 0, 192), 0.0f, new Vector2(0, 0), new Vector2(TUTORIALWIDTH, TUTORIALHEIGHT));
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid045, text, Helpers.GetScreenCenter() + new Vector2(0, -7), Constants.UICOLOR, 0.0f, TextAlign.CenterCenter, 1.5f);
		}
	}
}
