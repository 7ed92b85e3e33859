/*
 * Debug tooling screens. DebugMenu stacks sixteen buttons down the screen; most open a test
 * screen, reload mod data or clear the screen stack to start a game mode, and number keys can
 * press the first buttons without the mouse. DiffViewer reads the mod file of the loaded mod and
 * of example_mod into key/value dictionaries, keeps only the keys whose values differ, and draws
 * them as a scrollable three-column table. FontViewer draws a sample line in every font at an
 * adjustable scale. InputViewer polls the keyboard each frame and records typed text through a
 * window event, while SpriteData and DisplayValue are plain holders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SFML.Graphics;
using Color = SFML.Graphics.Color;
using Vector2 = SFML.Graphics.Vector2;

namespace TalnoNo
{
	/// <summary>
	/// Pairs an image sheet with a source rectangle on that sheet; the constructor only stores both
	/// values.
	/// </summary>
	public class SpriteData
	{
		public Assets.Images imageSheet;
		public System.Drawing.Rectangle rectangle;
		
		public SpriteData( Assets.Images sheet, System.Drawing.Rectangle rect )
		{
			imageSheet = sheet;
			rectangle = rect;
		}
	}
	
	internal class DebugMenu : Screen
	{
		/// <summary>
		/// Order matters: PositionMenuItems stacks the buttons in array order, the drawn numbers
		/// are array index plus one, and VirtualPress indexes into this array.
		/// </summary>
		MenuButton[] buttons;
		const int BUTTONWIDTH = 350;
		string[] comicfilenames;
		/// <summary>
		/// Remembers the last comic name entered so the next name prompt starts with it; empty
		/// until a name has been chosen once.
		/// </summary>
		string defaultcomic = string.Empty;
		
		public DebugMenu()
		{
			// Very short transitions make the menu appear and leave almost at once.
			transitionOnTime = 0.01f;
			transitionOffTime = 0.01f;
			
			// Every button is created at 0,0 because PositionMenuItems places them all after the
			// array is built.
			MenuButton menubuttonNewGeo = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnNewGeo ) );
			menubuttonNewGeo.name = "new geoscape";
			
			MenuButton menubuttonNewCity = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnNewCity ) );
			menubuttonNewCity.name = "new cityscape";
			
			MenuButton menubuttonComicTest = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnComicTest ) );
			menubuttonComicTest.name = "TeltavelComic";
			
			MenuButton menubuttonComicFile = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnComicFiles ) );
			menubuttonComicFile.name = "comic file listing";
			
			MenuButton menubuttonFontViewer = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnFontViewer ) );
			menubuttonFontViewer.name = "font viewer";
			
			MenuButton menubuttonTitleScreen = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnTitlescreen ) );
			menubuttonTitleScreen.name = "goto titlescreen";
			
			MenuButton menubuttonTextScreen = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnTextScreen ) );
			menubuttonTextScreen.name = "imagepopup test";
			
			MenuButton menubuttonLoadMod = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnLoadMod ) );
			menubuttonLoadMod.name = "reload Manifest file";
			
			MenuButton menubuttonZedIntel = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnZedp ) );
			menubuttonZedIntel.name = "zedpedia test";
			
			MenuButton menubuttonInputTest = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnInputTest ) );
			menubuttonInputTest.name = "input test";
			
			MenuButton menubuttonDiff = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnDiffTest ) );
			menubuttonDiff.name = "Mod Diff";

			MenuButton menubuttonSteamStats = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnViewStats ) );
			menubuttonSteamStats.name = "Steam stats";
			
			MenuButton menubuttonMP = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnMP ) );
			menubuttonMP.name = "Multiplayer Beta";
			
			MenuButton menubuttonShowDemo = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnPAX ) );
			menubuttonShowDemo.name = "Toggle ShowDemo mode";
			
			MenuButton menubuttonModCuller = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnModCull ) );
			menubuttonModCuller.name = "Mod culler";
			
			MenuButton menubuttonExit = new MenuButton( 0, 0, BUTTONWIDTH, 50, new EventHandler<EventArgs>( OnCancel ) );
			menubuttonExit.name = "exit debugmenu";
			
			buttons = new MenuButton[] { menubuttonNewGeo,
										  menubuttonNewCity,
										  menubuttonComicTest,
										  menubuttonComicFile,
										  menubuttonFontViewer,
										  menubuttonTitleScreen,
										  menubuttonTextScreen,
										  menubuttonLoadMod,
										  menubuttonZedIntel,
										  menubuttonInputTest,
										  menubuttonDiff,
										  menubuttonSteamStats,
										  menubuttonMP,
										  menubuttonShowDemo,
										  menubuttonModCuller,
										  menubuttonExit };
			
			// Shows the console while the debug menu is open.
			Assets.screenManager.console.SetShow( true );
			
			// Must run after the buttons array exists, since it walks that array.
			PositionMenuItems();
		}

		void OnModCull( object sender, EventArgs e )
		{
			Assets.screenManager.AddScreen( new ModCuller() );
		}
		
		void OnPAX( object sender, EventArgs e )
		{
			// Flips the option, shows its new value in a popup, then clears every screen and
			// restarts at the title screen so the new mode takes effect from there.
			Constants.optionsData.IsPaxDemo = !Constants.optionsData.IsPaxDemo;
			Assets.screenManager.AddScreen( new Popup( "ShowDemo mode",
										"ShowDemo mode: " + Constants.optionsData.IsPaxDemo.ToString() ) );
			
			ScreenManager.KillAllScreens();
			ScreenManager.AddScreen( new TitleScreen() );
		}
		
		void OnMP( object sender, EventArgs e )
		{
			ScreenManager.AddScreen( new MultiplayerMenu() );
		}
		
		void OnViewStats( object sender, EventArgs e )
		{
		}
		
		void OnDiffTest( object sender, EventArgs e )
		{
			// Compares the currently loaded mod against example_mod; DiffViewer exits itself with
			// a popup if no mod name is set.
			Assets.screenManager.AddScreen( new DiffViewer( Constants.loadedModName ) );
		}
		
		/// <summary>
		/// Lays the buttons out in a single column at x 500, starting at y 50 and stepping 46 each,
		/// so the sixteenth button lands at 50 + 15 × 46 = 740.
		/// </summary>
		public override void PositionMenuItems()
		{
			
			Point optionsPosition = new Point( 500, 50 );
			
			for (int c = 0; c < buttons.Length; c++)
			{
				buttons[c].SetPosition( optionsPosition.X, optionsPosition.Y );
				
				optionsPosition.Y += 46;
			}
		}
		
		void OnInputTest( object sender, EventArgs e )
		{
			Assets.screenManager.AddScreen( new InputViewer() );
		}
		
		void OnZedp( object sender, EventArgs e )
		{
			// Collects the .zep files in content/zedpedia; the loop below strips the extension so
			// the viewer gets bare entry names.
			string[] files = Helpers.io.GetFileNames( Path.Combine( "content", "zedpedia" ), "zep" );
			
			for ( int i = 0; i < files.Length; i++ )
			{
				files[i] = files[i].Replace( ".zep", string.Empty );
			}
			
			Assets.screenManager.AddScreen( new Zedpedia( files, null ) );
		}
		
		/// <summary>
		/// Re-reads the manifest of the loaded mod and rebuilds the derived constants from it, in
		/// that order; the bark sound confirms completion.
		/// </summary>
		void OnLoadMod( object sender, EventArgs e )
		{
			Constants.GetManifestDictionary( Constants.loadedModName );
			Constants.InitializeVariables();
			Assets.screenManager.audiomanager.PlaySound( "bark" );
		}
		
		void OnTextScreen( object sender, EventArgs e )
		{
			// The {0} placeholder is left unformatted, so the popup shows it literally.
			string desc = "Because you destroyed all Zed before nightfall, you've CAPTURED this territory.\n\nCaptured territories give you {0} victory points every month.";
			
			ImagePopup pop = new ImagePopup( "TERRITORY CAPTURED!", desc );
			pop.SetImage( Sprites.flagvictory );
			Assets.screenManager.AddScreen( pop  );
		}
		
		void OnComicFiles( object sender, EventArgs e )
		{
			// Only stores the file names; Draw lists them on the right side of the screen once
			// this array is non-empty.
			comicfilenames = Helpers.io.GetFileNames( Path.Combine( "content", "comics" ), "txt" );
		}
		
		void OnComicTest( object sender, EventArgs e )
		{
			// Opens a text prompt prefilled with the last comic name; OnChooseComic receives the
			// result.
			Screen ns = new NameCustomizer( "comic filename (do not include .txt extension)",
															   new EventHandler<GenericArgs>( OnChooseComic ),
															   defaultcomic );
			
			ns.transitionOnTime = 0.1f;
			ScreenManager.AddScreen( ns  );
		}
		
		void OnChooseComic( object sender, GenericArgs e )
		{
			// A null argument is ignored so that no comic screen opens.
			if ( e == null ) return;
			string filename = e.string01;
			// Saved before opening the comic so a later prompt is prefilled with this name.
			defaultcomic = filename;
			
			this.ScreenManager.AddScreen( new ComicScreen( filename, null ) );
		}
		
		void OnNewGeo( object sender, EventArgs e )
		{
			// Clears the whole screen stack first so the new geoscape becomes the only screen.
			ScreenManager.KillAllScreens();
			ScreenManager.AddScreen( new GeoScape( null, Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS] ) );
		}
		
		/// <summary>
		/// Builds a bare campaign in place of a saved one, so a city mission can be started
		/// directly from the debug menu.
		/// </summary>
		void OnNewCity( object sender, EventArgs e )
		{
			ScreenManager.KillAllScreens();
			
			CampaignData cdata = new CampaignData();
			
			// The player gets two nectar bombs, one extra max bomb and a blank active card, giving
			// a playable minimal loadout.
			cdata.player = new Player( new bool[16] );
			
			cdata.player.AddNectarBomb( "necta bmbza" );
			cdata.player.AddNectarBomb( "nectar bombza" );
			cdata.player.AddMaxBombs( 1, "bomb squad" );
			
			cdata.player.SetActiveCard( new Card() );
			
			// A 16×16 region grid plus eight territories, all at the origin and numbered 0 to 7.
			cdata.regions = new int[16,16];
			
			cdata.territories = new Territory[8];
			for ( int c = 0; c < cdata.territories.Length; c++)
			{
				cdata.territories[c] = new Territory( new Point( 0, 0 ), c );
			}
			
			// The city runs under a new GeoScape built from this campaign data, with a rescue
			// mission and a random integer drawn from almost the full int range.
			ScreenManager.AddScreen(
				new CityScape(new GeoScape( cdata, Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS] ),
				              0,
				              MissionType.rescue,
				              Helpers.RandInt( int.MinValue + 1, int.MaxValue ),
				              60
				             ) );
		}
		
		void OnFontViewer( object sender, EventArgs e )
		{
			ScreenManager.AddScreen( new FontViewer() );
		}
		
		void OnTitlescreen( object sender, EventArgs e )
		{
			ScreenManager.KillAllScreens();
			ScreenManager.AddScreen( new TitleScreen() );
		}
		
		void OnCancel( object sender, EventArgs e )
		{
			ExitScreen();
		}
		
		/// <summary>
		/// Ctrl+C shortcut. Reads content/data/comics.txt, strips comments from it, and replaces
		/// the profile's unlocked comic list with the remaining entries. It also marks the campaign
		/// as completed. A missing or empty file returns before the profile is touched.
		/// </summary>
		void UnlockComics()
		{
			string comics = Helpers.io.GetFileContents( Helpers.ContentPath( "content", "data", "comics.txt" ) );
			
			if ( string.IsNullOrEmpty( comics ) ) return;
			
			string[] values = Helpers.CommentStrip( comics );
			
			Constants.profileData.comicsUnlocked = new string[values.Length];
			
			for (int c = 0; c < values.Length; c++){
				
				Constants.profileData.comicsUnlocked[c] = values[c];
				
			}
			
			Assets.screenManager.audiomanager.PlaySound( "bark" );
			Constants.profileData.hasCompletedCampaign = true;
		}
		
		/// <summary>
		/// Escape closes the menu, and Ctrl+C unlocks the comics. Number keys press buttons through
		/// VirtualPress: keys 1 to 9 press array indices 0 to 8 and the zero key presses index 10.
		/// Because the checks form an else-if chain, at most one virtual press happens per frame
		/// and the lowest key wins. Mouse input is then passed on to every button.
		/// </summary>
		public override void UpdateInput( float elapsedTime, InputManager inputManager )
		{
			if ( inputManager.PressEsc )
			{
				OnCancel( null, null );
			}
			
			if ( inputManager.PressC && inputManager.HoldControl )
			{
				UnlockComics();
			}
			
			//VIRTUALPRESS BUTTONS START
			if ( inputManager.Press1 )
			{
				VirtualPress( 0 );
			} else if ( inputManager.Press2 )
			{
				VirtualPress( 1 );
			} else if ( inputManager.Press3 )
			{
				VirtualPress( 2 );
			} else if ( inputManager.Press4 )
			{
				VirtualPress( 3 );
			} else if ( inputManager.Press5 )
			{
				VirtualPress( 4 );
			} else if ( inputManager.Press6 )
			{
				VirtualPress( 5 );
			} else if ( inputManager.Press7 )
			{
				VirtualPress( 6 );
			} else if ( inputManager.Press8 )
			{
				VirtualPress( 7 );
			} else if ( inputManager.Press9 )
			{
				VirtualPress( 8 );
			} else if ( inputManager.Press0 ) //zero key
			{
				VirtualPress( 10 );
			}
			//VIRTUALPRESS BUTTONS END
			
			for ( int c = 0; c < buttons.Length; c++ )
				buttons[c].UpdateInput( elapsedTime, inputManager );
		}
		
		/// <summary>
		/// Presses the button at the given array index; an index outside the array matches no
		/// button and does nothing.
		/// </summary>
		void VirtualPress( int index )
		{
			for ( int c = 0; c < buttons.Length; c++ )
			{
				if ( c == index )
				{
					buttons[c].DoClick();
					return;
				}
			}
		}
		
		public override void Draw( float elapsedTime )
		{
			// Draws a mostly opaque white fade over whatever screen lies beneath before drawing
			// the menu itself.
			ScreenManager.drawmanager.DrawFade( new Color( 255, 255, 255, 192 ) );
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.din027,
				"ATOM ZOMBIE DEBUG MENU",
				new Vector2( 20f, -5f ),
				Color.Black,
				0f, TextAlign.leftTop,
				0.9f );
			
			for ( int c = 0; c < buttons.Length; c++ )
			{
				buttons[c].Draw();
				
				// Each button's number sits left of it: PositionX minus half the button width
				// (175) minus 30, and 10 pixels above its PositionY.
				Assets.screenManager.drawmanager.DrawString(
					Assets.Fonts.accid045,
					"" + (c + 1),
					new Vector2( buttons[c].PositionX - BUTTONWIDTH / 2 - 30, buttons[c].PositionY - 10),
					Color.Black,
					0f, TextAlign.leftCenter, 1.5f );
			}
			
			// Help text for the comic screen's hotkeys, bottom-aligned so it ends just above y
			// 200.
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				"TeltavelComic hotkeys:" + "\n" +
				"F12 = reload comic." + "\n" +
				"left/right arrow = navigate." + "\n" +
				"Numpad 2,4,6,8: panel position" + "\n" +
				"Numpad 5: show panel stats" + "\n" +
				"+,-: zoom" + "\n" +
				"pause: pause" + "\n" +
				"Hold 1/2/3 + Numpad 4268: nudge text" + "\n" +
				"Hold 1/2/3 + Numpad 5: text stat",
				new Vector2( 30f, 200f ),
				Color.Black,
				0f, TextAlign.leftBottom,
				0.6f);
			
			//spit out any comic file names
			if (comicfilenames != null && comicfilenames.Length > 0)
			{
				// The header is bottom-aligned at the same point where the first file name is
				// drawn top-aligned, so it sits directly above the list; each following name is 20
				// pixels lower.
				Vector2 pos = new Vector2( 700, 20f );
				Assets.screenManager.drawmanager.DrawString(
					Assets.Fonts.share018,
					"COMIC FILES:",
					pos,
					Color.Black,
					0f, TextAlign.leftBottom,
					0.6f);
				
				for (int c = 0; c < comicfilenames.Length; c++)
				{
					Assets.screenManager.drawmanager.DrawString(
						Assets.Fonts.share018,
						comicfilenames[c],
						pos,
						Color.Black,
						0f, TextAlign.leftTop,
						0.6f);
					
					pos.Y += 20;
				}
			}
		}
	}
	
	/// <summary>
	/// One row of the diff table: the key, its value in the loaded mod and its value in
	/// example_mod.
	/// </summary>
	internal class DisplayValue
	{
		public string key;
		public object originalValue;
		public object modValue;
		
		public DisplayValue()
		{
		}
	}
	
	/// <summary>
	/// Loads on Initialize. Requests example_mod through StorageManager, then ParseInfo fills
	/// displayValues and fileInfo, which Draw reads. offsetY is the vertical scroll: it is always
	/// zero or negative and shifts every drawn line upward.
	/// </summary>
	internal class DiffViewer : Screen
	{
		int offsetY;
		
		string modname;
		List<DisplayValue> displayValues;
		MenuButton[] menuButtons;
		string fileInfo;
		/// <summary>
		/// Last mouse Y seen while dragging; UpdateInput adds the movement since this value to
		/// offsetY.
		/// </summary>
		int mouseClickPos;
		
		public DiffViewer( string modName )
		{
			modname = modName;
			
			// Buttons form a column 220 pixels in from the right edge, starting 200 below the
			// vertical centre and spaced 60 apart.
			Point button = new Point( Constants.optionsData.VideoWidth - 220, Constants.optionsData.VideoHeight / 2 + 200 );
			
			MenuButton buttonRefresh = new MenuButton( button.X, button.Y, 400, 50, new EventHandler<EventArgs>( OnRefresh ) );
			buttonRefresh.name = "REFRESH (F5)";
			button.Y += 60;
			
			MenuButton buttonEdit = new MenuButton( button.X, button.Y, 400, 50, new EventHandler<EventArgs>( OnEdit ) );
			buttonEdit.name = "EDIT MOD (E)";
			button.Y += 60;
			
			MenuButton buttonExit = new MenuButton( button.X, button.Y, 400, 50, new EventHandler<EventArgs>( OnExit ) );
			buttonExit.name = "EXIT (ESC)";
			button.Y += 60;
			
			menuButtons = new MenuButton[] { buttonRefresh,
											buttonEdit,
											buttonExit };
		}
		
		/// <summary>
		/// Refresh only works once a parse has produced a list; it then clears the list and parses
		/// both mod files again from disk.
		/// </summary>
		void OnRefresh( object sender, EventArgs e )
		{
			if ( displayValues == null )
			{
				Assets.screenManager.audiomanager.PlaySound( "clickerror" );
				return;
			}
			
			Assets.screenManager.audiomanager.PlaySound( "cashbeep" );
			displayValues.Clear();
			
			ModDownloadComplete( null, null );
		}
		
		/// <summary>
		/// Opens the loaded mod's mod file in its associated external program; if the process fails
		/// to start, an error popup shows the attempted path instead.
		/// </summary>
		void OnEdit( object sender, EventArgs e )
		{
			string path = StorageManager.GetModFullPath( modname );
			path = Path.Combine( path, StorageManager.MODFILE );
			
			try
			{
				Process.Start( path );
				Assets.screenManager.audiomanager.PlaySound( "chime" );
			}
			catch
			{
				Assets.screenManager.audiomanager.PlaySound( "clickerror" );
				Popup p = new Popup( "ERROR", string.Format( "Couldn't open: \"{0}\"", path  ) );
				Assets.screenManager.AddScreen( p );
			}
		}
		
		void OnExit( object sender, EventArgs e )
		{
			Assets.screenManager.audiomanager.PlaySound( "whoosh" );
			ExitScreen();
		}
		
		/// <summary>
		/// With no mod name the screen shows a popup and closes itself. Otherwise it asks
		/// StorageManager to download example_mod with ModDownloadComplete as the callback. If that
		/// request returns false, the code parses the local files at once.
		/// </summary>
		public override void Initialize()
		{
			if ( string.IsNullOrEmpty( modname ) )
			{
				Assets.screenManager.audiomanager.PlaySound( "clickerror" );
				Assets.screenManager.AddScreen( new Popup( "NO MOD LOADED", "Go load a mod!"  ) );
				ExitScreen();
				return;
			}
			
			if ( StorageManager.DownloadMod( "example_mod", ModDownloadComplete ) )
			{
				Assets.screenManager.audiomanager.PlaySound( "cashbeep" );
			}
			else
			{
				Assets.screenManager.audiomanager.PlaySound( "clickerror" );
				Assets.screenManager.AddScreen( new Popup( "FALLBACK", "Failed to initialize online connection. Using local data." ) );
				ModDownloadComplete( null, null );
			}
		}
		
		/// <summary>
		/// Both the download callback and the local path end here; the event arguments are not
		/// read, so the parse always works from files on disk.
		/// </summary>
		void ModDownloadComplete( object sender, System.Net.DownloadStringCompletedEventArgs e )
		{
			displayValues = this.ParseInfo( modname );
		}
		
		/// <summary>
		/// Returns null and closes the screen if either mod file yields no entries. Otherwise each
		/// key from the loaded mod is kept only when example_mod also has that key with a different
		/// value, compared case-insensitively as strings. For example, "speed 12" against "speed
		/// 10" is listed, "speed 12" against "SPEED 12" is not, and a key found only in the mod is
		/// dropped.
		/// </summary>
		List<DisplayValue> ParseInfo( string currentMod )
		{
			Dictionary<string, object> baseDictionary = GetDictionary( "example_mod" );
			Dictionary<string, object> modDictionary = GetDictionary( currentMod );
			
			if ( baseDictionary == null )
			{
				Assets.screenManager.audiomanager.PlaySound( "clickerror" );
				Assets.screenManager.AddScreen( new Popup( "ERROR", "Failed to load default example_mod."  ) );
				ExitScreen();
				return null;
			}
			
			if ( modDictionary == null )
			{
				Assets.screenManager.audiomanager.PlaySound( "clickerror" );
				Assets.screenManager.AddScreen( new Popup( "ERROR", "Failed to load " + currentMod + " mod."  ) );
				ExitScreen();
				return null;
			}
			
			List<DisplayValue> values = new List<DisplayValue>();
			
			foreach ( KeyValuePair<string,object> mpair in modDictionary )
			{
				object original;
				if ( StringExists( mpair.Key, mpair.Value, baseDictionary, out original  ) )
				{
					continue;
				}
				
				// StringExists leaves original null when example_mod lacks the key, so keys added
				// by the mod are skipped here.
				if ( original == null )
				{
					continue;
				}
				
				DisplayValue dval = new DisplayValue();
				dval.key = mpair.Key;
				dval.modValue = mpair.Value;
				dval.originalValue = original;
				
				values.Add( dval );
			}
			
			// Set only on a successful parse, so the header info stays empty if either file failed
			// to load.
			fileInfo = GetFileInfo( currentMod );
			
			return values;
		}
		
		/// <summary>
		/// Builds the header text from the mod's author, folder path, creation date and last-update
		/// date. If the mod data file can't be loaded, the author shows as empty. The date helpers
		/// are each given the path in a one-element array, and the first result is used.
		/// </summary>
		string GetFileInfo( string mod )
		{
			string path = StorageManager.GetModFullPath( modname );
			string author, website, aboutdesc;
			
			if ( !Helpers.LoadModDataFile( path, out author, out website, out aboutdesc ) )
			{
				author = string.Empty;
			}
			
			string output = string.Format(
				"Author: {0}\n\nFile location: {1}\n\nCreated: {2}\nLast updated: {3}",
				author,
				path,
				StorageManager.GetFileCreationDates( new string[] { path } )[0],
				StorageManager.GetFileDates( new string[] { path } )[0] );
			
			return output;
		}
		
		/// <summary>
		/// Returns true only when the key is in the base dictionary and both values match as
		/// strings, ignoring case under the invariant culture. In every other case it returns
		/// false, and originalValue holds the base value or null.
		/// </summary>
		bool StringExists( string textkey, object value, Dictionary<string, object> baseDictionary, out object originalValue )
		{
			originalValue = null;
			
			if ( baseDictionary.TryGetValue( textkey, out originalValue ) )
			{
				string stringValue = value.ToString();
				string stringOriginal = originalValue.ToString();
				
				if ( string.Compare( stringValue, stringOriginal, true, System.Globalization.CultureInfo.InvariantCulture ) == 0 )
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Removes the first "{...}" block, braces included, using the first '{' and the first '}'.
		/// For "a{xyz}b" the positions are 1 and 5, count is 4, and Remove(1, 5) leaves "ab". Text
		/// is returned unchanged if either brace is missing or the first '}' comes before the first
		/// '{'.
		/// </summary>
		string removeDescription( string rawString )
		{
			int firstbracket = rawString.IndexOf( "{", System.StringComparison.CurrentCultureIgnoreCase );
			if ( firstbracket < 0 ) return rawString;
			int secondbracket = rawString.IndexOf( "}", System.StringComparison.CurrentCultureIgnoreCase );
			if ( secondbracket < 0 ) return rawString;
			if ( secondbracket <= firstbracket ) return rawString;
			
			int count = secondbracket - firstbracket;
			rawString = rawString.Remove( firstbracket, count + 1 );
			return rawString;
		}
		
		/// <summary>
		/// Parses a mod file into key/value pairs. Blank lines and the first brace block are
		/// removed first, and any line containing "//" is dropped entirely, not just cut at the
		/// marker. A line becomes an entry only when it splits into exactly two space- or
		/// tab-separated tokens, so "speed 12" gives speed→12 while "name big zed" is skipped. The
		/// first occurrence of a key wins. A missing file or one with no valid entries returns
		/// null.
		/// </summary>
		Dictionary<string,object> GetDictionary( string modName )
		{
			if ( string.IsNullOrEmpty( modName ) )
				return null;
			
			string modfilepath = Path.Combine( StorageManager.GetModFullPath( modName ), StorageManager.MODFILE );
			string contents = Helpers.io.GetFileContents( modfilepath );
			if ( string.IsNullOrEmpty( contents ) ) return null;
			
			//trim blank lines
			contents = Helpers.io.RemoveEmptyLines( contents );
			contents = removeDescription( contents );
			
			string[] lines = contents.Split( new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries );
			
			//get rid of comments
			for ( int c = 0; c < lines.Length; c++ )
			{
				lines[c] = lines[c].Trim();
				
				bool has = lines[c].Contains( "//" );
				
				if ( has )
				{
					lines[c] = string.Empty;
				}
			}
			
			Dictionary<string, object> values = new Dictionary<string, object>();
			
			for (int x = 0; x < lines.Length; x++)
			{
				if ( string.IsNullOrEmpty( lines[x] ) ) continue;
				
				string[] pair = lines[x].Split( new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
				
				if ( pair.Length < 2 || pair.Length > 2 ) continue;
				
				for (int y = 0; y < pair.Length; y++)
				{
					pair[y] = pair[y].Trim();
				}
				
				if ( values.ContainsKey( pair[0] ) ) continue;
				
				values.Add( pair[0], pair[1] );
			}
			
			if ( values.Count <= 0 ) return null;
			
			return values;
		}
		
		/// <summary>
		/// Dragging with the left button scrolls by the mouse's vertical movement since the last
		/// frame. Wheel, arrow and page keys move 100 pixels per press, and middle click or Home
		/// resets the scroll to the top.
		/// </summary>
		public override void UpdateInput( float elapsedTime, InputManager inputManager )
		{
			if ( inputManager.MouseLeftClick )
			{
				mouseClickPos = inputManager.MousePos.Y;
			}
			
			if ( inputManager.MouseLeftHeld )
			{
				offsetY += inputManager.MousePos.Y - mouseClickPos;
				mouseClickPos = inputManager.MousePos.Y;
			}
			
			if ( inputManager.PressEsc || inputManager.PressSpacebar )
			{
				ExitScreen();
			}
			
			if ( inputManager.MouseWheelDown || inputManager.PressDown || inputManager.PressPgdn ) offsetY -= 100;
			if ( inputManager.MouseWheelUp || inputManager.PressUp || inputManager.PressPgup ) offsetY += 100;
			if ( inputManager.MouseMiddleClick || inputManager.PressHome ) offsetY = 0;
			
			if ( inputManager.PressF5 ) OnRefresh( null, null );
			if ( inputManager.PressE ) OnEdit( null, null );
			if ( inputManager.PressEsc ) OnExit( null, null );
			
			for ( int c = 0; c < menuButtons.Length; c ++ )
			{
				menuButtons[c].UpdateInput( elapsedTime, inputManager );
			}
			
			//has to be after input
			if ( offsetY > 0 ) offsetY = 0;
		}
		
		public override void Draw( float elapsedTime )
		{
			// Paper background and text colours fade with the screen's transition value.
			Assets.screenManager.drawmanager.DrawPaper( 0f, 0f, Constants.optionsData.VideoWidth, Constants.optionsData.VideoHeight, Helpers.fadeColor( Constants.PAPERCOLOR, Transition ) );
			
			Color colorOpaque = Helpers.fadeColor( Color.Black, Transition );
			Color colorTransparent = Helpers.fadeColor( new Color( 0, 0, 0, 112 ), Transition );
			
			// All text starts from the scroll offset: the title is at offsetY + 20, the file info
			// at + 55, and the table header at + 175.
			Vector2 textPos = new Vector2( 30f, offsetY );
			
			textPos.Y += 20;
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.accid027,
				modname,
				textPos,
				colorOpaque,
				0f, TextAlign.leftTop,
				0.9f );
			
			textPos.Y += 35;
			
			if ( !string.IsNullOrEmpty( fileInfo ) )
			{
				Assets.screenManager.drawmanager.DrawString(
					Assets.Fonts.share018,
					fileInfo,
					textPos,
					colorOpaque,
					0f, TextAlign.leftTop,
					0.6f );
			}
			
			textPos.Y += 120;
			
			//draw botton stuff
			Vector2 transitionOffset = new Vector2();
			// The button column's horizontal offset follows the transition, so the buttons move as
			// the screen fades in and out.
			transitionOffset.X += Helpers.PopLerp( 220, -30, 0, Transition );

			for ( int c = 0; c < menuButtons.Length; c ++ )
			{
				menuButtons[c].Draw( transitionOffset, 1f );
			}
			
			//has to be after offsetY stuff
			if ( displayValues == null )
			{
				DrawAllLinesSame();
				return;
			}
			
			if ( displayValues.Count <= 0 )
			{
				DrawAllLinesSame();
				return;
			}
			
			// The three columns sit at x 30, 330 and 400; the original-value column uses the
			// translucent colour so the mod's values stand out.
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				"Parameter",
				textPos + new Vector2( 0, 9) ,
				colorOpaque,
				0f, TextAlign.leftTop,
				0.6f );
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				"Mod",
				textPos + new Vector2( 300, 9),
				colorOpaque,
				0f, TextAlign.leftTop,
				0.6f  );
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				"Original",
				textPos + new Vector2( 370, 9),
				colorTransparent,
				0f, TextAlign.leftTop,
				0.6f  );
			
			textPos.Y += 35;
			
			// Rows are 23 pixels apart, starting 35 below the header line; null fields are left
			// blank rather than drawn.
			for ( int c = 0; c < displayValues.Count; c++ )
			{
				if ( displayValues[c].key != null )
				{
					Assets.screenManager.drawmanager.DrawString(
						Assets.Fonts.share018,
						displayValues[c].key,
						textPos,
						colorOpaque,
						0f, TextAlign.leftTop,
						0.6f );
				}
				
				if ( displayValues[c].modValue != null )
				{
					Assets.screenManager.drawmanager.DrawString(
						Assets.Fonts.share018,
						displayValues[c].modValue.ToString(),
						textPos + new Vector2( 300, 0),
						colorOpaque,
						0f, TextAlign.leftTop,
						0.6f );
				}
				
				if ( displayValues[c].originalValue != null )
				{
					Assets.screenManager.drawmanager.DrawString(
						Assets.Fonts.share018,
						displayValues[c].originalValue.ToString(),
						textPos + new Vector2( 370, 0),
						colorTransparent,
						0f, TextAlign.leftTop,
						0.6f );
				}
				
				textPos.Y += 23;
			}
		}
		
		/// <summary>
		/// Drawn at offsetY + 190, near where the first table row would be, and used both when
		/// parsing failed and when no keys differ.
		/// </summary>
		void DrawAllLinesSame()
		{
			Color colorTransparent = Helpers.fadeColor( new Color( 0, 0, 0, 112 ), Transition );
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.accid036,
				"No differences found.",
				new Vector2( 30, offsetY + 190 ) ,
				colorTransparent,
				0f, TextAlign.leftTop,
				1.2f );
		}
	}
	
	/// <summary>
	/// offset scrolls the font list in 100-pixel steps, and fontSize is the scale applied to every
	/// sample line.
	/// </summary>
	internal class FontViewer : Screen
	{
		int offset = 0;
		float fontSize = 1f;
		
		public FontViewer()
		{
		}
		
		public override void UpdateInput( float elapsedTime, InputManager inputManager )
		{
			if ( inputManager.PressRight )
			{
				// Control selects the fine step of 0.01 instead of 0.1; shrinking never goes below
				// 0.01.
				if ( inputManager.HoldControl ) fontSize += 0.01f;
				else fontSize += 0.1f;
			}
			
			if ( inputManager.PressLeft )
			{
				if ( inputManager.HoldControl ) fontSize = Math.Max( fontSize - 0.01f, 0.01f );
				else fontSize = Math.Max( fontSize - 0.1f, 0.01f );
			}
			
			if (inputManager.PressUp ) offset += 100;
			if (inputManager.PressDown  ) offset -= 100;
			
			
			// Rounding to two decimals removes float drift from repeated steps, so ten presses of
			// +0.1 from 1.0 display exactly 2 and not a long fraction.
			fontSize = (float)Math.Round( fontSize, 2 );

			
			if ( inputManager.PressEsc ) ExitScreen();
		}
		
		public override void Draw( float elapsedTime )
		{
			// Each font is reached by casting 0 to count − 1, so this lists every font only while
			// the Fonts values run contiguously from zero.
			int enums = Enum.GetValues( typeof( Assets.Fonts ) ).Length;
			
			ScreenManager.drawmanager.DrawFade( Color.White );
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.share018,
				"FONT VIEWER    RIGHT/LEFT = RESIZE FONT     CTRL = SIZE FINE TUNE     UP/DOWN = SCROLL",
				new Vector2( 10 , 10 ),
				new Color( 32, 96, 32 ),
				0f, TextAlign.leftTop,
				0.6f );

			Vector2 v = new Vector2( 30, 30 + offset );
			
			for ( int c = 0; c < enums; c++ )
			{
				ScreenManager.drawmanager.DrawString(
					(Assets.Fonts)c,
					"Font: " + ( (Assets.Fonts)c ).ToString() + "  Size: " + fontSize + "  The quick brown fox jumped over the lazy dog",
					v,
					Color.Black,
					0f, TextAlign.leftTop,
					fontSize );
				
				// Each sample line is 45 pixels below the previous one regardless of fontSize, so
				// large scales overlap neighbouring lines.
				v.Y += 45;
			}
		}
	}
	
	/// <summary>
	/// Shows raw keyboard state and typed text. Keys are polled every frame, while text arrives
	/// through the window's TextEntered event, which the constructor subscribes to.
	/// </summary>
	internal class InputViewer : Screen
	{
		bool[] keyboardState;
		/// <summary>
		/// Number of key codes polled each frame, from 0 to 319; it also sets the size of
		/// keyboardState.
		/// </summary>
		int MAXKEYBOARDKEYS = 320;
		/// <summary>
		/// Stays −1 until text has been typed; Draw shows nothing but its title while this is
		/// negative.
		/// </summary>
		int curKey = -1;
		string unicode = string.Empty;
		
		public InputViewer()
		{
			keyboardState = new bool[MAXKEYBOARDKEYS];
			Assets.screenManager.App.TextEntered += UpdateTextEvent;
		}
		
		public override void UpdateInput( float elapsedTime, InputManager inputManager )
		{
			if ( inputManager.PressEsc ) ExitScreen();
			
			// Overwrites every slot each frame, so the array reflects only the keys held during
			// the current update.
			for ( int c = 0; c < MAXKEYBOARDKEYS; c++ )
			{
				if ( Assets.screenManager.App.Input.IsKeyDown( (SFML.Window.KeyCode)c ) )
				{
					keyboardState[c] = true;
				}
				else
				{
					keyboardState[c] = false;
				}
			}
			
		}
		
		/// <summary>
		/// Keeps the whole entered string and records the code of its last character as curKey.
		/// </summary>
		void UpdateTextEvent( object sender, SFML.Window.TextEventArgs e )
		{
			unicode = e.Unicode;
			for (int c = 0; c < e.Unicode.Length; c++)
			{
				char ch = e.Unicode[c];
				curKey = ch;
			}
		}
		
		public override void Draw( float elapsedTime )
		{
			ScreenManager.drawmanager.DrawFade( Color.White );
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.din036,
				"input viewer      press ESC to exit.",
				new Vector2( 50, 50 ),
				Color.Black,
				0f, TextAlign.leftTop,
				1.2f );
			
			// This early return also hides the pressed-key list until some text has been entered.
			if ( curKey < 0 ) return;
			
			string output = string.Format( "Key: {0}", curKey );
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.accid099,
				output,
				new Vector2( 50f, 80 ),
				Color.Black,
				0f, TextAlign.leftTop,
				3 );
			
			Assets.screenManager.drawmanager.DrawString(
				Assets.Fonts.accid099,
				"unicode: " + unicode,
				new Vector2( 50f, 180 ),
				Color.Black,
				0f, TextAlign.leftTop,
				3 );
			
			int yPos = 100;
			
			for ( int c = 0; c < keyboardState.Length; c++ )
			{
				if ( !keyboardState[c] ) continue;
				
				string name = string.Empty;
				
				try
				{
					// The cast key code is turned into its name; if that throws, the name stays
					// empty and the line is drawn in black instead of orange.
					name = ((SFML.Window.KeyCode)c).ToString();
				}
				catch
				{
					
				}
				
				string keycode = string.Format( "pressed: {0}       {1}", c, name );
				
				Assets.screenManager.drawmanager.DrawString(
					Assets.Fonts.accid036,
					keycode,
					new Vector2( 450, yPos ),
					name != string.Empty ? new Color( 255, 160, 000 ) : Color.Black,
					0f, TextAlign.leftTop,
					1.2f );
				
				// Each held key gets its own line, 30 pixels apart, starting at y 100 in the
				// right-hand column.
				yPos += 30;
			}
		}
	}
}
