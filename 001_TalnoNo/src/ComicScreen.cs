/*
 * Plays a scripted comic: a text file under content/comics names the image pieces and lists
 * panels, and a moving camera pans, rotates and zooms from panel to panel. The constructor parses
 * the file through LoadFile, ParseFiles, GetImages and ParseEntry into ComicInfo records, then
 * BaseConstructor prepares the camera's entry move. Update alternates between a moving state,
 * which eases the camera from start to target values, and an idle state, which drifts the camera
 * and counts down to the next panel. curTransition holds the progress for both states and is reset
 * to 0 on each switch. Draw renders every image through the camera and types out each panel's text
 * blocks in turn. With the console showing messages, keys edit the loaded values live.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
	public class ComicScreen : Screen
	{
		/// <summary>
		/// States of the camera. Since moving is the first member it is also the default, so a new
		/// screen begins with the entry move.
		/// </summary>
		enum ComicState
		{
			moving,
			idle,
			dormant
		}

		private const int BUTTONSIZE = 50;

		/// <summary>
		/// Length of a panel-to-panel move. The ending exit checks curTransition against this
		/// value, while the move itself only ends at 1.0.
		/// </summary>
		private const float MOVETIME = .7F;
		private const float TEXTANIMTIME = .7F;

		/// <summary>
		/// Shared progress value: time toward the panel's idle time while idle, and eased move
		/// progress while moving.
		/// </summary>
		private float curTransition = 0;
		/// <summary>
		/// Index of the current panel. It goes one past the last panel during the ending move, so
		/// code that reads comicArray[curIndex] checks it first.
		/// </summary>
		private Int32 curIndex = 0;

		private EventHandler<EventArgs> doneEvent;
		/// <summary>
		/// Raised once the comic ends or fails to load, apart from doneEvent, which fires from
		/// Exited.
		/// </summary>
		public EventHandler<EventArgs> endpageEvent;

		private ComicInfo[] comicArray;
		private float curIdleTime;

		/// <summary>
		/// The cur values are the live camera used by Draw; start and target are the ends of the
		/// move being played.
		/// </summary>
		private Vector2 curPosition;
		private Vector2 startPosition;
		private Vector2 targetPosition;

		private float curAngle;
		private float startAngle;
		private float targetAngle;

		private float curSize;
		private float startSize;
		private float targetSize;

		private Sprite[] comicImages;
		/// <summary>
		/// Per-image offsets subtracted from the camera position when drawing, so every image moves
		/// with the same camera.
		/// </summary>
		private Point[] comicPositions;

		private String comicFilename;

		private MenuButton[] buttons;
		/// <summary>
		/// Reset to 0 by mouse activity. The navigation buttons are drawn only while it is below 1.
		/// </summary>
		private float mouseMoveTimer = 1;

		private ComicState comicState;
		private Boolean isPaused = false;

		/// <summary>
		/// Text drawn by Draw in debug mode, holding the last edited panel or text values.
		/// </summary>
		private String debugInfo = null;

		public ComicScreen(String filename, EventHandler<EventArgs> doneevent)
		{
			this.doneEvent = doneevent;

			this.comicFilename = filename;

			LoadFile(this.comicFilename);

			// Previous and next buttons, placed 150 and 80 pixels from the right edge and 60 from
			// the bottom.
			MenuButton button1 = new MenuButton(Constants.optionsData.VideoWidth - 150, Constants.optionsData.VideoHeight - 60, BUTTONSIZE, BUTTONSIZE, this.GotoPrevPanel);
			MenuButton button2 = new MenuButton(Constants.optionsData.VideoWidth - 80, Constants.optionsData.VideoHeight - 60, BUTTONSIZE, BUTTONSIZE, this.GotoNextPanel);

			this.buttons = new MenuButton[2] { button1, button2 };
		}

		/// <summary>
		/// The screen pauses when it loses focus only in debug mode, meaning when the console shows
		/// messages.
		/// </summary>
		public override void LostFocus()
		{
			if (!Assets.screenManager.console.ShowMessages)
				return;

			isPaused = true;
		}

		/// <summary>
		/// If parsing yields nothing, comicArray stays null, so Update and Draw return early while
		/// the screen exits.
		/// </summary>
		private void LoadFile(String filename)
		{
			ComicInfo[] comicinfo = ParseFiles(filename);

			if ((comicinfo == null) || (comicinfo.Length <= 0))
			{
				this.DoneScreen();
				this.DoEndPageEvent();
				return;
			}

			BaseConstructor(comicinfo);
		}

		/// <summary>
		/// Expected layout: image lines come before the first '{', then one brace block per panel.
		/// If a block fails to parse, the loop stops, and the panels read before it are still
		/// returned.
		/// </summary>
		private ComicInfo[] ParseFiles(String filename)
		{
			String entiregame = Helpers.io.GetFileContents(Helpers.ContentPath(@"content", @"comics", filename + @".txt"));

			if ((entiregame == null) || (entiregame.Length <= 0))
			{
				String errormsg = String.Format("Error: cannot access comic entry: {0}", filename);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			// The image header is read first. A comic with bad image lines gets no panels at all.
			if (GetImages(entiregame, filename) == false)
			{
				String errormsg = String.Format("Error: failed to load image for comic entry: {0}", filename);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			List<ComicInfo> list = new List<ComicInfo>();

			Boolean isgoing = true;
			while (isgoing == true)
			{
				Int32 beginsIndex = entiregame.IndexOf(@"{", StringComparison.CurrentCultureIgnoreCase);
				if (beginsIndex < 0)
				{
					//no extra entries
					isgoing = false;

					break;
				}

				// The text up to and including '{' is cut away, so the next search starts inside
				// this block. The text after '}' stays in place, and the next pass skips it by
				// finding the next '{'.
				entiregame = entiregame.Remove(0, beginsIndex + 1);

				Int32 endIndex = entiregame.IndexOf(@"}", StringComparison.CurrentCultureIgnoreCase);
				if (endIndex < 0)
				{
					isgoing = false;

					String errormsg = String.Format("Error: comic missing end bracket: {0}", filename);
					Assets.screenManager.console.AddMessage(errormsg);

					break;
				}

				String singleentry = entiregame.Substring(0, endIndex);

				// Helpers.CommentStrip turns the block into the line array that ParseEntry reads
				// by position.
				String[] singles = Helpers.CommentStrip(singleentry);

				ComicInfo comic = ParseEntry(singles, filename);

				if (comic == null)
				{
					String errormsg = String.Format("Error: problem loading comic entry: {0}", filename);
					Assets.screenManager.console.AddMessage(errormsg);

					isgoing = false;
				}
				else
				{
					list.Add(comic);
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Each image line needs at least 7 whitespace-separated fields: texture name, source x, y,
		/// width, height, then offset x and y. For example, "frame 0 0 400 300 -50 20" loads
		/// content/textures/frame.png, crops it from (0,0) to (400,300) and gives an offset of
		/// (-50,20). The first bad line stops the load and leaves the old arrays unchanged.
		/// </summary>
		private Boolean GetImages(String fileContents, String filename)
		{
			String[] imageStrings = GetImageData(fileContents);

			if ((imageStrings == null) || (imageStrings.Length <= 0))
			{
				String errormsg = String.Format("Error: comic entry missing image(s): {0}", filename);
				Assets.screenManager.console.AddMessage(errormsg);

				return false;
			}

			Sprite[] sprites = new Sprite[imageStrings.Length];
			Point[] positions = new Point[imageStrings.Length];

			for (Int32 i = 0; i < imageStrings.Length; i++)
			{
				String[] data = imageStrings[i].Split(new char[] {' ', '\t'}, StringSplitOptions.RemoveEmptyEntries);

				if (data.Length < 7)
				{
					String errormsg = String.Format("Error: Comic entry '{0}' has bad image data (image #{1})", filename, i + 1);
					Assets.screenManager.console.AddMessage(errormsg);

					return false;
				}

				for (Int32 j = 0; j < data.Length; j++)
				{
					data[j] = data[j].Trim();
				}

				Image img = null;

				try
				{
					img = new Image(Helpers.ContentPath(@"content", @"textures", data[0] + ".png"));
				}
				catch
				{
					String errormsg = String.Format("Error: Comic entry '{0}' has missing image.", filename);
					Assets.screenManager.console.AddMessage(errormsg);

					return false;
				}

				sprites[i] = new Sprite(img);

				//try to get coordinates for image
				try
				{
					Int32 cX = Convert.ToInt32(data[1]);
					Int32 cY = Convert.ToInt32(data[2]);
					Int32 cWidth = Convert.ToInt32(data[3]);
					Int32 cHeight = Convert.ToInt32(data[4]);

					// The rectangle is given as two corners, with width and height added to the
					// origin to get the far edges.
					sprites[i].SubRect = new IntRect(cX, cY, cX + cWidth, cY + cHeight);
				}
				catch
				{
					String errormsg = String.Format("Error: Comic entry '{0}' has bad image coordinates (image #{1})", filename, i + 1);
					Assets.screenManager.console.AddMessage(errormsg);

					return false;
				}

				//try to get the position
				try
				{
					Int32 eX = Convert.ToInt32(data[5]);
					Int32 eY = Convert.ToInt32(data[6]);

					positions[i] = new Point(eX, eY);
				}
				catch
				{
					String errormsg = String.Format("Error: Comic entry '{0}' has bad position (image #{1})", filename, i + 1);
					Assets.screenManager.console.AddMessage(errormsg);

					return false;
				}
			}

			// These fields are assigned only after every line is valid, so a failure never leaves
			// them half filled.
			this.comicImages = sprites;
			this.comicPositions = positions;

			return true;
		}

		/// <summary>
		/// All text before the first '{' counts as image data. If there is no '{', IndexOf returns
		/// -1 and Substring throws, and the catch turns this into null, which GetImages reports as
		/// missing images.
		/// </summary>
		private String[] GetImageData(String fileContents)
		{
			try
			{
				Int32 index = fileContents.IndexOf(@"{", StringComparison.CurrentCultureIgnoreCase);
				String imageData = fileContents.Substring(0, index);

				String[] imageStrings = Helpers.CommentStrip(imageData);

				return imageStrings;
			}
			catch {}

			return null;
		}
		
		/// <summary>
		/// Panel lines by position: 0 is "x y", 1 is the angle, 2 is the zoom, 3 is the idle time,
		/// and 4 onward are optional text lines. Any bad value logs an error and returns null, and
		/// that ends ParseFiles' loop.
		/// </summary>
		private ComicInfo ParseEntry(String[] entryContent, String filename)
		{
			if ((entryContent == null) || (entryContent.Length < 3))
			{
				String errormsg = String.Format("Error: comic entry has missing lines: {0}", filename);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			//try to get position from first line
			String[] posStrs = entryContent[0].Split(new char[] {' ', '\t'}, StringSplitOptions.RemoveEmptyEntries);
			if (posStrs.Length <= 1)
			{
				String errormsg = String.Format("Error: comic entry has missing position parameter: {0}", filename);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			Int32 positionX;
			try
			{
				positionX = Convert.ToInt32(posStrs[0]);
			}
			catch (Exception ex)
			{
				String errormsg = String.Format("Error: comic entry has bad positionX: {0} ({1})", filename, ex.Message);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			Int32 positionY;
			try
			{
				positionY = Convert.ToInt32(posStrs[1]);
			}
			catch (Exception ex)
			{
				String errormsg = String.Format("Error: comic entry has bad positionY: {0} ({1})", filename, ex.Message);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			//get angle
			Single targetAngle;
			try
			{
				// The angle, zoom and idle time are parsed with the invariant culture so that
				// "0.5" reads the same on every system locale. The integer positions use the
				// current culture.
				targetAngle = Convert.ToSingle(entryContent[1], CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				String errormsg = String.Format("Error: comic entry has bad angle: {0} ({1})", filename, ex.Message);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			//get zoom
			Single targetZoom;
			try
			{
				targetZoom = Convert.ToSingle(entryContent[2], CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				String errormsg = String.Format("Error: comic entry has bad zoom: {0} ({1})", filename, ex.Message);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			//get idle time
			Single idleTime;
			try
			{
				idleTime = Convert.ToSingle(entryContent[3], CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				String errormsg = String.Format("Error: comic entry has bad idletime: {0} ({1})", filename, ex.Message);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			// With only four lines the panel has no texts, and texts stays null, which DrawText
			// and HandleTextNudge skip.
			if (entryContent.Length <= 4)
			{
				//no texts, finish here
				return new ComicInfo(new Vector2(positionX, positionY), targetAngle, targetZoom, idleTime);
			}
				
			ComicText[] texts = GetComicTexts(entryContent);
			
			// Text lines are present, but when none yields a text, for example because each has
			// fewer than three tokens, the entry counts as bad.
			if ((texts == null) || (texts.Length <= 0))
			{
				String errormsg = String.Format("Error: comic entry has bad text keys: {0}", filename);
				Assets.screenManager.console.AddMessage(errormsg);

				return null;
			}

			return new ComicInfo(new Vector2(positionX, positionY), targetAngle, targetZoom, idleTime, texts);
		}

		/// <summary>
		/// Each line is "x y words…". For example, "120 40 Hello there" becomes the text "Hello
		/// there " at (120,40). The words are joined with single spaces plus a trailing one, so
		/// runs of tabs or spaces collapse. Empty or short lines are skipped, and a non-numeric
		/// coordinate makes the whole result null.
		/// </summary>
		private ComicText[] GetComicTexts(String[] entryContent)
		{
			List<ComicText> list = new List<ComicText>();

			for (Int32 i = 4; i < entryContent.Length; i++)
			{
				if (entryContent[i].Length <= 0)
					continue;

				String[] lines = entryContent[i].Split(new Char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

				if ((lines == null) || (lines.Length < 3))
					continue;

				try
				{
					Int32 posX = Convert.ToInt32(lines[0]);
					Int32 posY = Convert.ToInt32(lines[1]);

					String txt = String.Empty;
					for (Int32 j = 2; j < lines.Length; j++)
					{
						txt = txt + lines[j] + " ";
					}

					list.Add(new ComicText(txt, new Vector2(posX, posY)));
				}
				catch
				{
					return null;
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Sets up the entry move into panel 0. The camera starts 300 units left of the panel, at
		/// four times its zoom and with the angle negated. For example, a panel at angle 0.2 and
		/// zoom 1 is entered from angle -0.2 and zoom 4.
		/// </summary>
		private void BaseConstructor(ComicInfo[] comicarray)
		{
			this.transitionOnTime = .1F;
			this.transitionOffTime = .1F;

			this.comicArray = comicarray;

			//first item used for transition
			startPosition = this.comicArray[0].targetPosition + new Vector2(-300, 0);
			targetPosition = this.comicArray[0].targetPosition;

			startSize = this.comicArray[0].targetSize * 4;
			targetSize = this.comicArray[0].targetSize;

			startAngle = this.comicArray[0].targetAngle * -1;
			targetAngle = this.comicArray[0].targetAngle;

			curIdleTime = comicarray[0].idleTime;
		}

		private void DoneScreen()
		{
			this.ExitScreen();
		}

		public override void Exited()
		{
			if (doneEvent != null)
				doneEvent(null, null);

			base.Exited();
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);

			if (isPaused)
				return;

			mouseMoveTimer = Helpers.Transition(elapsedTime, mouseMoveTimer, 1.0F);

			if (comicArray == null)
				return;

			//normal idle behavior
			if (comicState == ComicState.idle)
			{
				// While idle the camera keeps drifting right, and the angle grows away from zero.
				// A zero angle counts as not positive and therefore drifts negative.
				curPosition.X += 4 * elapsedTime;

				if (curAngle > 0)
					curAngle += .01F * elapsedTime;
				else
					curAngle += -.01F * elapsedTime;

				curTransition = Helpers.Transition(elapsedTime, curTransition, curIdleTime);

				// When the idle time runs out (or GotoNextPanel pushes curTransition to .999), the
				// screen starts the next move. Past the last panel it starts the exit instead,
				// mirroring the entry: 300 units right and four times the zoom.
				if (curTransition >= 1.0F)
				{
					curIndex++;

					comicState = ComicState.moving;

					if (curIndex > comicArray.Length - 1)
					{
						//ending
						startPosition = curPosition;
						targetPosition = comicArray[comicArray.Length - 1].targetPosition + new Vector2(300, 0);

						startAngle = curAngle;
						targetAngle = comicArray[comicArray.Length - 1].targetAngle;

						startSize = curSize;
						targetSize = comicArray[comicArray.Length - 1].targetSize * 4;
					}
					else
						SetPageData();

					curTransition = 0;
				}
			}
			else if (comicState == ComicState.moving)
			{
				curTransition = Helpers.Transition(elapsedTime, curTransition, MOVETIME);

				// The progress is eased by smoothstep before interpolating, so the camera speeds
				// up and slows down at both ends.
				Single trans = Helpers.smoothstep(curTransition);

				curPosition = Helpers.Lerp(startPosition, targetPosition, trans);

				curAngle = Helpers.Lerp(startAngle, targetAngle, trans);

				curSize = Helpers.Lerp(startSize, targetSize, trans);

				// On the exit move the comic finishes once the progress reaches MOVETIME, before
				// the move completes at 1.0. DoEndPageEvent sets the dormant state, so neither
				// branch runs again.
				if (curTransition >= MOVETIME)
				{
					//we're off the screen
					if (curIndex > comicArray.Length - 1)
					{
						this.DoneScreen();
						this.DoEndPageEvent();
						return;
					}
				}

				if (curTransition >= 1.0F)
				{
					comicState = ComicState.idle;

					curTransition = 0;
				}
			}
		}

		private void DoEndPageEvent()
		{
			comicState = ComicState.dormant;

			if (endpageEvent != null)
				endpageEvent(null, null);
		}

		/// <summary>
		/// Moves from wherever the camera is now, not from the old panel's target, so a move
		/// interrupted by Prev or Next continues smoothly. The caller must ensure curIndex is
		/// within comicArray.
		/// </summary>
		private void SetPageData()
		{
			//jump to new page

			startPosition = curPosition;
			targetPosition = comicArray[curIndex].targetPosition;

			startAngle = curAngle;
			targetAngle = comicArray[curIndex].targetAngle;

			startSize = curSize;
			targetSize = comicArray[curIndex].targetSize;

			curIdleTime = comicArray[curIndex].idleTime;
		}

		/// <summary>
		/// Panel navigation and the buttons work only while idle, while Esc or right-click exits in
		/// any state.
		/// </summary>
		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			if (comicState == ComicState.idle)
			{
				Boolean movedNext = false;

				if ((inputManager.PressEnter == true) || (inputManager.PressSpacebar == true) || (inputManager.PressRight == true) || (inputManager.PressDown == true))
				{
					// The check for .999 stops a held or repeated key from requesting another jump
					// when the jump is already pending in this idle period.
					if (curTransition < .999F)
					{
						this.GotoNextPanel(null, null);
						movedNext = true;
					}
				}

				// Left is ignored in a frame that already moved forward, so pressing both keys
				// never cancels out.
				if ((movedNext == false) && (inputManager.PressLeft == true))
				{
					this.GotoPrevPanel(null, null);
				}

				for (Int32 i = 0; i < buttons.Length; i++)
				{
					buttons[i].UpdateInput(elapsedTime, inputManager);
				}
			}

			HandleDebugInput(inputManager);

			if ((inputManager.PressEsc == true) || (inputManager.MouseRightClick == true))
			{
				this.DoneScreen();
			}

			// Any mouse activity or button hover sets the timer to 0, which shows the navigation
			// buttons again.
			if ((inputManager.MouseHasMoved == true) || (buttons[0].IsHovering == true) || (buttons[1].IsHovering == true) || (inputManager.MouseLeftClick == true))
				mouseMoveTimer = 0;

			// A left click outside both buttons advances the comic, but not during a move. Clicks
			// on the buttons are handled by the buttons' own callbacks.
			if ((inputManager.MouseLeftClick == true) && (buttons[0].IsHovering == false) && (buttons[1].IsHovering == false) && (comicState != ComicState.moving))
			{
				this.GotoNextPanel(null, null);
			}

			base.UpdateInput(elapsedTime, inputManager);
		}

		/// <summary>
		/// Authoring tools, available only when the console shows messages. Changes go into the
		/// in-memory ComicInfo records and also snap the live camera to them, so the result shows
		/// at once. They are not written back to the file.
		/// </summary>
		private void HandleDebugInput(InputManager inputManager)
		{
			if (!Assets.screenManager.console.ShowMessages)
				return;

			if ((inputManager.PressF12 == true) || (inputManager.PressBackslash == true) || (inputManager.PressF11))
			{
				// Reloads the comic from its file by pushing a fresh screen with the same done
				// handler and exiting this one.
				Assets.screenManager.AddScreen(new ComicScreen(comicFilename, doneEvent));
				ExitScreen();
			}

			if ((inputManager.PressPause) || (inputManager.PressP))
			{
				isPaused = !isPaused;
			}

            // Numpad 2, 8, 4 and 6 move the current panel's target by 10 units only while no digit
            // key is held. Holding a digit sends the numpad to HandleTextNudge instead.
            if (!inputManager.Hold1 && !inputManager.Hold2 && !inputManager.Hold3 && !inputManager.Hold4 && !inputManager.Hold5 && !inputManager.Hold6 && !inputManager.Hold7 && !inputManager.Hold8 && !inputManager.Hold9 && !inputManager.Hold0)
            {
                if (inputManager.PressNum2)
                {
                    this.comicArray[curIndex].targetPosition.Y += 10;
                    curPosition = this.comicArray[curIndex].targetPosition;

                    updateDebugInfo();
                }

                if (inputManager.PressNum8)
                {
                    this.comicArray[curIndex].targetPosition.Y -= 10;
                    curPosition = this.comicArray[curIndex].targetPosition;

                    updateDebugInfo();
                }

                if (inputManager.PressNum4)
                {
                    this.comicArray[curIndex].targetPosition.X -= 10;
                    curPosition = this.comicArray[curIndex].targetPosition;

                    updateDebugInfo();
                }

                if (inputManager.PressNum6)
                {
                    this.comicArray[curIndex].targetPosition.X += 10;
                    curPosition = this.comicArray[curIndex].targetPosition;

                    updateDebugInfo();
                }

                if (inputManager.PressNum5)
                {
                    updateDebugInfo();
                }
            }

			for (Int32 i = 9; i >= 0; i--)
			{
				HandleTextNudge(i, inputManager);
			}

			if (inputManager.PressPlus)
			{
				// During the exit move curIndex is past the end, so this returns. A return here
				// also skips the checks that follow in this frame.
				if (curIndex > (this.comicArray.Length - 1))
					return;

				this.comicArray[curIndex].targetSize += .1F;
				// The value is rounded to one decimal through decimal so that repeated float steps
				// do not collect error. For example, 1.2F + 0.1F reads back as 1.3 and not as
				// 1.3000001.
				this.comicArray[curIndex].targetSize = (Single)Decimal.Round((decimal)this.comicArray[curIndex].targetSize, 1);
				curSize = this.comicArray[curIndex].targetSize;

				updateDebugInfo();
			}

			if (inputManager.PressMinus)
			{
				if (curIndex > (this.comicArray.Length - 1))
					return;

				this.comicArray[curIndex].targetSize -= .1F;
				this.comicArray[curIndex].targetSize = (Single)Decimal.Round((decimal)this.comicArray[curIndex].targetSize, 1);
				curSize = this.comicArray[curIndex].targetSize;

				updateDebugInfo();
			}

			if (inputManager.PressBracketLeft)
			{
				if (curIndex > (this.comicArray.Length - 1))
					return;

				this.comicArray[curIndex].targetAngle += .1F;
				this.comicArray[curIndex].targetAngle = (Single)Decimal.Round((decimal)this.comicArray[curIndex].targetAngle, 1);
				curAngle = this.comicArray[curIndex].targetAngle;

				updateDebugInfo();
			}

			if (inputManager.PressBracketRight)
			{
				if (curIndex > (this.comicArray.Length - 1))
					return;

				this.comicArray[curIndex].targetAngle -= .1F;
				this.comicArray[curIndex].targetAngle = (Single)Decimal.Round((decimal)this.comicArray[curIndex].targetAngle, 1);
				curAngle = this.comicArray[curIndex].targetAngle;

				updateDebugInfo();
			}

			// Holding both brackets resets the angle to 0. This runs after the single-press steps
			// above, so it wins in the same frame.
			if ((inputManager.HoldBracketLeft == true) && (inputManager.HoldBracketRight == true))
			{
				if (curIndex > (this.comicArray.Length - 1))
					return;

				this.comicArray[curIndex].targetAngle = 0;
				curAngle = this.comicArray[curIndex].targetAngle;

				updateDebugInfo();
			}
		}

		/// <summary>
		/// Digit keys 1–9 pick text blocks 0–8 and key 0 picks block 9. Each call returns unless
		/// the digit for its own textIndex is held, and then the numpad moves that text of the
		/// current panel by 10 units.
		/// </summary>
		private void HandleTextNudge(Int32 textIndex, InputManager inputManager)
		{
			if ((inputManager.Hold1 == false) && (inputManager.Hold2 == false) && (inputManager.Hold3 == false) && (inputManager.Hold4 == false) && (inputManager.Hold5 == false) && (inputManager.Hold6 == false) && (inputManager.Hold7 == false) && (inputManager.Hold8 == false) && (inputManager.Hold9 == false) && (inputManager.Hold0 == false))
				return;

			if ((textIndex == 0) && (inputManager.Hold1 == false))
				return;
			else if ((textIndex == 1) && (inputManager.Hold2 == false))
				return;
			else if ((textIndex == 2) && (inputManager.Hold3 == false))
				return;
			else if ((textIndex == 3) && (inputManager.Hold4 == false))
				return;
			else if ((textIndex == 4) && (inputManager.Hold5 == false))
				return;
			else if ((textIndex == 5) && (inputManager.Hold6 == false))
				return;
			else if ((textIndex == 6) && (inputManager.Hold7 == false))
				return;
			else if ((textIndex == 7) && (inputManager.Hold8 == false))
				return;
			else if ((textIndex == 8) && (inputManager.Hold9 == false))
				return;
			else if ((textIndex == 9) && (inputManager.Hold0 == false))
				return;

			if (curIndex > (this.comicArray.Length - 1))
				return;

			if (this.comicArray[curIndex].texts == null)
				return;

			if (textIndex > (this.comicArray[curIndex].texts.Length - 1))
				return;

			if (inputManager.PressNum2)
			{
				this.comicArray[curIndex].texts[textIndex].position.Y += 10;

				updateDebugTextInfo((Int32)this.comicArray[curIndex].texts[textIndex].position.X, (Int32)this.comicArray[curIndex].texts[textIndex].position.Y);
			}

			if (inputManager.PressNum8)
			{
				this.comicArray[curIndex].texts[textIndex].position.Y -= 10;

				updateDebugTextInfo((Int32)this.comicArray[curIndex].texts[textIndex].position.X, (Int32)this.comicArray[curIndex].texts[textIndex].position.Y);
			}

			if (inputManager.PressNum4)
			{
				this.comicArray[curIndex].texts[textIndex].position.X -= 10;

				updateDebugTextInfo((Int32)this.comicArray[curIndex].texts[textIndex].position.X, (Int32)this.comicArray[curIndex].texts[textIndex].position.Y);
			}

			if (inputManager.PressNum6)
			{
				this.comicArray[curIndex].texts[textIndex].position.X += 10;

				updateDebugTextInfo((Int32)this.comicArray[curIndex].texts[textIndex].position.X, (Int32)this.comicArray[curIndex].texts[textIndex].position.Y);
			}

			if (inputManager.PressNum5)
			{
				updateDebugTextInfo((Int32)this.comicArray[curIndex].texts[textIndex].position.X, (Int32)this.comicArray[curIndex].texts[textIndex].position.Y);
			}
		}

		private void updateDebugInfo()
		{
			debugInfo = String.Format("X: {0}   Y: {1}    Zoom: {2}    Angle: {3}", comicArray[curIndex].targetPosition.X, comicArray[curIndex].targetPosition.Y, comicArray[curIndex].targetSize, comicArray[curIndex].targetAngle);
		}

		private void updateDebugTextInfo(Int32 x, Int32 y)
		{
			debugInfo = String.Format("TEXT   X: {0}   Y: {1}", x, y);
		}

		/// <summary>
		/// Steps back one panel and starts the move at once. The panel being returned to has its
		/// reveal progress and block counter reset, so its text types out again.
		/// </summary>
		private void GotoPrevPanel(Object sender, EventArgs e)
		{
			if (isPaused)
				isPaused = false;

			if (curIndex <= 0)
				return;

			curTransition = 0;

			curIndex--;

			SetPageData();

			comicState = ComicState.moving;

			comicArray[curIndex].curTextBlock = 0;
			comicArray[curIndex].ResetText();
		}

		/// <summary>
		/// Moves forward by pushing the idle timer close to 1.0, so the next idle Update starts the
		/// move. In other states nothing happens until the comic is idle again.
		/// </summary>
		private void GotoNextPanel(Object sender, EventArgs e)
		{
			if (isPaused)
				isPaused = false;

			curTransition = .999F;			
		}

		public override void Draw(float elapsedTime)
		{
			if (comicArray == null)
				return;

			Assets.screenManager.drawmanager.DrawFade(Color.Black);

			// The index is clamped because curIndex reaches comicArray.Length during the exit
			// move.
			Int32 curDrawIndex = Math.Min(this.curIndex, comicArray.Length - 1);

			for (Int32 i = 0; i < comicImages.Length; i++)
			{
				// Every image is drawn each frame through the shared camera: it is rotated by
				// curAngle, scaled by curSize and placed at curPosition less the image's own
				// offset.
				Assets.screenManager.drawmanager.DrawRaw(comicImages[i], Helpers.GetScreenCenter(), Color.White, curAngle, curSize, curPosition + new Vector2(-comicPositions[i].X, -comicPositions[i].Y));
			}

			DrawText(elapsedTime, curDrawIndex);

			// The buttons appear only when idle, after recent mouse activity and once the screen
			// has finished its own transition in. The second arrow is rotated by about π so that
			// it points the other way.
			if (comicState == ComicState.idle && (this.mouseMoveTimer < 1 && this.Transition >= 1))
			{
				for (Int32 i = 0; i < buttons.Length; i++)
				{
					buttons[i].DrawDebug(buttons[i].IsHovering ? Constants.UICOLOR : new Color(0, 0, 0, 96), new Vector2(0, 0));
					Assets.screenManager.drawmanager.DrawBorder(buttons[i].PositionX - buttons[i].Width / 2, buttons[i].PositionY - buttons[i].Height / 2, BUTTONSIZE, BUTTONSIZE, Color.White);
					Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, new Vector2(buttons[i].PositionX, buttons[i].PositionY), buttons[i].IsHovering ? Color.Black : Color.White, i > 0 ? 3.14F : 0, buttons[i].IsHovering ? 1.6F : 1.4F);
				}
			}

			if (Assets.screenManager.console.ShowMessages)
			{
				if (debugInfo != null)
					Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid036, debugInfo, new Vector2(50, 200), Color.Yellow, Color.Black, 0, TextAlign.leftTop, 1.2F);

				if (isPaused)
					Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid036, "PAUSED. Press Pause to continue.", new Vector2(50, 80), Color.Yellow, Color.Black, 0, TextAlign.leftTop, 1.2F);
			}
		}

		/// <summary>
		/// Text blocks of every panel up to the current one stay on screen, since the loop only
		/// stops once i passes curIndex. Within a panel the blocks reveal one at a time: only the
		/// block equal to curTextBlock advances, and when it is fully shown the counter moves on so
		/// the next block starts on a later frame.
		/// </summary>
		private void DrawText(float elapsedTime, int index)
		{
			for (Int32 i = 0; i < this.comicArray.Length; i++)
			{
				if (i > this.curIndex)
					return;

				if (this.comicArray[i].texts == null)
					continue;

				if (this.comicArray[i].texts.Length <= 0)
					continue;

				for (Int32 j = 0; j < this.comicArray[i].texts.Length; j++)
				{
					// The current panel's text advances only while idle, but text of earlier
					// panels keeps animating during moves.
					if ((comicState == ComicState.idle) || (i < this.curIndex))
					{
						if (this.comicArray[i].curTextBlock == j)
							this.comicArray[i].texts[j].trans = Helpers.Transition(elapsedTime, this.comicArray[i].texts[j].trans, TEXTANIMTIME);
					}

					if (this.comicArray[i].texts[j].trans <= 0)
						continue;

					if ((this.comicArray[i].texts[j].trans >= 1) && (this.comicArray[i].curTextBlock == j))
						this.comicArray[i].curTextBlock++;

					// Text positions are offsets from the camera, the same way image positions
					// are, so the text moves with the art.
					Vector2 p = (this.comicArray[i].texts[j].position * -1) + this.curPosition;

					String drawtext = this.comicArray[i].texts[j].text;

					if (this.comicArray[i].texts[j].trans < 1)
					{
						// A block that is partly revealed is cut to a prefix whose length is
						// interpolated from 0 to the full length by trans, which gives a typing
						// effect.
						Int32 startPos = (Int32)Helpers.Lerp(0, drawtext.Length, this.comicArray[i].texts[j].trans);

						drawtext = drawtext.Remove(startPos);
					}

					Assets.screenManager.drawmanager.DrawString(Assets.Fonts.typolatin045, drawtext, Helpers.GetScreenCenter(), Color.White, curAngle, TextAlign.leftTop, curSize, p);
				}
			}
		}
	}

	/// <summary>
	/// A panel's camera targets and texts. The fields are public and mutable because the debug keys
	/// edit them in place.
	/// </summary>
	public class ComicInfo
	{
		public Vector2 targetPosition;
		public float targetAngle;
		public float targetSize;
		public ComicText[] texts;
		public float idleTime;

		/// <summary>
		/// Index of the text block now being revealed. DrawText increments it, and GotoPrevPanel
		/// resets it.
		/// </summary>
		public int curTextBlock = 0;

		public ComicInfo(Vector2 pos, Single angle, Single size, Single idletime)
		{
			this.targetPosition = pos;
			this.targetAngle = angle;
			this.targetSize = size;
			this.texts = null;
			this.idleTime = idletime;
		}

		public ComicInfo(Vector2 pos, Single angle, Single size, Single idletime, ComicText Text)
		{
			this.targetPosition = pos;
			this.targetAngle = angle;
			this.targetSize = size;
			this.texts = new ComicText[] { Text };
			this.idleTime = idletime;
		}

		public ComicInfo(Vector2 pos, Single angle, Single size, Single idletime, ComicText[] Texts)
		{
			this.targetPosition = pos;
			this.targetAngle = angle;
			this.targetSize = size;
			this.texts = Texts;
			this.idleTime = idletime;
		}

		/// <summary>
		/// Hides all texts again by setting their reveal progress to 0. It does not touch
		/// curTextBlock, so callers reset that themselves.
		/// </summary>
		public void ResetText()
		{
			if ((this.texts == null) || (this.texts.Length <= 0))
				return;

			for (int i = 0; i < this.texts.Length; i++)
			{
				this.texts[i].trans = 0;
			}
		}
	}

	public class ComicText
	{
		public String text;
		public Vector2 position;

		/// <summary>
		/// Reveal progress: 0 or below is not drawn, values between 0 and 1 draw a prefix, and 1 or
		/// above draws the full text.
		/// </summary>
		public Single trans = 0;

		public ComicText(String Txt, Vector2 Pos)
		{
			this.text = Txt;
			this.position = Pos;
		}
	}
}
