/*
 * Renders everything the game shows: SFML sprites and text for the screen layer, and
 * immediate-mode OpenGL quads and lines for the 3D map (tiles, buildings, people, floor, table
 * frame, dotted paths). Most sprite drawing goes through one core Draw overload that reuses a
 * fixed pool of Sprite objects indexed by spriteIndex, which Update resets to zero each frame.
 * Text goes through two shared String2D scratch objects, which the measuring methods also
 * overwrite. The 3D methods only emit vertices, so the caller brackets them: Start3D sets up
 * projection and clears, a glBegin with GL_QUADS or GL_LINES must be open around the tile,
 * building, person and line methods, and Start2D/End2D save and restore matrices and attributes
 * around screen drawing. Update also slides the horizontal help-line position that DrawHelpline
 * and DrawMiniHelpLine read.
 */
using System;
using System.IO;
using SFML;

using SFML.Graphics;
using SFML.Window;

using System.Windows.Forms;
using System.Drawing;

using Tao.OpenGl;

namespace TalnoNo
{
	/// <summary>
	/// Holds per-frame drawing state: the sprite pool, the scratch text objects and the help-line
	/// animation. Many methods draw through Assets.screenManager.drawmanager rather than this, so
	/// the pool and help-line state they touch belong to that instance.
	/// </summary>
	public class DrawManager
	{
		/// <summary>
		/// Size of the pre-built sprite pool, and so the cap on pooled Draw calls per frame; once
		/// spriteIndex reaches it, further Draw calls return without drawing until Update resets
		/// the index. All 92048 sprites are allocated in the constructor.
		/// </summary>
		private const int MAXSPRITES = 92048;

		/// <summary>
		/// Shared text object reused by every DrawString call and by GetStringWidth,
		/// GetStringHeight and the hit-test GetCharacterPosition; each overwrites its text, font
		/// and scale, so measuring between draws changes what it holds. If it is null, DrawString
		/// returns -1 without drawing.
		/// </summary>
		public SFML.Graphics.String2D scratchString;
		/// <summary>
		/// Second scratch text, set to "AZ" in DrawString only so vertical alignment uses the
		/// height of a fixed string rather than that of the text being drawn.
		/// </summary>
		public SFML.Graphics.String2D scratchString2;

		/// <summary>
		/// Next free slot in spriteArray; incremented after each pooled draw and reset to 0 by
		/// Update, so Update must run once per frame or the pool runs out.
		/// </summary>
		private int spriteIndex;

		/// <summary>
		/// Each Draw call reconfigures one slot and hands it to the window at once, so slots are
		/// reused across frames rather than kept per object.
		/// </summary>
		private SFML.Graphics.Sprite[] spriteArray;

		/// <summary>
		/// Progress 0–1 of the current help-line slide; Transition advances it only while it is
		/// below 1, and it is reset to 0 whenever the target slot changes.
		/// </summary>
		private float helpLineTransition;
		/// <summary>
		/// helpLineX at the moment the target changed; the start of the interpolation.
		/// </summary>
		private float helpLineStartX;
		/// <summary>
		/// Screen x of the chosen slot: a quarter, half or three quarters of VideoWidth.
		/// </summary>
		private float helpLineTargetX;
		/// <summary>
		/// Current interpolated x read by DrawHelpline and both DrawMiniHelpLine overloads; it
		/// starts at 0, so the first slide comes in from the left edge.
		/// </summary>
		private float helpLineX;
		/// <summary>
		/// -1 is never returned by GetTargetHelplinePos, so the first UpdateHelpLine always sees a
		/// change and sets a real target.
		/// </summary>
		private int helpLineTargetPosition = -1;

		/// <summary>
		/// DoATICheck runs first so the scratch strings exist, or the user has been prompted,
		/// before the pool of MAXSPRITES sprites is built.
		/// </summary>
		public DrawManager ()
		{
			DoATICheck ();

			spriteArray = new SFML.Graphics.Sprite[MAXSPRITES];

			// Every slot is filled up front so the core Draw never allocates or checks a slot for
			// null.
			for (int counter = 0; counter < spriteArray.Length; counter++)
			{
				spriteArray [counter] = new SFML.Graphics.Sprite ();
			}
		}

		/// <summary>
		/// Creates both scratch strings, treating an exception from the String2D constructor as a
		/// graphics start-up failure. On failure it tries to delete a specific DLL from the current
		/// working directory, then shows a Retry/Cancel message box whose text depends on whether
		/// that file is still present.
		/// </summary>
		private void DoATICheck()
		{
			try
			{
				scratchString = new SFML.Graphics.String2D();
				scratchString2 = new SFML.Graphics.String2D();
			}
			catch
			{
				// The file is looked up in the current working directory, not in the executable's
				// folder.
				string curDir = Directory.GetCurrentDirectory ();
				string dllPath = Path.Combine (curDir, "atigktxx.dll");

				// Whether the file is gone afterwards is judged by File.Exists below, not by this
				// call.
				StorageManager.DeleteFile (dllPath);

				string statusText = string.Empty;

				// File absent (deleted now or never there): the message lists general remedies.
				// Still present: the message names the full path and asks the user to delete or
				// rename it.
				if (!File.Exists (dllPath)) 
				{
					statusText = "Atom Zombie Smasher had a catastrophic error initializing its graphics component.\n\n1. Please ensure your video card has the latest drivers.\n2. Please try re-installing Atom Zombie Smasher.\n3. Please try re-installing the latest version of the Microsoft .NET framework.";
				} else 
				{
					statusText = string.Format ("Atom Zombie Smasher had a catastrophic error initializing its graphics component.\n\nPlease delete (or rename) this file:\n{0}", dllPath);
				}

				// Retry reruns the whole check recursively, showing the box again if construction
				// fails again.
				DialogResult dialogResult = MessageBox.Show(statusText, "Something exploded", MessageBoxButtons.RetryCancel);
				if(dialogResult == DialogResult.Retry)
				{
					DoATICheck ();
					return;
				}

				// After Cancel both strings are constructed again; an exception at this point
				// leaves this method.
				scratchString = new SFML.Graphics.String2D();
				scratchString2 = new SFML.Graphics.String2D();
				return;
			}

			return;
		}


		/// <summary>
		/// Must be called once per frame before any drawing: it frees the whole sprite pool for
		/// reuse and advances the help-line slide by elapsedTime.
		/// </summary>
		public void Update(float elapsedTime)
		{
			this.spriteIndex = 0;

			UpdateHelpLine (elapsedTime);
		}

		/// <summary>
		/// Picks a slot from the mouse position and eases helpLineX toward it. When the slot
		/// changes, the slide restarts from wherever the line currently is, so a change mid-slide
		/// continues smoothly instead of jumping. Example: VideoWidth 1280, mouse in the lower left
		/// → slot 2 → target 960; helpLineX then follows Lerp(start, 960, smoothstep(t)) as t
		/// rises.
		/// </summary>
		private void UpdateHelpLine(float elapsedTime)
		{
			// Transition is called with rate 0.4 only while the value is below 1, so it stops
			// advancing once the slide completes.
			if (helpLineTransition < 1)
				helpLineTransition = TalnoNo.Helpers.Transition (elapsedTime, helpLineTransition, 0.4f);

			int targetPosition = GetTargetHelplinePos ();
			if (targetPosition != helpLineTargetPosition) 
			{
				helpLineTargetPosition = targetPosition;
				helpLineTransition = 0f;
				helpLineStartX = helpLineX;

				int videoWidth = Constants.optionsData.VideoWidth;
				// Slot 0 (and anything below) maps to a quarter width, slot 1 to the centre,
				// anything else to three quarters; the first two use integer division, e.g. 1366 /
				// 4 = 341.
				if (helpLineTargetPosition <= 0)
					helpLineTargetX = videoWidth / 4;
				else if (helpLineTargetPosition == 1)
					helpLineTargetX = videoWidth / 2;
				else
					helpLineTargetX = (float)videoWidth * 0.75f;
			}

			// Recomputed every frame, also after the slide has finished.
			helpLineX = TalnoNo.Helpers.Lerp(helpLineStartX, helpLineTargetX, TalnoNo.Helpers.smoothstep(helpLineTransition));
		}

		/// <summary>
		/// Chooses the help-line slot from the mouse: anywhere above a row 80 px above the
		/// help-line row gives 1 (centre); below it, the left half of the screen gives 2 (right
		/// side) and the right half gives 0 (left side). Example: with VideoHeight 720 and
		/// UI_TOOLTIP1_Y 60 the threshold is 580, so a mouse at (300, 650) gives 2.
		/// </summary>
		private int GetTargetHelplinePos()
		{
			int videoWidth = Constants.optionsData.VideoWidth;

			Point mousePoint = Assets.screenManager.inputmanager.MousePos;

			int minYperiod = Constants.optionsData.VideoHeight - Constants.UI_TOOLTIP1_Y - 80;
			if(mousePoint.Y < minYperiod)
				return 1;

			if(mousePoint.X < videoWidth / 2)
				return 2;

			return 0;
		}

		// 3D drawing begins here.

		public void Init3D()
		{
			// Sets the standard alpha blend equation only; it does not enable GL_BLEND itself.
			Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
		}

		/// <summary>
		/// Begins a 3D frame: enables depth testing and depth writes, installs a 70° perspective
		/// with near plane 1 and far plane 32768, binds texture sheet 0, resets the vertex colour
		/// to white, clears colour and depth, then leaves an identity modelview matrix for the
		/// caller's camera transforms.
		/// </summary>
		public void Start3D()
		{
			Gl.glEnable(Gl.GL_DEPTH_TEST);
			Gl.glDepthMask(Gl.GL_TRUE);
			// This identity and the perspective after it apply to whichever matrix mode is current
			// when Start3D is called; the switch to modelview happens only at the end.
			Gl.glLoadIdentity();

			// Aspect from the configured video size, e.g. 1280 / 720 ≈ 1.78.
			float aspect = (float)Constants.optionsData.VideoWidth / (float)Constants.optionsData.VideoHeight;

			Glu.gluPerspective(70.0, aspect, 1, 32768);

			Gl.glEnable(Gl.GL_TEXTURE_2D);
			// Binding sheet 0 gives the 3D batches a texture; the tile methods compute texture
			// coordinates against each sprite's own sheet size but never bind a sheet themselves.
			Assets.textures [0].Bind ();

			Gl.glColor3f(1f, 1f, 1f);

			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();
		}

		/// <summary>
		/// Prepares for screen drawing on top of the 3D scene: turns off depth writes and depth
		/// testing and saves both matrices and several attribute groups. Each call must be matched
		/// by one End2D, which pops in the reverse order.
		/// </summary>
		public void Start2D ()
		{
			// The depth mask is not among the pushed attribute bits, so it stays GL_FALSE after
			// End2D until the next Start3D turns it back on.
			Gl.glDepthMask (Gl.GL_FALSE);

			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glPushMatrix ();

			Gl.glMatrixMode (Gl.GL_PROJECTION);
			Gl.glPushMatrix ();

			// Pushed after the matrices, so the alpha- and depth-test disables below belong to
			// GL_ENABLE_BIT and are undone by End2D's glPopAttrib.
			Gl.glPushAttrib (Gl.GL_CURRENT_BIT | Gl.GL_VIEWPORT_BIT | Gl.GL_TRANSFORM_BIT | Gl.GL_ENABLE_BIT | Gl.GL_COLOR_BUFFER_BIT | Gl.GL_TEXTURE_BIT);
			Gl.glDisable (Gl.GL_ALPHA_TEST);
			Gl.glDisable (Gl.GL_DEPTH_TEST);
		}

		/// <summary>
		/// Pops projection, then modelview, then attributes, mirroring Start2D; GL_TRANSFORM_BIT
		/// restores the matrix mode to GL_PROJECTION, the mode current when Start2D pushed the
		/// attributes.
		/// </summary>
		public void End2D ()
		{
			Gl.glMatrixMode (Gl.GL_PROJECTION);
			Gl.glPopMatrix ();

			Gl.glMatrixMode (Gl.GL_MODELVIEW);
			Gl.glPopMatrix ();
			Gl.glPopAttrib ();
		}

		// Screen drawing begins here.

		public void DrawFade(SFML.Graphics.Color color)
		{
			// Stretches the blank sprite over the whole screen in the given colour; size 0 with an
			// explicit size vector makes Draw set width and height instead of scale.
			this.Draw (Sprites.blank, new SFML.Graphics.Vector2(0, 0), color, 0, new SFML.Graphics.Vector2(0, 0), new SFML.Graphics.Vector2(Constants.optionsData.VideoWidth, Constants.optionsData.VideoHeight));
		}

		public void DrawDebugDot(SFML.Graphics.Vector2 position)
		{
			// Lerp factor 0.5 plus Pulse(0.49, 8), so the dot flickers around mid-grey between
			// black and white.
			SFML.Graphics.Color dotColor = TalnoNo.Helpers.Lerp (SFML.Graphics.Color.Black, SFML.Graphics.Color.White, 0.5f + TalnoNo.Helpers.Pulse (0.49f, 8f));
			this.Draw (Sprites.menu.circle24, position, dotColor, 0, 0.5f);
		}



		/// Draw
		// Basic drawing function calls.

		public void Draw(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size)
		{
			// Convenience form: origin at the centre of the sprite's source rectangle, using
			// integer halves (33 × 20 → (16, 10)), and no size vector.
			this.Draw(spriteData, position, color, rotation, size, new SFML.Graphics.Vector2(spriteData.rectangle.Width / 2, spriteData.rectangle.Height / 2), new SFML.Graphics.Vector2(0, 0));
		}

		public void Draw(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size, SFML.Graphics.BlendMode blendMode)
		{
			// Same as above with a caller-chosen blend mode.
			this.Draw(spriteData, position, color, rotation, size, new SFML.Graphics.Vector2(spriteData.rectangle.Width / 2, spriteData.rectangle.Height / 2), new SFML.Graphics.Vector2(0, 0), blendMode);
		}

		/// <summary>
		/// Origin given directly; TextAlign.leftTop makes the next overload keep it unchanged.
		/// </summary>
		public void Draw(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size, SFML.Graphics.Vector2 origin)		{
			this.Draw (spriteData, position, color, rotation, size, TextAlign.leftTop, origin);
		}

		/// <summary>
		/// Any alignment other than leftTop replaces the passed origin with Helpers.GetAlignment
		/// applied to the source rectangle size, so the origin argument only matters for leftTop.
		/// </summary>
		public void Draw(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size, TextAlign textAlign, SFML.Graphics.Vector2 origin)		{
			
			if (textAlign != TextAlign.leftTop) 
			{
				SFML.Graphics.Vector2 workVector = new SFML.Graphics.Vector2 (spriteData.rectangle.Width, spriteData.rectangle.Height);
				origin = Helpers.GetAlignment (textAlign, workVector);
			}

			this.Draw(spriteData, position, color, rotation, size, origin, new SFML.Graphics.Vector2(0, 0));
		}

		/// <summary>
		/// Size-vector form: passes size 0 so the core Draw uses unit scale and stretches the
		/// sprite to sizeVector.
		/// </summary>
		public void Draw(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, SFML.Graphics.Vector2 origin, SFML.Graphics.Vector2 sizeVector)
		{
			this.Draw (spriteData, position, color, rotation, 0, origin, sizeVector);
		}

		/// <summary>
		/// Same as above with a caller-chosen blend mode.
		/// </summary>
		public void Draw(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, SFML.Graphics.Vector2 origin, SFML.Graphics.Vector2 sizeVector, SFML.Graphics.BlendMode blendMode)
		{
			this.Draw (spriteData, position, color, rotation, 0, origin, sizeVector, blendMode);
		}

		/// <summary>
		/// Expands the sprite's rectangle into the corner coordinates the core overload expects:
		/// (X, Y, X + Width, Y + Height).
		/// </summary>
		public void Draw(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size, SFML.Graphics.Vector2 origin, SFML.Graphics.Vector2 sizeVector)
		{
			this.Draw (spriteData.rectangle.X, spriteData.rectangle.Y, spriteData.rectangle.X + spriteData.rectangle.Width, spriteData.rectangle.Y + spriteData.rectangle.Height, spriteData, position, color, rotation, size, origin, sizeVector);
		}

		public void Draw(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size, SFML.Graphics.Vector2 origin, SFML.Graphics.Vector2 sizeVector, SFML.Graphics.BlendMode blendMode)
		{
			this.Draw (spriteData.rectangle.X, spriteData.rectangle.Y, spriteData.rectangle.X + spriteData.rectangle.Width, spriteData.rectangle.Y + spriteData.rectangle.Height, spriteData, position, color, rotation, size, origin, sizeVector, blendMode);
		}

		/// <summary>
		/// Defaults to alpha blending.
		/// </summary>
		public void Draw(int x1, int y1, int x2, int y2, SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size, SFML.Graphics.Vector2 origin, SFML.Graphics.Vector2 sizeVector)
		{
			this.Draw (x1, y1, x2, y2, spriteData, position, color, rotation, size, origin, sizeVector, SFML.Graphics.BlendMode.Alpha);
		}

		/// <summary>
		/// Core pooled draw: takes the next pool slot, sets image sheet, source corners, position,
		/// colour, origin, blend mode, scale, rotation and optional stretch, draws immediately and
		/// advances spriteIndex. x1..y2 are corners of the source rectangle, not width and height,
		/// which lets callers crop a sprite (signature reveal, paper edges, button caps) by moving
		/// x2.
		/// </summary>
		public void Draw(int x1, int y1, int x2, int y2, SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size, SFML.Graphics.Vector2 origin, SFML.Graphics.Vector2 sizeVector, SFML.Graphics.BlendMode blendMode)
		{

			// A null sprite is skipped and does not use a pool slot.
			if (spriteData == null)
				return;

			// Nothing to size: a non-positive scale with no size vector draws nothing. size may be
			// 0 when a size vector is given.
			if (size <= 0f && sizeVector.X == 0f && sizeVector.Y == 0f) 
			{
				return;
			}

			// Pool exhausted for this frame: the draw is dropped without error until Update resets
			// spriteIndex.
			if (spriteIndex >= spriteArray.Length) 
			{
				return;
			}

			SFML.Graphics.Sprite sprite = spriteArray [spriteIndex];
			// The sprite's imageSheet value indexes Assets.textures directly.
			sprite.Image = Assets.textures [(int)spriteData.imageSheet];
			sprite.SubRect = new SFML.Graphics.IntRect (x1, y1, x2, y2);
			sprite.Position = position;
			sprite.Color = color;
			sprite.Center = origin;
			sprite.BlendMode = blendMode;

			// A positive size is a uniform scale; otherwise scale is reset to 1 so a value left
			// from an earlier use of this pool slot does not carry over.
			if (size > 0) 
			{
				sprite.Scale = new SFML.Graphics.Vector2 (size, size);
			} else 
			{
				sprite.Scale = new SFML.Graphics.Vector2 (1, 1);
			}

			// Callers pass radians; the sprite takes degrees.
			sprite.Rotation = TalnoNo.Helpers.RadianToDegree(rotation);

			// A size vector with any positive component sets Width and Height after the scale, so
			// it wins over size when both are given.
			if (sizeVector.X > 0 || sizeVector.Y > 0) 
			{
				sprite.Width = sizeVector.X;
				sprite.Height = sizeVector.Y;
			}



			// Drawn at once, which is what allows the same slot to be reconfigured on the next
			// frame.
			Assets.screenManager.App.Draw (sprite);

			spriteIndex++;
		}

		/// <summary>
		/// Draws a caller-owned sprite with the given transform; it bypasses the pool and the
		/// MAXSPRITES cap, changes the caller's sprite, and applies size as scale even when it is
		/// 0.
		/// </summary>
		public void DrawRaw(SFML.Graphics.Sprite sprite, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, float size, SFML.Graphics.Vector2 origin)
		{
			sprite.Position = position;
			sprite.Color = color;
			sprite.Rotation = TalnoNo.Helpers.RadianToDegree(rotation);
			sprite.Scale = new SFML.Graphics.Vector2 (size, size);
			sprite.Center = origin;

			Assets.screenManager.App.Draw (sprite);
		}



		/// <summary>
		/// Draws the sprite four times in outlineColor at the offsets Helpers.surrounding returns
		/// for 0–3, then once in color on top, all centred on the source rectangle; each call uses
		/// five pool slots.
		/// </summary>
		public void DrawSpriteOutline(SpriteData spriteData, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, SFML.Graphics.Color outlineColor, float rotation, float size)
		{
			for (int offset = 0; offset < 4; offset++)
			{
				Point surrounding = TalnoNo.Helpers.surrounding(offset);
				this.Draw(spriteData, position + new SFML.Graphics.Vector2(surrounding.X, surrounding.Y), outlineColor, rotation, size, new SFML.Graphics.Vector2(spriteData.rectangle.Width / 2, spriteData.rectangle.Height / 2), new SFML.Graphics.Vector2(0, 0));
			}

			this.Draw(spriteData, position, color, rotation, size, new SFML.Graphics.Vector2(spriteData.rectangle.Width / 2, spriteData.rectangle.Height / 2), new SFML.Graphics.Vector2(0, 0));
		}

		public void DrawRing(SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float amount)
		{
			// Default ring: radius 28.5, angular step 0.05 rad, dot scale 0.75.
			DrawRing (position, color, amount, 28.5f, 0.05f, 0.75f);
		}

		public void DrawRing(SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float amount, float size)
		{
			DrawRing (position, color, amount, size, 0.05f, 0.75f);
		}

		/// <summary>
		/// Draws a partial circle of ringBar dots starting at the top and running clockwise on
		/// screen for the fraction amount of a full turn. Example: amount 0.5, step 0.05 → max ≈
		/// 3.1416, so dots at 0, 0.05, … 3.10, 63 dots in all.
		/// </summary>
		public void DrawRing(SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float amount, float size, float step, float dotSize)
		{
			// Zero or negative amount draws nothing; amounts above 1 go past a full turn and
			// overlap.
			if (amount <= 0f)
				return;

			float max = 6.28318548f * amount;
			for (float rad = 0.0f; rad < max; rad += step)
			{
				SFML.Graphics.Vector2 vector = position;
				// Subtracting 1.57 (≈ π/2) moves angle 0 from the right side to the top of the
				// circle.
				vector.X += (float)(System.Math.Cos((double)(rad - 1.57f)) * size);
				vector.Y += (float)(System.Math.Sin((double)(rad - 1.57f)) * size);
				// Each dot is rotated by its own angle so the bar sprites follow the ring.
				this.Draw(Sprites.ringBar, vector, color, rad, dotSize);
			}
		}

		/// String
		// Members are related to creating and accessing data relevant to text and fonts.

		public float DrawStringOutline(Assets.Fonts font, string text, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, SFML.Graphics.Color outlineColor, float rotation, TextAlign textAlign, float size)
		{
			// Four shadow copies at the Helpers.surrounding offsets in outlineColor, then the text
			// itself; the returned width is that of the final, main draw.
			for (int i = 0; i < 4; i++)
			{
				Point surrounding = TalnoNo.Helpers.surrounding(i);
				this.DrawString(font, text, position + new SFML.Graphics.Vector2(surrounding.X, surrounding.Y), outlineColor, rotation, textAlign, size);
			}

			return DrawString(font, text, position, color, rotation, textAlign, size);
		}

		/// <summary>
		/// Origin (0, 0) tells the next overload to derive the origin from textAlign.
		/// </summary>
		public float DrawString(Assets.Fonts font, string text, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, TextAlign textAlign, float size)
		{
			return DrawString (font, text, position, color, rotation, textAlign, size, new SFML.Graphics.Vector2 (0, 0));
		}

		/// <summary>
		/// Draws text through scratchString and returns its on-screen width after scaling, or -1
		/// when the text is null or empty, size is not positive, or a scratch string is missing.
		/// Alignment is computed at scale 1 and then the scale is applied, since Center is in the
		/// string's own unscaled units. The height used for alignment is that of "AZ" in the same
		/// font.
		/// </summary>
		public float DrawString(Assets.Fonts font, string text, SFML.Graphics.Vector2 position, SFML.Graphics.Color color, float rotation, TextAlign textAlign, float size, SFML.Graphics.Vector2 origin)
		{
			if (string.IsNullOrEmpty (text) || size <= 0f || scratchString == null || scratchString2 == null)
				return -1f;

			scratchString.Text = text;
			scratchString.Font = Assets.fonts [(int)font];
			scratchString.Position = new SFML.Graphics.Vector2 (position.X, position.Y);
			scratchString.Color = color;
			// Scale reset to 1 so GetRect below measures unscaled size, whatever a previous call
			// or GetStringWidth left.
			scratchString.Scale = new SFML.Graphics.Vector2 (1, 1);

			scratchString2.Text = "AZ";
			scratchString2.Font = Assets.fonts [(int)font];

			scratchString.Rotation = TalnoNo.Helpers.RadianToDegree (rotation);

			// A zero origin means use textAlign; any non-zero origin is used as given and
			// textAlign is ignored.
			if (origin.X == 0 && origin.Y == 0) {
				SFML.Graphics.FloatRect rect = scratchString.GetRect ();
				SFML.Graphics.Vector2 workVector = new SFML.Graphics.Vector2 (rect.Width, scratchString2.GetRect().Height);

				scratchString.Center = Helpers.GetAlignment (textAlign, workVector);
			} else {
				scratchString.Center = origin;
			}

			scratchString.Scale = new SFML.Graphics.Vector2 (size, size);

			Assets.screenManager.App.Draw (scratchString);

			// Width measured after drawing, at the final scale.
			float actualWidth = scratchString.GetRect ().Width;

			return actualWidth;
		}

		/// <summary>
		/// Measures width at fontSize by setting text, font and scale on scratchString; it draws
		/// nothing but leaves those values set for the next user of the shared object.
		/// </summary>
		public float GetStringWidth(string str, Assets.Fonts font, float fontSize)
		{
			scratchString.Text = str;
			scratchString.Font = Assets.fonts [(int)font];
			scratchString.Scale = new SFML.Graphics.Vector2 (fontSize, fontSize);

			return scratchString.GetRect ().Width;
		}

		/// <summary>
		/// Same as GetStringWidth but returns the height of this text's own rectangle, not the "AZ"
		/// height DrawString aligns with.
		/// </summary>
		public float GetStringHeight(string str, Assets.Fonts font, float fontSize)
		{
			scratchString.Text = str;
			scratchString.Font = Assets.fonts [(int)font];
			scratchString.Scale = new SFML.Graphics.Vector2 (fontSize, fontSize);

			return scratchString.GetRect ().Height;
		}

		/// Tiles
		// Draws the floor and its accessories

		public void DrawTile(Point position, SpriteData sprite, Cardinal direction)
		{
			// Tile grid coordinates become world units by multiplying by TILESIZE; the tile is
			// drawn at z 0 in white.
			float positionX = position.X * Constants.TILESIZE;
			float positionY = position.Y * Constants.TILESIZE;

			DrawTile (positionX, positionY, 0f, sprite, direction, SFML.Graphics.Color.White);
		}

		/// <summary>
		/// Emits one textured quad TILESIZE across, centred on (positionX, positionY) at height
		/// positionZ, as four texcoord/vertex pairs. It issues no glBegin, so it must run inside a
		/// caller's glBegin(GL_QUADS) block. Colour bytes are scaled to 0–1 for glColor4f.
		/// </summary>
		public void DrawTile(float positionX, float positionY, float positionZ, SpriteData sprite, Cardinal direction, SFML.Graphics.Color color)
		{
			Gl.glColor4f(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);

			// Corner order (−,−), (−,+), (+,+), (+,−) matches CallTexCoord's indices 0–3, which
			// direction rotates to turn the texture in 90° steps.
			this.CallTexCoord(direction, sprite, 0);
			Gl.glVertex3f(positionX + (-Constants.TILESIZE / 2), positionY + (-Constants.TILESIZE / 2), positionZ);

			this.CallTexCoord(direction, sprite, 1);
			Gl.glVertex3f(positionX + (-Constants.TILESIZE / 2), positionY + (Constants.TILESIZE / 2), positionZ);

			this.CallTexCoord(direction, sprite, 2);
			Gl.glVertex3f(positionX + (Constants.TILESIZE / 2), positionY + (Constants.TILESIZE / 2), positionZ);

			this.CallTexCoord(direction, sprite, 3);
			Gl.glVertex3f(positionX + (Constants.TILESIZE / 2), positionY + (-Constants.TILESIZE / 2), positionZ);
		}

		/// <summary>
		/// Like DrawTile but at fixed height 1.5, above tiles drawn at z 0; position is a
		/// System.Drawing.Point copy, so scaling it in place does not affect the caller.
		/// </summary>
		public void DrawTileOverlay(Point position, SpriteData sprite, Cardinal direction, SFML.Graphics.Color color)
		{
			position.X *= Constants.TILESIZE;
			position.Y *= Constants.TILESIZE;

			Gl.glColor4f(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);

			this.CallTexCoord(direction, sprite, 0);
			Gl.glVertex3f((position.X + (-Constants.TILESIZE / 2)), position.Y + (-Constants.TILESIZE / 2), 1.5f);

			this.CallTexCoord(direction, sprite, 1);
			Gl.glVertex3f((position.X + (-Constants.TILESIZE / 2)), position.Y + (Constants.TILESIZE / 2), 1.5f);

			this.CallTexCoord(direction, sprite, 2);
			Gl.glVertex3f((position.X + (Constants.TILESIZE / 2)), position.Y + (Constants.TILESIZE / 2), 1.5f);

			this.CallTexCoord(direction, sprite, 3);
			Gl.glVertex3f((position.X + (Constants.TILESIZE / 2)), position.Y + (-Constants.TILESIZE / 2), 1.5f);
		}

		/// <summary>
		/// Draws a rotated rectangle length × width, offset by origin, inside the caller's quad
		/// batch. Matrix calls are not allowed between glBegin and glEnd, so it closes the caller's
		/// batch, pushes a matrix, translates and rotates about z, draws its own quad, pops, and
		/// reopens glBegin(GL_QUADS); the caller must already be inside a GL_QUADS block.
		/// </summary>
		public void DrawPoly(float positionX, float positionY, float positionZ, float originX, float originY, int length, int width, float rotation, SpriteData sprite, Cardinal direction, SFML.Graphics.Color color)
		{
			// For a zero or negative size nothing is drawn and the caller's batch is left open as
			// it was.
			if (length <= 0 || width <= 0)
				return;

			Gl.glEnd ();
			Gl.glPushMatrix();
			Gl.glColor4f(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);

			// Translation ignores positionZ; height is applied per vertex below instead.
			Gl.glTranslatef(positionX, positionY, 0.0f);
			float rotationDeg = TalnoNo.Helpers.RadianToDegree(rotation);
			Gl.glRotatef(rotationDeg, 0.0f, 0.0f, 1.0f);

			Gl.glBegin(Gl.GL_QUADS);

			this.CallTexCoord(direction, sprite, 0);
			// length / 2 and width / 2 are integer divisions, so odd sizes lose half a unit on
			// each side, e.g. length 5 → ±2.
			Gl.glVertex3f((-originX + -length / 2), (-originY + -width / 2), positionZ);

			this.CallTexCoord(direction, sprite, 1);
			Gl.glVertex3f((-originX + -length / 2), (-originY + width / 2), positionZ);

			this.CallTexCoord(direction, sprite, 2);
			Gl.glVertex3f((-originX + length / 2), (-originY +  width / 2), positionZ);

			this.CallTexCoord(direction, sprite, 3);
			Gl.glVertex3f((-originX + length / 2), (-originY +  -width / 2), positionZ);

			Gl.glEnd();
			Gl.glPopMatrix();

			Gl.glBegin (Gl.GL_QUADS);
		}

		/// <summary>
		/// Same batch handling as DrawPoly, but the quad is vertical: it lies in the plane x =
		/// −originX of the rotated frame, spanning width along y and length along z, centred on
		/// positionZ.
		/// </summary>
		public void DrawSidePoly(float positionX, float positionY, float positionZ, float originX, float originY, int width, int length, float rotation, SpriteData sprite, Cardinal direction, SFML.Graphics.Color color)
		{
			if (length <= 0 || width <= 0)
				return;

			Gl.glEnd ();
			Gl.glPushMatrix();
			Gl.glColor4f(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);

			Gl.glTranslatef(positionX, positionY, 0.0f);
			float rotationDeg = TalnoNo.Helpers.RadianToDegree(rotation);
			Gl.glRotatef(rotationDeg, 0.0f, 0.0f, 1.0f);

			Gl.glBegin(Gl.GL_QUADS);

			this.CallTexCoord(direction, sprite, 0);
			Gl.glVertex3f(-originX, (-originY + -width / 2), positionZ - length / 2);

			this.CallTexCoord(direction, sprite, 1);
			Gl.glVertex3f(-originX, (-originY + width / 2), positionZ - length / 2);

			this.CallTexCoord(direction, sprite, 2);
			Gl.glVertex3f(-originX, (-originY +  width / 2), positionZ + length / 2);

			this.CallTexCoord(direction, sprite, 3);
			Gl.glVertex3f(-originX, (-originY +  -width / 2), positionZ + length / 2);

			Gl.glEnd();
			Gl.glPopMatrix();

			Gl.glBegin (Gl.GL_QUADS);
		}

		/// <summary>
		/// Quad reaching size units each way from the point (2·size across), with two opposite
		/// corners at z 1.2 and the other two at 0.5. Colour components are already 0–1, unlike the
		/// byte colours used elsewhere. Needs an open GL_QUADS block.
		/// </summary>
		public void DrawDecal(float positionX, float positionY, SpriteData sprite, Cardinal direction, float size, float colorR, float colorG, float colorB)
		{
			Gl.glColor3f(colorR, colorG, colorB);

			this.CallTexCoord(direction, sprite, 0);
			Gl.glVertex3f(positionX + (-size), positionY + (-size), 1.2f);

			this.CallTexCoord(direction, sprite, 1);
			Gl.glVertex3f(positionX + (-size), positionY + size, 0.5f);

			this.CallTexCoord(direction, sprite, 2);
			Gl.glVertex3f(positionX + size, positionY + size, 1.2f);

			this.CallTexCoord(direction, sprite, 3);
			Gl.glVertex3f(positionX + size, positionY + (-size), 0.5f);
		}

		/// <summary>
		/// Emits a roof and four walls as quads into an open GL_QUADS block. The footprint runs
		/// from the outer edge of the MinX/MinY tiles to the outer edge of the MaxX/MaxY tiles:
		/// with TILESIZE 32, MinX 2 and MaxX 4 give left 48 and right 144. ShakeX/ShakeY shift the
		/// whole box.
		/// </summary>
		public void DrawBuilding(Building building)
		{
			int height = building.Height;
			int left = building.MinX * Constants.TILESIZE - Constants.TILESIZE / 2;
			int right = building.MaxX * Constants.TILESIZE + Constants.TILESIZE / 2;
			int top = building.MinY * Constants.TILESIZE - Constants.TILESIZE / 2;
			int bottom = building.MaxY * Constants.TILESIZE + Constants.TILESIZE / 2;

			left += building.ShakeX;
			right += building.ShakeX;
			top += building.ShakeY;
			bottom += building.ShakeY;

			// Roof at z = height in roofColor; alpha is forced to 1 for the whole building.
			Gl.glColor4f(building.roofColor.R / 255f, building.roofColor.G / 255f, building.roofColor.B / 255f, 1f);

			this.CallTexCoord(building.RoofDirection, building.rooftexture, 0);
			Gl.glVertex3f((float)left, (float)top, (float)height);

			this.CallTexCoord(building.RoofDirection, building.rooftexture, 1);
			Gl.glVertex3f((float)left, (float)bottom, (float)height);

			this.CallTexCoord(building.RoofDirection, building.rooftexture, 2);
			Gl.glVertex3f((float)right, (float)bottom, (float)height);

			this.CallTexCoord(building.RoofDirection, building.rooftexture, 3);
			Gl.glVertex3f((float)right, (float)top, (float)height);

			// The walls at x = left and y = bottom use full wallColor.
			Gl.glColor4f(building.wallColor.R / 255f, building.wallColor.G / 255f, building.wallColor.B / 255f, 1f);

			this.CallTexCoord(Cardinal.east, building.WallTexture, 0);
			Gl.glVertex3f((float)left, (float)top, 0f);

			this.CallTexCoord(Cardinal.east, building.WallTexture, 1);
			Gl.glVertex3f((float)left, (float)bottom, 0f);

			this.CallTexCoord(Cardinal.east, building.WallTexture, 2);
			Gl.glVertex3f((float)left, (float)bottom, (float)height);

			this.CallTexCoord(Cardinal.east, building.WallTexture, 3);
			Gl.glVertex3f((float)left, (float)top, (float)height);

			this.CallTexCoord(Cardinal.south, building.WallTexture, 0);
			Gl.glVertex3f((float)left, (float)bottom, (float)height);

			this.CallTexCoord(Cardinal.south, building.WallTexture, 1);
			Gl.glVertex3f((float)left, (float)bottom, 0f);

			this.CallTexCoord(Cardinal.south, building.WallTexture, 2);
			Gl.glVertex3f((float)right, (float)bottom, 0f);

			this.CallTexCoord(Cardinal.south, building.WallTexture, 3);
			Gl.glVertex3f((float)right, (float)bottom, (float)height);

			// The walls at x = right and y = top are darkened to 70 %, so opposite sides shade
			// differently.
			float shadeScale = 0.7f;
			Gl.glColor4f(building.wallColor.R * shadeScale / 255f, building.wallColor.G * shadeScale / 255f, building.wallColor.B * shadeScale / 255f, 1f);

			this.CallTexCoord(Cardinal.east, building.WallTexture, 0);
			Gl.glVertex3f((float)right, (float)top, 0f);

			this.CallTexCoord(Cardinal.east, building.WallTexture, 1);
			Gl.glVertex3f((float)right, (float)bottom, 0f);

			this.CallTexCoord(Cardinal.east, building.WallTexture, 2);
			Gl.glVertex3f((float)right, (float)bottom, (float)height);

			this.CallTexCoord(Cardinal.east, building.WallTexture, 3);
			Gl.glVertex3f((float)right, (float)top, (float)height);

			this.CallTexCoord(Cardinal.south, building.WallTexture, 0);
			Gl.glVertex3f((float)left, (float)top, (float)height);

			this.CallTexCoord(Cardinal.south, building.WallTexture, 1);
			Gl.glVertex3f((float)left, (float)top, 0f);

			this.CallTexCoord(Cardinal.south, building.WallTexture, 2);
			Gl.glVertex3f((float)right, (float)top, 0f);

			this.CallTexCoord(Cardinal.south, building.WallTexture, 3);
			Gl.glVertex3f((float)right, (float)top, (float)height);
		}

		/// <summary>
		/// Draws one large floor quad at z −4096 whose right edge moves from −11999 to 22000 as
		/// transition goes from 0 to 1, so the floor wipes in from the left. Needs an open GL_QUADS
		/// block.
		/// </summary>
		public void DrawFloor(SFML.Graphics.Color color, float transition)
		{
			// Nothing is emitted for transition 0 or below.
			if (transition <= 0)
				return;

			Gl.glColor4f(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);

			int left = -12000;
			int right = (int)TalnoNo.Helpers.Lerp(-11999.0f, 22000.0f, transition);
			int top = -8000;
			int bottom = 14000;
			int zPosition = -4096;

			this.CallTexCoord (Cardinal.east, Sprites.woodFloorHalf, 0);
			Gl.glVertex3f ((float)left, (float)top, (float)zPosition);

			this.CallTexCoord (Cardinal.east, Sprites.woodFloorHalf, 1);
			Gl.glVertex3f ((float)left, (float)bottom, (float)zPosition);

			this.CallTexCoord (Cardinal.east, Sprites.woodFloorHalf, 2);
			Gl.glVertex3f ((float)right, (float)bottom, (float)zPosition);

			this.CallTexCoord (Cardinal.east, Sprites.woodFloorHalf, 3);
			Gl.glVertex3f ((float)right, (float)top, (float)zPosition);
		}

		/// <summary>
		/// Lays planks of plankWidth side by side from −2·mapWidth to 4·mapWidth tiles in x, each
		/// 12000 units tall centred on the map's middle row, at z −2048. plankWidth must be
		/// positive or the loop never advances. Example: mapWidth 10, TILESIZE 32, plankWidth 64 →
		/// x from −640 to 1280, 30 planks.
		/// </summary>
		public void DrawFloor(int mapWidth, int mapHeight, int plankWidth)
		{
			int end = mapWidth * 4 * Constants.TILESIZE;
			// mapHeight / 2 is integer division before scaling, so an odd height rounds the centre
			// down by half a tile.
			int centerY = mapHeight / 2 * Constants.TILESIZE;
			int start = mapWidth * -2 * Constants.TILESIZE;

			// All planks share one tint, set once before the loop.
			Gl.glColor4f(0.73f, 0.65f, 0.32f, 1);
			for (int index = start; index < end; index += plankWidth)
			{
				this.DrawTableFrame(index, index + plankWidth, centerY - 6000, centerY + 6000, Cardinal.north, -2048, Sprites.woodFloor);
			}
		}

		/// <summary>
		/// Frames the map with a border frameWidth wide: four long strips along the left, right,
		/// top and bottom using longSprite, then four corner pieces with cornerSprite, each turned
		/// through its Cardinal. Map edges sit half a tile outside the outer tile centres. Needs an
		/// open GL_QUADS block.
		/// </summary>
		public void DrawTable(int mapWidth, int mapHeight, int frameWidth, SpriteData longSprite, SpriteData cornerSprite)
		{
			// White vertex colour, so the frame shows its texture untinted.
			Gl.glColor4f(1, 1, 1, 1);

			this.DrawTableFrame(-frameWidth - Constants.TILESIZE / 2, -(Constants.TILESIZE / 2), -(Constants.TILESIZE / 2), mapHeight * Constants.TILESIZE - Constants.TILESIZE / 2, Cardinal.east, 0, longSprite);
			this.DrawTableFrame(mapWidth * Constants.TILESIZE - Constants.TILESIZE / 2, mapWidth * Constants.TILESIZE + frameWidth - Constants.TILESIZE / 2, -(Constants.TILESIZE / 2), mapHeight * Constants.TILESIZE - Constants.TILESIZE / 2, Cardinal.west, 0, longSprite);
			this.DrawTableFrame(-(Constants.TILESIZE / 2), mapWidth * Constants.TILESIZE - Constants.TILESIZE / 2, -frameWidth, -(Constants.TILESIZE / 2), Cardinal.north, 0, longSprite);
			this.DrawTableFrame(-(Constants.TILESIZE / 2), mapWidth * Constants.TILESIZE - Constants.TILESIZE / 2, mapHeight * Constants.TILESIZE - Constants.TILESIZE / 2, mapHeight * Constants.TILESIZE + frameWidth - Constants.TILESIZE / 2, Cardinal.south, 0, longSprite);
			this.DrawTableFrame(-frameWidth - Constants.TILESIZE / 2, -(Constants.TILESIZE / 2), -(Constants.TILESIZE / 2), -frameWidth, Cardinal.south, 0, cornerSprite);
			this.DrawTableFrame(mapWidth * Constants.TILESIZE - Constants.TILESIZE / 2, mapWidth * Constants.TILESIZE + frameWidth - Constants.TILESIZE / 2, -(Constants.TILESIZE / 2), -frameWidth, Cardinal.west, 0, cornerSprite);
			this.DrawTableFrame(-frameWidth - Constants.TILESIZE / 2, -(Constants.TILESIZE / 2), mapHeight * Constants.TILESIZE - Constants.TILESIZE / 2, mapHeight * Constants.TILESIZE + frameWidth - Constants.TILESIZE / 2, Cardinal.south, 0, cornerSprite);
			this.DrawTableFrame(mapWidth * Constants.TILESIZE - Constants.TILESIZE / 2, mapWidth * Constants.TILESIZE + frameWidth - Constants.TILESIZE / 2, mapHeight * Constants.TILESIZE - Constants.TILESIZE / 2, mapHeight * Constants.TILESIZE + frameWidth - Constants.TILESIZE / 2, Cardinal.west, 0, cornerSprite);
		}

		// frame drawing function
		private void DrawTableFrame(int leftPosition, int rightPosition, int topPosition, int bottomPosition, Cardinal dir, int z, SpriteData sprite)
		{
			// Axis-aligned quad between the given x and y bounds at height z, with corners in
			// DrawTile's order so direction turns the texture the same way.
			this.CallTexCoord(dir, sprite, 0);
			Gl.glVertex3f(leftPosition, topPosition, z);
			this.CallTexCoord(dir, sprite, 1);
			Gl.glVertex3f(leftPosition, bottomPosition,z);
			this.CallTexCoord(dir, sprite, 2);
			Gl.glVertex3f(rightPosition, bottomPosition,z);
			this.CallTexCoord(dir, sprite, 3);
			Gl.glVertex3f(rightPosition, topPosition,z);
		}

		/// (Zombies and civilians)
		// Draws zombies and civilians.

		public void DrawPerson(Person person)
		{
			// Zombies and scientists use ZOMBIEWIDTH, everyone else PERSONWIDTH; colour comes from
			// skinColor in 0–255 units.
			int personWidth = Constants.PERSONWIDTH;

			if (person.persontype == Person.PersonType.zombie || person.IsScientist)
			{
				personWidth = Constants.ZOMBIEWIDTH;
			}

			float x = person.Position.X;
			float y = person.Position.Y;
			float r = person.skinColor.R;
			float g = person.skinColor.G;
			float b = person.skinColor.B;

			this.DrawPerson(personWidth, x, y, r, g, b);
		}

		public void DrawPerson(int personWidth, float x, float y, float colorR, float colorG, float colorB)
		{
			// Standing on the ground (z 0) with the default PERSONHEIGHT.
			this.DrawPerson (personWidth, x, y, 0.0f, (float)Constants.PERSONHEIGHT, colorR, colorG, colorB);
		}

		/// <summary>
		/// Draws a coloured box personWidth square and personHeight tall, centred on (x, y) and
		/// resting on z: four side faces at 70 % of the colour and a top face at full colour, with
		/// no bottom face. All faces use Sprites.blank texture coordinates. Edges are truncated to
		/// ints, e.g. width 9 at x 100.7 → 96 to 104.
		/// </summary>
		public void DrawPerson(int personWidth, float x, float y, float z, float personHeight, float colorR, float colorG, float colorB)
		{
			int subLeft = (int)(x - personWidth / 2);
			int subRight = (int)(x + personWidth / 2);
			int subTop = (int)(y - personWidth / 2);
			int subBottom = (int)(y + personWidth / 2);

			float shadeScale = 0.7f;
			Gl.glColor4f(colorR * shadeScale / 255f, colorG * shadeScale / 255f, colorB * shadeScale / 255f, 1);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 0);
			Gl.glVertex3f(subLeft, subTop, z);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 1);
			Gl.glVertex3f(subLeft, subBottom, z);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 2);
			Gl.glVertex3f(subLeft, subBottom, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 3);
			Gl.glVertex3f(subLeft, subTop, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 0);
			Gl.glVertex3f(subRight, subTop, z);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 1);
			Gl.glVertex3f(subRight, subBottom, z);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 2);
			Gl.glVertex3f(subRight, subBottom, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 3);
			Gl.glVertex3f(subRight, subTop, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 0);
			Gl.glVertex3f(subLeft, subTop, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 1);
			Gl.glVertex3f(subLeft, subTop, z);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 2);
			Gl.glVertex3f(subRight, subTop, z);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 3);
			Gl.glVertex3f(subRight, subTop, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 0);
			Gl.glVertex3f(subLeft, subBottom, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 1);
			Gl.glVertex3f(subLeft, subBottom, z);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 2);
			Gl.glVertex3f(subRight, subBottom, z);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 3);
			Gl.glVertex3f(subRight, subBottom, z + personHeight);

			// Top face drawn last at full colour, so it reads lighter than the sides.
			Gl.glColor4f(colorR / 255f, colorG / 255f, colorB / 255f, 1);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 0);
			Gl.glVertex3f(subLeft, subTop, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 1);
			Gl.glVertex3f(subLeft, subBottom, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 2);
			Gl.glVertex3f(subRight, subBottom, z + personHeight);

			this.CallTexCoord(Cardinal.north, Sprites.blank, 3);
			Gl.glVertex3f(subRight, subTop, z + personHeight);
		}

		///DrawLine

		public void DrawLine(float startX, float startY, float endX, float endY)
		{
			// Default line at z 1 going from dark green to bright green.
			this.DrawLine (startX, startY, 1f, endX, endY, 1f, new SFML.Graphics.Color(0, 128, 0), new SFML.Graphics.Color(0, 255, 0));
		}

		public void DrawLine(float startX, float startY, float endX, float endY, SFML.Graphics.Color startColor, SFML.Graphics.Color endColor)
		{
			this.DrawLine (startX, startY, 1f, endX, endY, 1f, startColor, endColor);
		}

		/// <summary>
		/// Emits two coloured vertices, so it only works inside a caller's glBegin(GL_LINES) block.
		/// </summary>
		public void DrawLine(float startX, float startY, float startZ, float endX, float endY, float endZ, SFML.Graphics.Color startColor, SFML.Graphics.Color endColor)
		{
			Gl.glColor4f(startColor.R / 255f, startColor.G / 255f, startColor.B / 255f, startColor.A / 255f);
			Gl.glVertex3f(startX, startY, startZ);

			Gl.glColor4f(endColor.R / 255f, endColor.G / 255f, endColor.B / 255f, endColor.A / 255f);
			Gl.glVertex3f(endX, endY, endZ);
		}

		/// <summary>
		/// Approximates a circle in the plane z = centerZ with straight lines, each from
		/// GetAngledVector at the current angle to the one 2π / segments further on; e.g. segments
		/// 8 gives steps of π/4. Needs an open GL_LINES block.
		/// </summary>
		public void DrawLineCircle(float centerX, float centerY, float centerZ, float size, float segments, SFML.Graphics.Color color)
		{
			double segmentSize = Math.PI * 2 / segments;
			double angle = 0;

			while(angle < Math.PI * 2)
			{
				SFML.Graphics.Vector2 startVector = Helpers.GetAngledVector (size, (float)angle);
				float startX = centerX + startVector.X;
				float startY = centerY + startVector.Y;

				SFML.Graphics.Vector2 endVector = Helpers.GetAngledVector (size, (float)(angle + segmentSize));
				float endX = centerX + endVector.X;
				float endY = centerY + endVector.Y;

				DrawLine (startX, startY, centerZ, endX, endY, centerZ, color, color);

				angle += segmentSize;
			}	
		}

		/// private members

		private void CallTexCoord(Cardinal direction, SpriteData sprite, int index)
		{
			// Issues one glTexCoord2f for corner index of sprite, rotated by direction. Each guard
			// returns without emitting, which leaves OpenGL's current texture coordinate unchanged
			// for the next vertex.
			if (sprite == null)
				return;

			if (Assets.textures == null)
				return;

			if (Assets.textures [(int)sprite.imageSheet] == null)
				return;

			if ((int)sprite.imageSheet < 0 || (int)sprite.imageSheet > Assets.textures.Length - 1)
				return;

			// Sheet size in pixels turns the atlas rectangle into 0–1 coordinates.
			float imageWidth = Assets.textures [(int)sprite.imageSheet].Width;
			float imageHeight = Assets.textures [(int)sprite.imageSheet].Height;

			if (sprite.rectangle.IsEmpty)
				return;

			float left, right, top, bottom;

			System.Drawing.Rectangle workRectangle = sprite.rectangle;
			// Inflate(−1, −1) pulls every edge in one pixel, keeping samples inside the sprite's
			// cell of the sheet. Example: X 10, Width 20 on a 256-wide sheet → X 11, Width 18 →
			// left 11/256, right 29/256.
			workRectangle.Inflate (-1, -1);

			left = workRectangle.X / imageWidth;
			right = (workRectangle.X + workRectangle.Width) / imageWidth;
			top = workRectangle.Y / imageHeight;
			bottom = (workRectangle.Y + workRectangle.Height) / imageHeight;

			// For north, indices 0–3 get (left, bottom), (left, top), (right, top), (right,
			// bottom); east, south and west shift that list by one, two and three places, turning
			// the image 90° per step. Any value other than north, east or south takes the last
			// branch.
			if (index == 0) {
				if (direction == Cardinal.north)
					Gl.glTexCoord2f (left, bottom);
				else if (direction == Cardinal.east)
					Gl.glTexCoord2f (right, bottom);
				else if (direction == Cardinal.south)
					Gl.glTexCoord2f (right, top);
				else
					Gl.glTexCoord2f (left, top);
			} else if (index == 1) {
				if (direction == Cardinal.north)
					Gl.glTexCoord2f (left, top);
				else if (direction == Cardinal.east)
					Gl.glTexCoord2f (left, bottom);
				else if (direction == Cardinal.south)
					Gl.glTexCoord2f (right, bottom);
				else
					Gl.glTexCoord2f (right, top);
			} else if (index == 2) {
				if (direction == Cardinal.north)
					Gl.glTexCoord2f (right, top);
				else if (direction == Cardinal.east)
					Gl.glTexCoord2f (left, top);
				else if (direction == Cardinal.south)
					Gl.glTexCoord2f (left, bottom);
				else
					Gl.glTexCoord2f (right, bottom);
			} else {
				if (direction == Cardinal.north)
					Gl.glTexCoord2f (right, bottom);
				else if (direction == Cardinal.east)
					Gl.glTexCoord2f (right, top);
				else if (direction == Cardinal.south)
					Gl.glTexCoord2f (left, top);
				else
					Gl.glTexCoord2f (left, bottom);
			}
		}

		///dotted line
		///
		public void DrawDottedLine(float startX, float startY, float startZ, float targetX, float targetY, float targetZ, int segmentLength, float speedMultiplier, SFML.Graphics.Color lineColor)
		{
			// Animates dashes along a 3D line: the line is cut into pieces segmentLength long, and
			// in each piece a dash half the piece long slides forward with worldTimer, wrapping at
			// the piece end. pathTransition cycles from 0 to 1 once per 1/speedMultiplier of
			// worldTimer.
			float pathTransition = TalnoNo.Helpers.Clamp((TalnoNo.Constants.worldTimer * speedMultiplier) % 1);

			// Distance is computed from integer-truncated endpoints.
			float dist = TalnoNo.Helpers.GetDistanceActual((int)startX, (int)startY, (int)startZ, (int)targetX, (int)targetY, (int)targetZ);

			// Fraction of the whole line per piece; segmentLength 20 over a distance of 100 gives
			// 0.2, five pieces.
			float segmentWidth = (float)segmentLength / dist;
			float counter = 0f;
			// Walks the fractions 0, w, 2w … while they are below 1.
			while (counter < 1) 
			{
				float primaryStartX = TalnoNo.Helpers.Lerp (startX, targetX, counter);
				float primaryStartY = TalnoNo.Helpers.Lerp (startY, targetY, counter);
				float primaryStartZ = TalnoNo.Helpers.Lerp (startZ, targetZ, counter);

				float primaryTargetX = TalnoNo.Helpers.Lerp (startX, targetX, counter + segmentWidth);
				float primaryTargetY = TalnoNo.Helpers.Lerp (startY, targetY, counter + segmentWidth);
				float primaryTargetZ = TalnoNo.Helpers.Lerp (startZ, targetZ, counter + segmentWidth);

				// Both calls emit GL_LINES vertices through DrawLine, so the caller must have a
				// GL_LINES block open.
				DrawPrimaryDotLine (primaryStartX, primaryStartY, primaryStartZ, primaryTargetX, primaryTargetY, primaryTargetZ, pathTransition, lineColor);
				DrawSecondaryDotLine (primaryStartX, primaryStartY, primaryStartZ, primaryTargetX, primaryTargetY, primaryTargetZ, pathTransition, lineColor);

				counter += segmentWidth;
			}
		}



		/// <summary>
		/// Draws the wrapped part of the dash: once pathTransition passes 0.5 the dash runs off the
		/// piece end, and this draws the rest from the piece start up to pathTransition − 0.5.
		/// Example: 0.7 → from 0 to 0.2 of the piece.
		/// </summary>
		private void DrawSecondaryDotLine(float startX, float startY, float startZ, float targetX, float targetY, float targetZ, float pathTransition, SFML.Graphics.Color lineColor)
		{
			if (pathTransition <= 0.5f)
				return;

			float secondaryTransition = pathTransition - 0.5f;
			float secondaryEndX = TalnoNo.Helpers.Lerp (startX, targetX, secondaryTransition);
			float secondaryEndY = TalnoNo.Helpers.Lerp (startY, targetY, secondaryTransition);
			float secondaryEndZ = TalnoNo.Helpers.Lerp (startZ, targetZ, secondaryTransition);

			Assets.screenManager.drawmanager.DrawLine (startX, startY, startZ, secondaryEndX, secondaryEndY, secondaryEndZ, lineColor, lineColor);
		}

		/// <summary>
		/// Draws the dash from pathTransition to pathTransition + 0.5 of the piece, stopping at the
		/// piece end when that would pass 1. Together with the wrapped part the dash always covers
		/// half the piece: at 0.3 it spans 0.3–0.8; at 0.7 it spans 0.7–1.0 plus 0–0.2.
		/// </summary>
		private void DrawPrimaryDotLine(float startX, float startY, float startZ, float targetX, float targetY, float targetZ, float pathTransition, SFML.Graphics.Color lineColor)
		{
			float primaryEndX = TalnoNo.Helpers.Lerp (startX, targetX, pathTransition);
			float primaryEndY = TalnoNo.Helpers.Lerp (startY, targetY, pathTransition);
			float primaryEndZ = TalnoNo.Helpers.Lerp (startZ, targetZ, pathTransition);

			float secondStartX;
			float secondStartY;
			float secondStartZ;
			if (pathTransition <= 0.5f) 
			{
				secondStartX = TalnoNo.Helpers.Lerp (startX, targetX, pathTransition + 0.5f);
				secondStartY = TalnoNo.Helpers.Lerp (startY, targetY, pathTransition + 0.5f);
				secondStartZ = TalnoNo.Helpers.Lerp (startZ, targetZ, pathTransition + 0.5f);
			} 
			else 
			{
				secondStartX = targetX;
				secondStartY = targetY;
				secondStartZ = targetZ;
			}

			Assets.screenManager.drawmanager.DrawLine (primaryEndX, primaryEndY, primaryEndZ, secondStartX, secondStartY, secondStartZ, lineColor, lineColor);
		}

		/// <summary>
		/// Draws several coloured pieces of text in one line on a rounded dark box centred at
		/// helpLineX, each with a black drop shadow; texts and colors must have the same length or
		/// nothing is drawn. Total width is the sum of the pieces plus 24 px between them: widths
		/// 100 and 60 → 184, box 216 wide, first piece starting at helpLineX − 92.
		/// </summary>
		public void DrawMiniHelpLine(string[] texts, SFML.Graphics.Color[] colors, int positionY, float transition)
		{
			if (texts.Length != colors.Length) 
			{
				return;
			}

			int bufferWidth = 24;
			int fullWidth = 0;

			for (int counter = 0; counter < texts.Length; counter++) 
			{
				fullWidth += (int)GetStringWidth (texts [counter], Assets.Fonts.share018, 0.6f);
				fullWidth += bufferWidth;
			}

			// Removes the gap counted after the last piece.
			fullWidth -= bufferWidth;

			SFML.Graphics.Vector2 textPosition = new SFML.Graphics.Vector2(helpLineX, (float)positionY);
			// Background alpha 192 is passed through fadeColor with transition, as are all colours
			// below.
			SFML.Graphics.Color backgroundColor = TalnoNo.Helpers.fadeColor(new SFML.Graphics.Color(0, 0, 0, 192), transition);

			this.DrawRoundRectangle (textPosition, fullWidth + 32, backgroundColor, 30);

			// Pieces are left-centre aligned, starting half the total width left of centre.
			SFML.Graphics.Vector2 basePosition = new SFML.Graphics.Vector2(textPosition.X - fullWidth / 2, textPosition.Y);

			for (int counter = 0; counter < texts.Length; counter++) 
			{
				SFML.Graphics.Color textColor = TalnoNo.Helpers.fadeColor (colors [counter], transition);

				// Shadow at (2, −1) before the text at (0, −3), so the text sits 2 px up and left
				// of its shadow.
				this.DrawString (Assets.Fonts.share018, texts [counter], basePosition + new SFML.Graphics.Vector2 (2, -1), TalnoNo.Helpers.fadeColor (SFML.Graphics.Color.Black, transition), 0, TextAlign.leftCenter, 0.6f);
				this.DrawString (Assets.Fonts.share018, texts [counter], basePosition + new SFML.Graphics.Vector2 (0, -3), textColor, 0, TextAlign.leftCenter, 0.6f);

				// Advances by the truncated width, the same value summed above, so pieces land
				// where the box was sized for them.
				basePosition.X += (int)GetStringWidth (texts [counter], Assets.Fonts.share018, 0.6f);
				basePosition.X += bufferWidth;
			}
		}

		/// <summary>
		/// Single-string version; the box is exactly the text width, with the round caps extending
		/// beyond it.
		/// </summary>
		public void DrawMiniHelpLine (string text, SFML.Graphics.Color color, int positionY, float transition)
		{
			SFML.Graphics.Vector2 textPosition = new SFML.Graphics.Vector2 (helpLineX, (float)positionY);
			float textWidth = GetStringWidth (text, Assets.Fonts.share018, 0.6f);
			SFML.Graphics.Color backgroundColor = TalnoNo.Helpers.fadeColor(new SFML.Graphics.Color(0, 0, 0, 192), transition);
			SFML.Graphics.Color textColor = TalnoNo.Helpers.fadeColor(color, transition);

			this.DrawRoundRectangle (textPosition, (int)textWidth, backgroundColor, 30);

			this.DrawString (Assets.Fonts.share018, text, textPosition + new SFML.Graphics.Vector2 (2, -2), TalnoNo.Helpers.fadeColor (SFML.Graphics.Color.Black, transition), 0, TextAlign.CenterCenter, 0.6f);
			this.DrawString (Assets.Fonts.share018, text, textPosition + new SFML.Graphics.Vector2 (0, -4), textColor, 0, TextAlign.CenterCenter, 0.6f);
		}

		public void DrawHelpline (string text)
		{
			// Full-strength help line.
			this.DrawHelpline (text, 1f);
		}

		/// <summary>
		/// Draws one centred message at helpLineX on the help-line row, VideoHeight −
		/// UI_TOOLTIP1_Y, the same row GetTargetHelplinePos measures its threshold from. The box is
		/// text width plus 60 px, made even so halving is exact: 201 → 261 → 262, halves of 131;
		/// two badgeCap40 sprites round off its ends.
		/// </summary>
		public void DrawHelpline (string text, float transition)
		{
			SFML.Graphics.Vector2 textPosition = new SFML.Graphics.Vector2(helpLineX, (float)(Constants.optionsData.VideoHeight - Constants.UI_TOOLTIP1_Y));

			float fontSize = 1.1f;
			float textWidth = GetStringWidth (text, Assets.Fonts.accid027, fontSize);
			int boxWidth = (int)textWidth + 60;
			int boxHeight = 38;
			if (boxWidth % 2 != 0)
				boxWidth++;

			SFML.Graphics.Color boxColor = new SFML.Graphics.Color(0, 0, 0, 192);
			boxColor = TalnoNo.Helpers.fadeColor (boxColor, transition);
			SFML.Graphics.Color shadowColor = TalnoNo.Helpers.fadeColor (SFML.Graphics.Color.Black, transition);
			SFML.Graphics.Color textColor = TalnoNo.Helpers.fadeColor (new SFML.Graphics.Color (255, 200, 0), transition);

			// Box top-left is half the box up and left of textPosition, so the box is centred on
			// it.
			this.Draw (Sprites.blank, textPosition + new SFML.Graphics.Vector2 (boxWidth / -2, boxHeight / -2), boxColor, 0, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (boxWidth, boxHeight));
			this.DrawString (Assets.Fonts.accid063, text, textPosition + new SFML.Graphics.Vector2 (2, -4), shadowColor, 0, TextAlign.CenterCenter, fontSize);
			this.DrawString (Assets.Fonts.accid063, text, textPosition + new SFML.Graphics.Vector2 (0, -6), textColor, 0, TextAlign.CenterCenter, fontSize);

			// Left cap is right-centre aligned on the left edge; the right cap is the same sprite
			// turned by π on the right edge, so it mirrors outward.
			this.Draw (Sprites.menu.badgeCap40, textPosition + new SFML.Graphics.Vector2 (boxWidth / -2, 0), boxColor, 0, 1f, TextAlign.RightCenter, new SFML.Graphics.Vector2(0, 0));
			this.Draw (Sprites.menu.badgeCap40, textPosition + new SFML.Graphics.Vector2 (boxWidth / 2, 0), boxColor, 3.14159f, 1f, TextAlign.RightCenter, new SFML.Graphics.Vector2(0, 0));			
		}

		///nosign

		public void DrawAvailableTerritory(SFML.Graphics.Vector2 screenPos, float territoryTransition)
		{
			// Defaults to green.
			this.DrawAvailableTerritory (screenPos, territoryTransition, SFML.Graphics.Color.Green);
		}

		/// <summary>
		/// Marks a location with a rotating circle over a flashing donut glow. While
		/// territoryTransition is positive the circle turns ten times faster (5 against 0.5 per
		/// unit of worldTimer), and at 1 or more it switches from hoverCircle32 to dottedCircle32.
		/// Its colour moves from the plain circle colour toward a pulsing white blend as
		/// territoryTransition rises.
		/// </summary>
		public void DrawAvailableTerritory(SFML.Graphics.Vector2 screenPos, float territoryTransition, SFML.Graphics.Color circleColor)
		{
			float rotation = territoryTransition > 0 ? Constants.worldTimer * 5f * -1 : Constants.worldTimer * 0.5f * -1;
			float size = 1.7f + TalnoNo.Helpers.Pulse (0.1f, 16f);
			size = TalnoNo.Helpers.PopLerp (1.2f, 2.5f, size, territoryTransition);
			SFML.Graphics.Color blackCircle = TalnoNo.Helpers.Lerp (SFML.Graphics.Color.White, circleColor, 0.5f + TalnoNo.Helpers.Pulse (0.49f, 16f));
			blackCircle = TalnoNo.Helpers.Lerp(circleColor, blackCircle, territoryTransition);

			this.DrawDonutGlow (screenPos, territoryTransition, circleColor);

			SpriteData circle = territoryTransition >= 1 ? Sprites.menu.dottedCircle32 : Sprites.menu.hoverCircle32;
			// Translucent black shadow copy offset (2, 2) beneath the circle.
			TalnoNo.Assets.screenManager.drawmanager.Draw (circle, screenPos + new SFML.Graphics.Vector2 (2, 2), new SFML.Graphics.Color (0, 0, 0, 192), rotation, size);
			TalnoNo.Assets.screenManager.drawmanager.Draw (circle, screenPos, blackCircle, rotation, size);

		}

		/// <summary>
		/// A donut that shrinks from scale 1.5 to 0.1 twice per unit of worldTimer while its colour
		/// moves from Helpers.fadeColor(color) to color; the result is then faded by
		/// territoryTransition.
		/// </summary>
		private void DrawDonutGlow(SFML.Graphics.Vector2 screenPos, float territoryTransition, SFML.Graphics.Color color)
		{
			float flashTransition = TalnoNo.Helpers.Clamp (TalnoNo.Constants.worldTimer * 2 % 1);

			SFML.Graphics.Color donutColor = TalnoNo.Helpers.Lerp (TalnoNo.Helpers.fadeColor (color), color, flashTransition);
			donutColor = TalnoNo.Helpers.fadeColor(donutColor, territoryTransition);

			float donutSize = TalnoNo.Helpers.Lerp (1.5f, 0.1f, flashTransition);

			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.particles.lightdonut64, screenPos, donutColor, 0, donutSize);
		}

		public void DrawNegativeSign(SFML.Graphics.Vector2 screenPos, float territoryTransition)
		{
			// Bobs the sign vertically with Pulse(2, 8); size comes from PopLerp with
			// territoryTransition, so the sign grows in as the transition rises.
			screenPos.Y += TalnoNo.Helpers.Pulse (2, 8);

			SFML.Graphics.Color signColor	= new SFML.Graphics.Color(255, 60, 60);
			float size = TalnoNo.Helpers.PopLerp (0f, 1f, 0.8f, territoryTransition);
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.menu.nosign32, screenPos, signColor, 0, size);
		}

		/// Medal and Text boxes
		// Not really text boxes.

		public void DrawCivilianRescueBox(SFML.Graphics.Vector2 basePosition, int value)
		{
			// Full-strength civilian box.
			this.DrawCivilianRescueBox (basePosition, value, 1f);
		}

		public void DrawCivilianRescueBox(SFML.Graphics.Vector2 basePosition, int value, float transition)
		{
			// Civilian boxes use an amber icon and number.
			this.DrawGenericRescueBox (basePosition, value, transition, new SFML.Graphics.Color(255, 200, 0));
		}

		/// <summary>
		/// A 70 px rounded box with the scientist icon on its left and value beside it in
		/// RESEARCHCOLOR.
		/// </summary>
		public void DrawScientistRescueBox(SFML.Graphics.Vector2 basePosition, int value, float transition)
		{
			int boxWidth = 70;

			SFML.Graphics.Color boxColor = new SFML.Graphics.Color(0, 0, 0, 224);
			SFML.Graphics.Color textColor = new SFML.Graphics.Color(255, 255, 255);
			SFML.Graphics.Color edgeColor = new SFML.Graphics.Color(0, 0, 0, 192);


			boxColor = TalnoNo.Helpers.fadeColor (boxColor, transition);
			edgeColor = TalnoNo.Helpers.fadeColor (edgeColor, transition);
			textColor = TalnoNo.Helpers.fadeColor (textColor, transition);


			this.DrawRoundRectangle (basePosition, boxWidth, edgeColor, 30);
			this.DrawScientistIcon (basePosition + new SFML.Graphics.Vector2(-26, 0));

			// Invariant culture keeps the number's formatting independent of the user's locale.
			TalnoNo.Assets.screenManager.drawmanager.DrawString (Assets.Fonts.din027, value.ToString(System.Globalization.CultureInfo.InvariantCulture), basePosition + new SFML.Graphics.Vector2 (-10, -5), TalnoNo.Constants.RESEARCHCOLOR, 0, TextAlign.leftCenter, 0.9f);
		}

		/// <summary>
		/// A 70 px rounded box holding civilianIcon and value, both in iconColor faded by
		/// transition.
		/// </summary>
		public void DrawGenericRescueBox(SFML.Graphics.Vector2 basePosition, int value, float transition, SFML.Graphics.Color iconColor)
		{
			int boxWidth = 70;

			SFML.Graphics.Color boxColor = new SFML.Graphics.Color(0, 0, 0, 224);
			SFML.Graphics.Color textColor = new SFML.Graphics.Color(255, 255, 255);
			SFML.Graphics.Color edgeColor = new SFML.Graphics.Color(0, 0, 0, 192);

			boxColor = TalnoNo.Helpers.fadeColor (boxColor, transition);
			iconColor = TalnoNo.Helpers.fadeColor (iconColor, transition);
			edgeColor = TalnoNo.Helpers.fadeColor (edgeColor, transition);
			textColor = TalnoNo.Helpers.fadeColor (textColor, transition);

			this.DrawRoundRectangle (basePosition, boxWidth, edgeColor, 30);
			// Rotation Pulse(0.04, 4) makes the icon rock slightly.
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.civilianIcon, basePosition + new SFML.Graphics.Vector2 (-28, 0), iconColor, Helpers.Pulse (0.04f, 4), 0.9f);
			TalnoNo.Assets.screenManager.drawmanager.DrawString (Assets.Fonts.din027, value.ToString(System.Globalization.CultureInfo.InvariantCulture), basePosition + new SFML.Graphics.Vector2 (-18, -5), iconColor, 0, TextAlign.leftCenter, 0.9f);
		}

		/// <summary>
		/// Like the rescue boxes but sized to the text: at least 70 px, wider when value measures
		/// wider, with the string centred.
		/// </summary>
		public void DrawGenericNumberBox(SFML.Graphics.Vector2 basePosition, string value, float transition, SFML.Graphics.Color textColor)
		{
			float minWidth = 70;
			float textWidth = TalnoNo.Assets.screenManager.drawmanager.GetStringWidth (value, Assets.Fonts.din027, 0.9f);
			int boxWidth = (int)Math.Max (minWidth, textWidth);

			SFML.Graphics.Color boxColor = new SFML.Graphics.Color(0, 0, 0, 224);
			SFML.Graphics.Color edgeColor = new SFML.Graphics.Color(0, 0, 0, 192);

			boxColor = TalnoNo.Helpers.fadeColor (boxColor, transition);
			edgeColor = TalnoNo.Helpers.fadeColor (edgeColor, transition);
			textColor = TalnoNo.Helpers.fadeColor (textColor, transition);

			this.DrawRoundRectangle (basePosition, boxWidth, edgeColor, 30);
			TalnoNo.Assets.screenManager.drawmanager.DrawString (Assets.Fonts.din027, value, basePosition + new SFML.Graphics.Vector2 (-1, -5), textColor, 0, TextAlign.CenterCenter, 0.9f);		
		}

		/// Medal and text boxes helper functions
		/// 
		public void DrawRoundRectangle(SFML.Graphics.Vector2 basePosition, int boxWidth, SFML.Graphics.Color boxColor, int height)
		{
			// Draws a box centred on basePosition: a blank rectangle boxWidth × height plus a
			// rounded cap sprite outside each end. Heights up to 30 use badgeCap30, taller ones
			// badgeCap40; the cap keeps its own height, so height only sizes the middle.
			int capHeight = height;

			SpriteData badgeCap;
			SFML.Graphics.Vector2 alignTL;
			SFML.Graphics.Vector2 alignBR;

			// alignTL and alignBR nudge the caps by one pixel vertically, swapped between the two
			// cap sizes.
			if (capHeight <= 30) 
			{
				badgeCap = Sprites.menu.badgeCap30;
				alignTL = new SFML.Graphics.Vector2 (0f, 0f);
				alignBR = new SFML.Graphics.Vector2 (0f, 1f);
			} 
			else 
			{
				badgeCap = Sprites.menu.badgeCap40;
				alignTL = new SFML.Graphics.Vector2 (0f, 1f);
				alignBR = new SFML.Graphics.Vector2 (0f, 0f);
			}

			// Top-left of the body; width 70 and height 30 put it 35 left and 15 up.
			SFML.Graphics.Vector2 workPos = basePosition + new SFML.Graphics.Vector2 (boxWidth / -2, capHeight / -2);

			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.blank, workPos, boxColor, 0, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (boxWidth, capHeight));

			int capOffset = badgeCap.rectangle.Width;

			// Left cap: its own width to the left of the body, one pixel up, unrotated.
			TalnoNo.Assets.screenManager.drawmanager.Draw (badgeCap, workPos + new SFML.Graphics.Vector2 (-capOffset, -1) + alignTL, boxColor, 0, 1, TextAlign.leftTop, new SFML.Graphics.Vector2 (0, 0));
			// Right cap: anchored at the body's bottom-right plus one cap width and turned by π
			// about its top-left, so it fills the strip from the body's right edge outward,
			// flipped.
			TalnoNo.Assets.screenManager.drawmanager.Draw (badgeCap, workPos + new SFML.Graphics.Vector2 (boxWidth + capOffset, capHeight) + alignBR, boxColor, 3.1416f, 1, TextAlign.leftTop, new SFML.Graphics.Vector2 (0, 0));			
		}

		/// receipt

		public void DrawSignatureLine(SFML.Graphics.Vector2 leftTopPosition, bool isHovering, float signatureTransition, float fadeTransition, string playerName)
		{
			// Draws a signing line with a blinking X, the player's name under it, and a signature
			// sprite revealed left to right by signatureTransition (0 none, 1 all).
			SFML.Graphics.Color lineColor = TalnoNo.Helpers.fadeColor (SFML.Graphics.Color.Black, fadeTransition);
			SFML.Graphics.Color signatureColor = new SFML.Graphics.Color (20, 20, 90);

			SFML.Graphics.Color highlightColor;
			float signatureYawOffset = 0;
			// Three states: once signing has started the signature shows in its ink colour; on
			// hover before signing it shows a faint pulsing preview and the transition is forced
			// to 0.99 so the whole signature shows while the spotlight and blinking X stay;
			// otherwise the signature colour is fully transparent.
			if (signatureTransition > 0) {
				highlightColor = TalnoNo.Helpers.fadeColor(signatureColor, fadeTransition);
			} else if (isHovering) {
				signatureYawOffset = TalnoNo.Helpers.Pulse (2, 12);
				highlightColor = TalnoNo.Helpers.Lerp (TalnoNo.Helpers.fadeColor (signatureColor, 0.05f), TalnoNo.Helpers.fadeColor (signatureColor, 0.2f), 0.5f + TalnoNo.Helpers.Pulse (0.49f, 6f));
				signatureTransition = 0.99f;
			} else {
				highlightColor = new SFML.Graphics.Color (0, 0, 0, 0);
			}

			//draws line
			SFML.Graphics.Vector2 line_BR = leftTopPosition + new SFML.Graphics.Vector2 (0, 42);

			// Spotlight glow behind the line until the signature is complete.
			if (signatureTransition < 1) 
			{
				//first spotlight
				SFML.Graphics.Vector2 line_TL = leftTopPosition + new SFML.Graphics.Vector2 (-32, -8);
				line_TL.Y += TalnoNo.Helpers.Pulse (1, 12);
				SFML.Graphics.Color lightColor = TalnoNo.Helpers.Lerp (new SFML.Graphics.Color (255, 255, 255, 128), new SFML.Graphics.Color (255, 255, 255, 255), 0.5f + TalnoNo.Helpers.Pulse (0.49f, 6f));
				TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.menu.glowRectangle, line_TL, lightColor, 0, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (314, 70));
			}

			//draw X when not done signing
			if ((int)(TalnoNo.Constants.worldTimer * 6f) % 2 == 0 && signatureTransition < 1 || signatureTransition >= 1) 
			{
				TalnoNo.Assets.screenManager.drawmanager.DrawString (Assets.Fonts.veteran018, "X", line_BR + new SFML.Graphics.Vector2 (0, 2), lineColor, 0, TextAlign.leftBottom, 0.6f);
			}

			SFML.Graphics.Vector2 yawOffset = line_BR + new SFML.Graphics.Vector2 (14, 0);
			// The line itself: 230 × 1 px, starting 14 px right of the X.
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.blank, yawOffset, lineColor, 0, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (230, 1));

			// A null name leaves the space under the line empty.
			if (playerName != null) 
			{
				SFML.Graphics.Vector2 name_Pos = leftTopPosition + new SFML.Graphics.Vector2 (16, 47);
				TalnoNo.Assets.screenManager.drawmanager.DrawString (Assets.Fonts.veteran018, playerName, name_Pos, lineColor, 0, TextAlign.leftTop, 0.55f);
			}



			//sig
			SFML.Graphics.Vector2 prettyNamePos = (yawOffset + new SFML.Graphics.Vector2 (0, -42 + signatureYawOffset));

			// Reveal by cropping: a 200 px wide signature at transition 0.25 shows its left 50 px,
			// through the corner-coordinate Draw overload.
			int prettyWidth = (int)TalnoNo.Helpers.Lerp (0.0f, (float)Sprites.menu.signature.rectangle.Width, signatureTransition);
			TalnoNo.Assets.screenManager.drawmanager.Draw (
				Sprites.menu.signature.rectangle.X, Sprites.menu.signature.rectangle.Y, 
				Sprites.menu.signature.rectangle.X + prettyWidth, Sprites.menu.signature.rectangle.Y + Sprites.menu.signature.rectangle.Height, 
				Sprites.menu.signature, 
				prettyNamePos, 
				highlightColor, 
				0, 
				1,
				new SFML.Graphics.Vector2(0,0),
				new SFML.Graphics.Vector2(0,0)
			);
		}

		/// vignette

		public void DrawVignette()
		{
			// Vignette stretched to the configured screen size, tinted half-transparent black.
			this.Draw (Sprites.vignette, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Color (0, 0, 0, 128), 0f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (Constants.optionsData.VideoWidth, Constants.optionsData.VideoHeight));
		}

		///Supplies

		public void DrawSupplies(int amount)
		{
			// No "AVAILABLE SUPPLIES" label.
			this.DrawSupplies (amount, 0f);
		}

		/// <summary>
		/// Shows the scientist count at the top right, 100 px in from the right edge, in the same
		/// spot DrawSupplies uses, with a tooltip while the mouse is over that area.
		/// </summary>
		public void DrawScientists(int amount)
		{
			int videoWidth = Constants.optionsData.VideoWidth;

			SFML.Graphics.Vector2 displayXY = new SFML.Graphics.Vector2 (videoWidth - 100, 3);
			SFML.Graphics.Vector2 iconPos = displayXY + new SFML.Graphics.Vector2 (-12, 13);

			TalnoNo.Assets.screenManager.drawmanager.Draw(Sprites.menu.iconcircle, iconPos, Constants.RESEARCHCOLOR, 0, 1.1f);
			TalnoNo.Assets.screenManager.drawmanager.Draw(Sprites.scientistIcon, iconPos, SFML.Graphics.Color.White, 0, 0.9f);

			TalnoNo.Assets.screenManager.drawmanager.DrawString (Assets.Fonts.din027, amount.ToString(System.Globalization.CultureInfo.InvariantCulture), displayXY + new SFML.Graphics.Vector2 (5, -3), SFML.Graphics.Color.White, 0, TextAlign.leftTop, 0.8f); 

			// Bounds passed: x from iconPos.X − 16 to iconPos.X + 50 and y from 0 to
			// SUPPLYBAR_HEIGHT − 5.
			if (Helpers.IsPointInBox ((int)iconPos.X - 16, (int)iconPos.X + 50, 0, Constants.SUPPLYBAR_HEIGHT - 5, Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y)) 
			{
				TalnoNo.Assets.screenManager.drawmanager.DrawTooltip (new string[] { "Scientists rescued" });
			}
		}

		/// <summary>
		/// Supply count with its icon at the top right; when tagTransition is positive a
		/// right-aligned "AVAILABLE SUPPLIES:" label fades in to the left of the icon.
		/// </summary>
		public void DrawSupplies(int amount, float tagTransition)
		{
			int videoWidth = Constants.optionsData.VideoWidth;

			SFML.Graphics.Vector2 displayXY = new SFML.Graphics.Vector2 (videoWidth - 100, 3);
			SFML.Graphics.Vector2 iconPos = displayXY + new SFML.Graphics.Vector2 (-12, 13);

			this.DrawSupplyIcon (iconPos);

			TalnoNo.Assets.screenManager.drawmanager.DrawString (Assets.Fonts.din027, amount.ToString(System.Globalization.CultureInfo.InvariantCulture), displayXY + new SFML.Graphics.Vector2 (5, -3), SFML.Graphics.Color.White, 0, TextAlign.leftTop, 0.8f); 

			if (tagTransition > 0) {
				SFML.Graphics.Color tagColor = TalnoNo.Helpers.fadeColor (SFML.Graphics.Color.White, tagTransition);

				TalnoNo.Assets.screenManager.drawmanager.DrawString (Assets.Fonts.din027, "AVAILABLE SUPPLIES:", displayXY + new SFML.Graphics.Vector2 (-36, 0), tagColor, 0, TextAlign.RightTop, 0.7f);
			}
		}

		/// <summary>
		/// Supply icon over a SUPPLYCOLOR circle, both at scale 1.
		/// </summary>
		public void DrawSupplyIcon(SFML.Graphics.Vector2 iconPos)
		{

			TalnoNo.Assets.screenManager.drawmanager.Draw(Sprites.menu.iconcircle, iconPos, Constants.SUPPLYCOLOR, 0, 1);
			TalnoNo.Assets.screenManager.drawmanager.Draw(Sprites.geoscape.supplyIcon, iconPos, SFML.Graphics.Color.White, 0, 1);
		}

		public void DrawScientistIcon(SFML.Graphics.Vector2 iconPos)
		{
			this.DrawScientistIcon (iconPos, 1f);
		}

		/// <summary>
		/// Scientist icon on a RESEARCHCOLOR circle, slowly turning with worldTimer, both faded by
		/// transition.
		/// </summary>
		public void DrawScientistIcon(SFML.Graphics.Vector2 iconPos, float transition)
		{
			SFML.Graphics.Color iconColor = TalnoNo.Helpers.fadeColor (Constants.RESEARCHCOLOR, transition);
			SFML.Graphics.Color darkColor = TalnoNo.Helpers.fadeColor (SFML.Graphics.Color.White, transition);

			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.menu.iconcircle, iconPos, iconColor, 0, 1);
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.scientistIcon, iconPos, darkColor, Constants.worldTimer * -0.5f, 0.85f);		
		}

		///photo

		public void DrawPhoto(SFML.Graphics.Vector2 topLeftCorner, SpriteData sprite)
		{
			// Frames a 512 × 256 image area with a 20 px margin: outline and grey card first, then
			// the picture at (20, 20), then frayed edges over both, then metal corners on top.
			// Nothing is drawn when the photo lies wholly above or below the screen.
			if (!this.DoPhotoSanityCheck (topLeftCorner))
				return;
			
			this.DrawPhotoOutline(topLeftCorner);
			this.Draw (sprite, topLeftCorner + new SFML.Graphics.Vector2 (20, 20), SFML.Graphics.Color.White, 0, 1, TextAlign.leftTop, new SFML.Graphics.Vector2 (0, 0));
			this.DrawPhotoEdges(topLeftCorner);
			this.DrawPhotoCorners (topLeftCorner);
		}

		/// <summary>
		/// Same layering for an already built sprite; its Position is overwritten and it is drawn
		/// outside the sprite pool.
		/// </summary>
		public void DrawPhoto(SFML.Graphics.Vector2 topLeftCorner, SFML.Graphics.Sprite spriteImage)
		{
			if (!this.DoPhotoSanityCheck (topLeftCorner))
				return;

			this.DrawPhotoOutline(topLeftCorner);
			spriteImage.Position = topLeftCorner + new SFML.Graphics.Vector2(20,20);
			TalnoNo.Assets.screenManager.App.Draw (spriteImage);

			this.DrawPhotoEdges(topLeftCorner);
			this.DrawPhotoCorners (topLeftCorner);
		}

		/// <summary>
		/// Four corner mounts 18 px in from each photo corner, turned roughly 0, −π/2, π/2 and π so
		/// each faces its own corner.
		/// </summary>
		private void DrawPhotoCorners(SFML.Graphics.Vector2 topLeftCorner)
		{
			SFML.Graphics.Color metalColor = new SFML.Graphics.Color(120, 110, 95);
			this.Draw (Sprites.menu.photoCorner, topLeftCorner + new SFML.Graphics.Vector2 (18, 18), metalColor, 0.05f, 1.2f);
			this.Draw (Sprites.menu.photoCorner, topLeftCorner + new SFML.Graphics.Vector2 (Constants.PHOTOWIDTH - 18, 18), metalColor, -1.5f, 1.2f);
			this.Draw (Sprites.menu.photoCorner, topLeftCorner + new SFML.Graphics.Vector2 (18, Constants.PHOTOHEIGHT - 18), metalColor, 1.53f, 1.2f);
			this.Draw (Sprites.menu.photoCorner, topLeftCorner + new SFML.Graphics.Vector2 (Constants.PHOTOWIDTH - 18, Constants.PHOTOHEIGHT - 18), metalColor, 3.14f, 1.2f);
		}

		/// <summary>
		/// Vertical culling only: false when the photo's bottom is above 0 or its top is below
		/// VideoHeight; x is not checked.
		/// </summary>
		private bool DoPhotoSanityCheck(SFML.Graphics.Vector2 topLeftCorner)
		{
			if (topLeftCorner.Y + Constants.PHOTOHEIGHT < 0)
				return false;

			if (topLeftCorner.Y > Constants.optionsData.VideoHeight)
				return false;

			return true;

		}

		/// <summary>
		/// A translucent black rectangle one pixel larger on each side, then the 552-wide grey card
		/// (512 + 2 × 20) over it.
		/// </summary>
		private void DrawPhotoOutline(SFML.Graphics.Vector2 topLeftCorner)
		{
			Assets.screenManager.drawmanager.Draw (Sprites.blank, topLeftCorner + new SFML.Graphics.Vector2 (-1, -1), new SFML.Graphics.Color (0, 0, 0, 128), 0f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (554f, Constants.PHOTOHEIGHT + 2));
			Assets.screenManager.drawmanager.Draw (Sprites.blank, topLeftCorner, new SFML.Graphics.Color (160, 160, 160), 0f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (552f, Constants.PHOTOHEIGHT));
		}

		/// <summary>
		/// Frayed edges around the whole photo in translucent white and around the inner 512 × 256
		/// image in translucent brown.
		/// </summary>
		private void DrawPhotoEdges(SFML.Graphics.Vector2 topLeftCorner)
		{

			SFML.Graphics.Color pictureBorderColor = new SFML.Graphics.Color(255, 255, 255, 128);

			DrawFrayedEdges (topLeftCorner.X, topLeftCorner.Y, Constants.PHOTOWIDTH, Constants.PHOTOHEIGHT, pictureBorderColor);

			SFML.Graphics.Color dripColor = new SFML.Graphics.Color(190, 150, 60, 128);
			DrawFrayedEdges (topLeftCorner.X + 20, topLeftCorner.Y + 20, 512f, 256f, dripColor);

		}

		/// text helper functions
		public string StringWrap(string _text, int _width, Assets.Fonts fontname, float fontSize)
		{
			// Greedily wraps text to _width by measured word widths, keeping existing newlines as
			// paragraph breaks and collapsing runs of spaces. A word joins the current line if the
			// running width including it and a trailing space stays below _width; otherwise
			// trailing spaces are trimmed, a newline added, and the word starts the next line.
			// Example: width 100, words measuring 40 each → two words per line.
			if (_text == null) return null;

			string[] textSplit = _text.Split(new Char [] { '\n' });
			string output = "";

			for (int j = 0; j < textSplit.Length; j++)
			{
				SFML.Graphics.Vector2 pos = new SFML.Graphics.Vector2 ();
				string[] paragraphSplit = textSplit [j].Split (new Char [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

				for (int i = 0; i < paragraphSplit.Length; i++) 
				{
					pos.X += GetStringWidth (paragraphSplit [i] + " ", fontname, fontSize);

					// The width already includes the new word, so the test decides whether it
					// fits; an overlong word still gets a line to itself.
					if (pos.X < _width)
						output = output + paragraphSplit [i] + " ";
					else {
						output = output.TrimEnd (new Char[] { ' ' }) + "\n";
						pos = new SFML.Graphics.Vector2 ();
						// The wrapped word's width starts the new line's running total.
						pos.X += GetStringWidth (paragraphSplit [i] + " ", fontname, fontSize);

						output = output + paragraphSplit [i] + " ";
					}
				}

				// Original newlines are restored between paragraphs but not after the last one;
				// the final line keeps its trailing space.
				if (j < textSplit.Length - 1)
					output = output + "\n";
			}

			return output;
		}

		/// <summary>
		/// Position of character index within str, scaled by fontSize and relative to the string's
		/// origin. It uses a fresh String2D rather than scratchString, so the shared text state is
		/// left alone.
		/// </summary>
		public SFML.Graphics.Vector2 GetCharacterPosition(string str, int index, Assets.Fonts fontName, float fontSize)
		{
			SFML.Graphics.String2D subString = new SFML.Graphics.String2D ();
			subString.Text = str;
			subString.Font = Assets.fonts [(int)fontName];
			
			SFML.Graphics.Vector2 pos = subString.GetCharacterPos ((uint)index);
			pos.X *= fontSize;
			pos.Y *= fontSize;

			return pos;
		}

		/// <summary>
		/// Returns the index of the character whose scaled position, shifted 28 px down and placed
		/// at strPos, gives the lowest GetDistanceSquared to targetPosition. bestDistance starts at
		/// 999, so a character is chosen only if that value is below 999; otherwise, and for null
		/// or empty str, the result is -1.
		/// </summary>
		public int GetCharacterPosition(string str, SFML.Graphics.Vector2 strPos, SFML.Graphics.Vector2 targetPosition, Assets.Fonts fontName, float fontSize)
		{
			if (string.IsNullOrEmpty (str))
				return -1;
			
			float bestDistance = 999;
			int bestIndex = -1;

			for (int index = 0; index < str.Length ; index++) 
			{
				// scratchString is left holding str and this font afterwards, at whatever scale it
				// already had.
				scratchString.Text = str;
				scratchString.Font = Assets.fonts [(int)fontName];

				SFML.Graphics.Vector2 pos = scratchString.GetCharacterPos ((uint)index);
				pos.X *= fontSize;
				pos.Y *= fontSize;
				
				pos.Y = pos.Y + 28;

				SFML.Graphics.Vector2 finalPos = strPos + pos;

				float distance = TalnoNo.Helpers.GetDistanceSquared ((int)targetPosition.X, (int)targetPosition.Y, (int)finalPos.X, (int)finalPos.Y);

				if (distance < bestDistance)
				{
					bestDistance = distance;
					bestIndex = index;
				}
			}

			return bestIndex;
		}

		/// <summary>
		/// Bronze and Silver get their own colour and letter; any other Medal value is drawn as
		/// gold. Layers: pulsing glow, wobbling medal, its letter with pulsing alpha and the same
		/// wobble, and the name 40 px below in translucent black.
		/// </summary>
		public void DrawMedal(Medal medalType, SFML.Graphics.Vector2 position)
		{
			SFML.Graphics.Color highlightColor;
			string medalLetter;
			string medalName;
			if (medalType == Medal.Bronze) 
			{
				highlightColor = new SFML.Graphics.Color(192, 135, 0);
				medalLetter = "B";
				medalName = "BRONZE";
			}
			else if (medalType == Medal.Silver) 
			{
				highlightColor = new SFML.Graphics.Color(192, 192, 192);
				medalLetter = "S";
				medalName = "SILVER";
			} 
			else 
			{
				highlightColor = new SFML.Graphics.Color(255, 240, 95);
				medalLetter = "G";
				medalName = "GOLD";
			}

			this.Draw (Sprites.particles.glow16, position, highlightColor, 0, 6 + TalnoNo.Helpers.Pulse(1, 8));
			float wobble = TalnoNo.Helpers.Pulse (0.03f, 4f);
			this.Draw (Sprites.medal, position, highlightColor, wobble, 1f);

			// Letter alpha is Lerp(80, 160, …) driven by the pulse, cast to a byte below.
			float lightColor = TalnoNo.Helpers.Lerp (80, 160, 0.5f + TalnoNo.Helpers.Pulse (0.49f, 4f));
			this.DrawString (Assets.Fonts.dustismo027, medalLetter, position + new SFML.Graphics.Vector2 (0, -4), new SFML.Graphics.Color (255, 255, 255, (byte)lightColor), wobble, TextAlign.CenterCenter, 0.9f);

			this.DrawString (Assets.Fonts.share018, medalName, position + new SFML.Graphics.Vector2 (0, 40), new SFML.Graphics.Color(0, 0, 0, 112), 0, TextAlign.CenterCenter, 0.6f);
		}

		/// tooltip

		public void DrawTooltip(string[] text)
		{
			// Tooltip offset 14 right and 28 down from the mouse, in TOOLTIPCOLOR, at full
			// strength.
			this.DrawTooltip ((float)(Assets.screenManager.inputmanager.MousePos.X + 14), (float)(Assets.screenManager.inputmanager.MousePos.Y + 28), text, null, Constants.TOOLTIPCOLOR, 1f);
		}

		public void DrawTooltip(string[] text, SFML.Graphics.Color color, float transition)
		{
			this.DrawTooltip ((float)(Assets.screenManager.inputmanager.MousePos.X + 14), (float)(Assets.screenManager.inputmanager.MousePos.Y + 28), text, null, color, transition);
		}

		public void DrawTooltip(float posX, float posY, string[] text, object[] args, SFML.Graphics.Color bgColor, float transition)
		{
			// White text.
			this.DrawTooltip (posX, posY, text, args, SFML.Graphics.Color.White, bgColor, transition);
		}

		/// <summary>
		/// Formats each line with args, sizes the box to the widest formatted line and to 24 px
		/// plus 17 per extra line, keeps it on screen, then draws a glow shadow, a 1 px border in
		/// the text colour, the background and the lines. Example: three lines, widest 150 → box
		/// 162 × 58.
		/// </summary>
		public void DrawTooltip(float posX, float posY, string[] text, object[] args, SFML.Graphics.Color txtColor, SFML.Graphics.Color bgColor, float transition)
		{
			int x = (int)posX;
			int y = (int)posY;

			SFML.Graphics.Color boxShadow = TalnoNo.Helpers.fadeColor (new SFML.Graphics.Color (0, 0, 0, 160), transition);
			SFML.Graphics.Color textColor = TalnoNo.Helpers.fadeColor (txtColor, transition);
			SFML.Graphics.Color boxColor = TalnoNo.Helpers.fadeColor (bgColor, transition);

			float tooltipWidth = 0;

			// Null args becomes an empty array so String.Format still runs on every line.
			if (args == null)
				args = new object[0];

			string[] tooltipLines = new string[text.Length];

			for (int textCounter = 0; textCounter < text.Length; textCounter++) 
			{
				string outStr = "";

				// A line that fails to format is shown empty instead of throwing.
				try
				{
					outStr = String.Format(text[textCounter], args);
				}
				catch
				{
				}

				tooltipLines [textCounter] = outStr;
			}

			for (int textCounter = 0; textCounter < tooltipLines.Length; textCounter++) 
			{
				float width = GetStringWidth (tooltipLines [textCounter], Assets.Fonts.share018, 0.6f);
				if (width > tooltipWidth)
					tooltipWidth = width;
			}

			// Truncated so the clamps and sizes below work in whole pixels.
			tooltipWidth = (int)tooltipWidth;

			int tooltipHeight = 24;

			// Height follows text.Length, the line count before formatting.
			if (text.Length > 0)
				tooltipHeight += (text.Length - 1) * 17;

			// Left and top clamps run first and right and bottom clamps last, so a tooltip larger
			// than the screen hugs the right or bottom edge; 6 + 6 is text padding and 2 the
			// border.
			if (x < 0)
				x = 0;

			if (y < 0)
				y = 0;

			if (x + tooltipWidth + 6 + 6 + 2 > Constants.optionsData.VideoWidth)
				x = Constants.optionsData.VideoWidth - (int)tooltipWidth - 6 - 6 - 2;

			if (y + tooltipHeight + 2 > Constants.optionsData.VideoHeight)
				y = Constants.optionsData.VideoHeight - tooltipHeight - 2;

			// Shadow extends 16 px beyond the box on each side, plus 12 extra in width.
			this.Draw (
				Sprites.menu.glowRectangle
				, new SFML.Graphics.Vector2 (x - 16, y - 16), 
				boxShadow, 
				0, 
				new SFML.Graphics.Vector2 (0, 0), 
				new SFML.Graphics.Vector2 (tooltipWidth + 16 + 16 + 12, tooltipHeight + 16 + 16)
			);

			// Border drawn just outside the box, in the text colour.
			this.DrawBorder (x, y, (int)tooltipWidth + 6 + 6, tooltipHeight, textColor);
			this.Draw (Sprites.blank, new SFML.Graphics.Vector2 (x, y), boxColor, 0, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (tooltipWidth + 6 + 6, tooltipHeight));

			int lineOffset = 0;

			for (int textCounter = 0; textCounter < text.Length; textCounter++) 
			{
				this.DrawString (Assets.Fonts.share018, tooltipLines [textCounter], new SFML.Graphics.Vector2 (x + 6, y + lineOffset), textColor, 0, TextAlign.leftTop, 0.6f);
				lineOffset += 17;
			}
		}

		public void DrawPaper(float topLeftX, float topLeftY, float width, float height, SFML.Graphics.Color color)
		{
			// Fills a rectangle and frays its edges; the edge alpha 128 is scaled by the paper
			// colour's alpha, so a fading sheet fades its edges with it.
			SFML.Graphics.Color edgeColor = Helpers.fadeColor (new SFML.Graphics.Color (0, 0, 0, 128), color.A / 255f);

			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.blank, new SFML.Graphics.Vector2 (topLeftX, topLeftY), color, 0, new SFML.Graphics.Vector2(0,0), new SFML.Graphics.Vector2 (width, height));

			DrawFrayedEdges (topLeftX, topLeftY, width, height, edgeColor);
		}

		/// <summary>
		/// Runs a torn edge along each side, each starting at one corner (top from NW going east,
		/// bottom from SE going west, left from SW going north, right from NE going south), then
		/// places corner sprites aligned so each sits inside the rectangle at its corner.
		/// </summary>
		public void DrawFrayedEdges(float topLeftX, float topLeftY, float width, float height, SFML.Graphics.Color edgeColor)
		{
			SFML.Graphics.Vector2 cornerNW = new SFML.Graphics.Vector2 (topLeftX, topLeftY);
			SFML.Graphics.Vector2 cornerNE = new SFML.Graphics.Vector2 (topLeftX + width, topLeftY);
			SFML.Graphics.Vector2 cornerSW = new SFML.Graphics.Vector2 (topLeftX, topLeftY + height);
			SFML.Graphics.Vector2 cornerSE = new SFML.Graphics.Vector2 (topLeftX + width, topLeftY + height);

			DrawPaperEdge (cornerNW, Cardinal.east, width, edgeColor);
			DrawPaperEdge (cornerSE, Cardinal.west, width, edgeColor);
			DrawPaperEdge (cornerSW, Cardinal.north, height, edgeColor);
			DrawPaperEdge (cornerNE, Cardinal.south, height, edgeColor);
		
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.paper.cornerNW, cornerNW, edgeColor, 0, 1f, TextAlign.leftTop, new SFML.Graphics.Vector2 (0, 0));
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.paper.cornerNE, cornerNE, edgeColor, 0, 1f, TextAlign.RightTop, new SFML.Graphics.Vector2 (0, 0));
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.paper.cornerSW, cornerSW, edgeColor, 0, 1f, TextAlign.leftBottom, new SFML.Graphics.Vector2 (0, 0));
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.paper.cornerSE, cornerSE, edgeColor, 0, 1f, TextAlign.RightBottom, new SFML.Graphics.Vector2 (0, 0));
		}

		/// <summary>
		/// Tiles the 512 px line1 sprite along length from position, rotated for direction,
		/// cropping the last tile. Example: length 1200 → 2.34375 tiles → pieces of 512, 512 and
		/// 176. A direction outside the four leaves rotation 0 and offsets unchanged, so every
		/// piece lands at position.
		/// </summary>
		private void DrawPaperEdge(SFML.Graphics.Vector2 position, Cardinal direction, float length, SFML.Graphics.Color color)
		{
			float rotation = 0;
			float offsetX = 0;
			float offsetY = 0;

			if(direction == Cardinal.east)
			{
				rotation = 0;
			}
			else if(direction == Cardinal.west)
			{
				rotation = 3.1416f;
			}
			else if(direction == Cardinal.north)
			{
				rotation = 1.57f;
			}
			else if(direction == Cardinal.south)
			{
				rotation = -1.57f;
			}

			float numSegs = length / 512f;

			// Counts down from the fractional tile count while above 0, so only the final pass
			// gets a fraction below 1.
			for (float segmentCounter = numSegs; segmentCounter > 0; segmentCounter--) 
			{
				int segLength = (int)(TalnoNo.Helpers.Lerp(0.0f, 512.0f, Math.Min(1f, segmentCounter)));

				TalnoNo.Assets.screenManager.drawmanager.Draw(
					Sprites.paper.line1.rectangle.X, 
					Sprites.paper.line1.rectangle.Y, 
					Sprites.paper.line1.rectangle.X + segLength,
					Sprites.paper.line1.rectangle.Y + Sprites.paper.line1.rectangle.Height, 
					Sprites.paper.line1,
					position + new SFML.Graphics.Vector2(offsetX, offsetY),
					color,
					rotation,
					1,
					new SFML.Graphics.Vector2(0,0),
					new SFML.Graphics.Vector2(0,0)
				);

				if(direction == Cardinal.east)
				{
					offsetX += 512.0f;
				}
				else if(direction == Cardinal.west)
				{
					offsetX -= 512.0f;
				}
				else if(direction == Cardinal.north)
				{
					offsetY -= 512.0f;
				}
				else if(direction == Cardinal.south)
				{
					offsetY += 512.0f;
				}
			}
		}

		/// <summary>
		/// Four 1 px lines just outside the rectangle (3 − 2 is 1): top at y − 1 and bottom at y +
		/// height, both width + 2 long to cover the corners, and sides at x − 1 and x + width.
		/// </summary>
		public void DrawBorder(int x, int y, int width, int height, SFML.Graphics.Color color)
		{
			Assets.screenManager.drawmanager.Draw (Sprites.blank, new SFML.Graphics.Vector2 (x - 1, y - 1), color, 0f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (width + 2, 3 - 2));
			Assets.screenManager.drawmanager.Draw (Sprites.blank, new SFML.Graphics.Vector2 (x - 1, y + height), color, 0f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (width + 2, 3 - 2));
			Assets.screenManager.drawmanager.Draw (Sprites.blank, new SFML.Graphics.Vector2 (x - 1, y), color, 0f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (1, height));
			Assets.screenManager.drawmanager.Draw (Sprites.blank, new SFML.Graphics.Vector2 (x + width, y), color, 0f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (1, height));
		}

		///close button

		public void DrawCloseButton(SFML.Graphics.Vector2 position, bool isHovering, float buttonTransition, float screenTransition)
		{
			// Hovering swaps colours to a black cross on an amber disc; otherwise an amber cross
			// on a transparent disc. buttonTransition grows the cross from 0.7 to 1 and pops the
			// disc size; screenTransition fades both.
			SFML.Graphics.Color crossColor = isHovering ? new SFML.Graphics.Color(0, 0, 0, 255) : new SFML.Graphics.Color(255, 200, 0, 255);
			SFML.Graphics.Color bgColor = isHovering ? new SFML.Graphics.Color(255, 200, 0, 255) : new SFML.Graphics.Color(0, 0, 0, 0);
			crossColor = TalnoNo.Helpers.fadeColor (crossColor, screenTransition);
			bgColor = TalnoNo.Helpers.fadeColor (bgColor, screenTransition);

			float popScale = TalnoNo.Helpers.Lerp (0.7f, 1f, buttonTransition);
			float size = TalnoNo.Helpers.PopLerp (0.6f, 1.5f, 1.2f, buttonTransition);
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.menu.iconcircle, position, bgColor, 0, size);
			TalnoNo.Assets.screenManager.drawmanager.Draw (Sprites.menu.xmark24, position, crossColor, 0, popScale);
		}

		///stars

		public void DrawMissionStars(SFML.Graphics.Vector2 pos, int amount, SFML.Graphics.Color color, bool drawShadow)
		{
			// Draws amount as star_five pips worth five each followed by single star pips, centred
			// on pos with 16 px spacing; zero or less draws nothing.
			if (amount <= 0)
				return;
			
			// Example: amount 12 → 2 star_five pips (12 / 5) then 2 star pips (12 % 5), 4 pips
			// spanning 64 px, first pip 24 px left of pos.
			int numBigs = amount % 5;
			int numSmalls = amount / 5;
			int pipSize = 16;
			int fullSize = (numBigs + numSmalls) * pipSize;

			// The +8 is half a pip, so pip centres are symmetric about pos.
			SFML.Graphics.Vector2 workPos = pos + new SFML.Graphics.Vector2 (fullSize / -2 + 8, 0);

			for (int counter = 0; counter < numBigs + numSmalls; counter++) 
			{
				SpriteData star;
				float scale;

				if (counter < numSmalls) 
				{
					star = Sprites.menu.star_five;
					scale = 0.85f;
				} 
				else 
				{
					star = Sprites.menu.star;
					scale = 1f;
				}

				// Shadow 2 px down and right, at scale 1 for both star kinds.
				if(drawShadow)
					this.Draw (star, workPos + new SFML.Graphics.Vector2 (2, 2), SFML.Graphics.Color.Black, 0f, 1f);
				this.Draw (star, workPos, color, 0f, scale);
				workPos.X += pipSize;
			}
		}

		///framedbutton

		public void DrawFramedButton(MenuButton button, SFML.Graphics.Vector2 offset, float transition)
		{
			// Hover colour pulses between two ambers; UI_BUTTONIDLE is the resting colour and the
			// name is always drawn.
			SFML.Graphics.Color hoverColor = TalnoNo.Helpers.Lerp(new SFML.Graphics.Color(255, 190, 0), new SFML.Graphics.Color(255, 210, 0), 0.5f + TalnoNo.Helpers.Pulse(0.49f, 12f));
			this.DrawFramedButton (button, offset, true, Constants.UI_BUTTONIDLE, hoverColor, transition);
		}

		public void DrawFramedButton(MenuButton button, SFML.Graphics.Vector2 offset, bool drawName, SFML.Graphics.Color buttonIdle, SFML.Graphics.Color buttonHover)
		{
			// Full strength.
			this.DrawFramedButton (button, offset, drawName, buttonIdle, buttonHover, 1f);
		}

		/// <summary>
		/// Draws a menu button at its position plus offset: a frame whose colour lerps from idle to
		/// hover by HoverTransition, a shadow sprite at its bottom-left and a highlight at its
		/// top-right, and optionally its name with a drop shadow that fades out on hover. Text
		/// turns from amber to dark green and grows from 0.8 to 0.83 as hover rises.
		/// </summary>
		public void DrawFramedButton(MenuButton button, SFML.Graphics.Vector2 offset, bool drawName, SFML.Graphics.Color buttonIdle, SFML.Graphics.Color buttonHover, float transition)
		{
			SFML.Graphics.Color buttonBorder = TalnoNo.Helpers.Lerp (buttonIdle, buttonHover, button.HoverTransition);
			SFML.Graphics.Color buttonTextColor = TalnoNo.Helpers.Lerp(new SFML.Graphics.Color(255, 200, 0), new SFML.Graphics.Color(0, 64, 0), button.HoverTransition);
			SFML.Graphics.Color buttonShadowColor = TalnoNo.Helpers.Lerp (new SFML.Graphics.Color (0, 0, 0, 128), new SFML.Graphics.Color (0, 0, 0, 0), button.HoverTransition);

			buttonBorder = TalnoNo.Helpers.fadeColor (buttonBorder, transition);
			buttonTextColor = TalnoNo.Helpers.fadeColor (buttonTextColor, transition);
			buttonShadowColor = TalnoNo.Helpers.fadeColor (buttonShadowColor, transition);

			float fontScale = TalnoNo.Helpers.Lerp(0.8f, 0.83f, button.HoverTransition);

			SFML.Graphics.Vector2 pos = new SFML.Graphics.Vector2 (button.PositionX, button.PositionY);
			pos += offset;

			DrawFramedButton(pos.X, pos.Y, button.Width, buttonBorder, transition);

			Draw (Sprites.menu.buttonShadow, new SFML.Graphics.Vector2 (button.PositionX - button.Width / 2, button.PositionY + button.Height / 2 - 2) + offset, new SFML.Graphics.Color (0, 0, 0, 96), 0, 1, TextAlign.leftBottom, new SFML.Graphics.Vector2 (0, 0));
			Draw (Sprites.menu.buttonHighlight, new SFML.Graphics.Vector2 (button.PositionX + button.Width / 2, button.PositionY - button.Height / 2 + 2) + offset, new SFML.Graphics.Color (255, 255, 255, 128), 0, 1, TextAlign.RightTop, new SFML.Graphics.Vector2 (0, 0));

			if (drawName) {
				// Text nudged 2 right and 5 up from the centre.
				SFML.Graphics.Vector2 textPos = new SFML.Graphics.Vector2 (pos.X + 2, pos.Y - 5);

				DrawString (Assets.Fonts.din027, button.name, textPos + new SFML.Graphics.Vector2 (2, 2), buttonShadowColor, 0, TextAlign.CenterCenter, fontScale);
				DrawString (Assets.Fonts.din027, button.name, textPos, buttonTextColor, 0, TextAlign.CenterCenter, fontScale);
			}
		}

		/// framedbutton helper functions

		public void DrawFramedButton(float _centerX, float _centerY, float _width, SFML.Graphics.Color buttonColor, float transition)
		{
			// Builds a button of any width from the modeframe and modebutton sprites: their left
			// capOffset pixels form the left cap, their right capOffset pixels the right cap, with
			// modeframeMiddle and modebuttonMiddle stretched between. Frame is white and fill
			// buttonColor, both faded by transition; height is always the modebutton sprite's
			// height.
			int centerX = (int)_centerX;
			int centerY = (int)_centerY;
			int width = (int)_width;

			int height = Sprites.menu.modebutton.rectangle.Height;
			SFML.Graphics.Color frameColor = TalnoNo.Helpers.fadeColor (SFML.Graphics.Color.White, transition);
			buttonColor = TalnoNo.Helpers.fadeColor (buttonColor, transition);

			Point topLeft = new Point(centerX + width / -2, centerY + height / -2);

			// Caps are at most 48 px and at most half the width, so narrow buttons are two
			// half-caps. Example: width 300 → caps 48, middle 204, right cap starting 102 right of
			// centre.
			int capOffset = Math.Min(width / 2, 48);

			SFML.Graphics.Vector2 leftTopPosition = new SFML.Graphics.Vector2(topLeft.X, topLeft.Y);
			SFML.Graphics.Vector2 rightTopPosition = new SFML.Graphics.Vector2(topLeft.X + width - capOffset, topLeft.Y);

			// The middle is only drawn when the button is wider than the source sprite.
			if (width > Sprites.menu.modebutton.rectangle.Width) 
			{
				int middleWidth = width - (capOffset * 2);
				this.Draw (Sprites.menu.modeframeMiddle, new SFML.Graphics.Vector2 (topLeft.X + capOffset, topLeft.Y), frameColor, 0, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (middleWidth, height));
				this.Draw (Sprites.menu.modebuttonMiddle, new SFML.Graphics.Vector2 (topLeft.X + capOffset, topLeft.Y), buttonColor, 0, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (middleWidth, height));
			}

			this.Draw (Sprites.menu.modeframe.rectangle.X, Sprites.menu.modeframe.rectangle.Y, Sprites.menu.modeframe.rectangle.X + capOffset, Sprites.menu.modeframe.rectangle.Y + Sprites.menu.modeframe.rectangle.Height, Sprites.menu.modeframe, leftTopPosition, frameColor, 0, 1f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (0, 0));
			this.Draw (Sprites.menu.modebutton.rectangle.X, Sprites.menu.modebutton.rectangle.Y, Sprites.menu.modebutton.rectangle.X + capOffset, Sprites.menu.modebutton.rectangle.Y + Sprites.menu.modebutton.rectangle.Height, Sprites.menu.modebutton, leftTopPosition, buttonColor, 0, 1f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (0, 0));

			// Source x of the right cap, taken from modebutton's rectangle and used for both
			// sprites.
			int rightCapX = Sprites.menu.modebutton.rectangle.X + Sprites.menu.modebutton.rectangle.Width - capOffset;

			this.Draw (rightCapX, Sprites.menu.modeframe.rectangle.Y, rightCapX + capOffset, Sprites.menu.modeframe.rectangle.Y + Sprites.menu.modeframe.rectangle.Height, Sprites.menu.modeframe, rightTopPosition, frameColor, 0, 1f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (0, 0));
			this.Draw (rightCapX, Sprites.menu.modebutton.rectangle.Y, rightCapX + capOffset, Sprites.menu.modebutton.rectangle.Y + Sprites.menu.modebutton.rectangle.Height, Sprites.menu.modebutton, rightTopPosition, buttonColor, 0, 1f, new SFML.Graphics.Vector2 (0, 0), new SFML.Graphics.Vector2 (0, 0));
		}

		/// <summary>
		/// Joins the pieces to measure the total width, centres that on position, then draws each
		/// piece with a black outline, left-centre aligned, advancing by its own width; colors
		/// needs an entry for each piece.
		/// </summary>
		public void DrawColoredText(SFML.Graphics.Vector2 position, string[] textLines, SFML.Graphics.Color[] colors, Assets.Fonts font, float size)
		{
			string text = string.Empty;

			for (int i = 0; i < textLines.Length; i++) 
			{
				text += textLines [i];
			}

			float width = this.GetStringWidth (text, font, size);
			SFML.Graphics.Vector2 textOffset = position + new SFML.Graphics.Vector2 (-width / 2f, 0);

			for (int i = 0; i < textLines.Length; i++) 
			{
				this.DrawStringOutline (font, textLines [i], textOffset, colors [i], SFML.Graphics.Color.Black, 0, TextAlign.leftCenter, size);
				textOffset.X += this.GetStringWidth (textLines [i], font, size);
			}
		}

		/// drawarrowcircle
		///
		public void DrawArrowCircle(SFML.Graphics.Vector2 iconPos, float iconAngle)
		{
			// Layers a dark glow, a black ring, a UICOLOR disc and a black arrow turned to
			// iconAngle in radians.
			Assets.screenManager.drawmanager.Draw (Sprites.particles.glow16, iconPos, new SFML.Graphics.Color (0, 0, 0), 0, 2.4f);

			Assets.screenManager.drawmanager.Draw (Sprites.menu.circle24, iconPos, SFML.Graphics.Color.Black, 0, 1.1f);
			Assets.screenManager.drawmanager.Draw (Sprites.menu.circle24, iconPos, Constants.UICOLOR, 0, 0.9f);
			Assets.screenManager.drawmanager.Draw (Sprites.menu.arrow, iconPos, SFML.Graphics.Color.Black, iconAngle, 0.8f);
		}
		/// <summary>
		/// Full-strength overload.
		/// </summary>
		public void DrawFramedButton(float centerX, float centerY, float width, SFML.Graphics.Color buttonColor) { DrawFramedButton(centerX, centerY, width, buttonColor, 1f); }
		/// <summary>
		/// Signs with the current profile's name.
		/// </summary>
		public void DrawSignatureLine(SFML.Graphics.Vector2 leftTopPosition, bool isHovering, float signatureTransition, float fadeTransition) { DrawSignatureLine(leftTopPosition, isHovering, signatureTransition, fadeTransition, Constants.profileData.name); }
		/// <summary>
		/// Full-strength tooltip with white text.
		/// </summary>
		public void DrawTooltip(float posX, float posY, string[] text, object[] args, SFML.Graphics.Color bgColor) { DrawTooltip(posX, posY, text, args, bgColor, 1f); }
	}
}
