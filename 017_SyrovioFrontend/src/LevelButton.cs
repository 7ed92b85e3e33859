/*
 * Implements a level selection button that grows or shrinks with its press state and draws its
 * image at a fixed aspect ratio. Update maps the state to one of three size multipliers and eases
 * currSize toward it. Render and PointInButton both fit the image into a 128-pixel box, scale it
 * by currSize and place it by the location mode, so what is drawn and what is hit share one
 * rectangle. Render can also overlay three rating stars, and it draws a gray tint and a square
 * lock icon on a disabled button.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared.GUI2D;
using Shared.Input;
using Shared.Utils;

using SyrovioSetupInfo;

namespace SyrovioFrontend
{
	public class LevelButton : Button
	{
		/// <summary>
		/// Sets the box the image is fitted into before scaling; the longer side of the image takes
		/// this length.
		/// </summary>
		public const int DefaultWidth = 128;
		public const int DefaultHeight = 128;
		/// <summary>
		/// Time in seconds after which Update sets the size to its target directly.
		/// </summary>
		public const float TimeToReachSize = 0.2f;
		/// <summary>
		/// Star placement as fractions of the drawn button: side padding and top offset.
		/// </summary>
		public const float RatingRelativePosX = 0.2f;
		public const float RatingRelativePosY = 0.7f;

		public LevelButton(Screen screen, string[] imageNames, Vector2 pos, GUILocation location, float[] sizes, string ratingFontName)
			: base(screen, imageNames, pos, location)
		{	
			// The sizes array holds the multipliers for the Normal, Down and WillBeDown states in
			// that order; the button starts at the Normal size.
			Debug.Assert(sizes.Length == 3, "You must pass an array with 3 sizes for the button");
			this.sizes = sizes;
			currSize = sizes[0];
			this.fontName = ratingFontName;
		}
		
		public LevelButton(Screen screen, string[] imageNames, Vector2 pos, float[] sizes, string ratingFontName)
			: base(screen, imageNames, pos)
		{
			Debug.Assert(sizes.Length == 3, "You must pass an array with 3 sizes for the button");
			this.sizes = sizes;
			currSize = sizes[0];	
			this.fontName = ratingFontName;
		}
		
		public bool ShowRating { get { return showRating; } set { showRating = value; } }
		
		public GameRating Rating { get { return rating; } set { rating = value; } }
		
		public override void LoadResources()
		{
			base.LoadResources();
			font = screen.ContentManager.Load<SpriteFont>(fontName);
			
			lockedTexture = screen.ContentManager.Load<Texture2D>("Frontend/Labels/locked");
			starFull = screen.ContentManager.Load<Texture2D>("Frontend/Labels/StarFull");
			starEmpty = screen.ContentManager.Load<Texture2D>("Frontend/Labels/StarEmpty");
		}
		
		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			
			// Unknown states keep the current target, so the size is left alone for them.
			float newSize = currTargetSize;
			
			switch (buttonState)
			{
				case GUIButtonState.Normal:
					newSize = sizes[0];
				break;
				case GUIButtonState.Down:
					newSize = sizes[1];
				break;
				case GUIButtonState.WillBeDown:
					newSize = sizes[2];
				break;
			}
			
			// A new target restarts the easing timer.
			if (newSize != currTargetSize)
			{
				currTargetSize = newSize;
				timeChangingSize = 0;
			}
			
			if (currTargetSize != currSize)
			{
				if (timeChangingSize >= TimeToReachSize)
				{
					currSize = currTargetSize;
				}
				else
				{
					// When timeChangingSize is 0, each call closes 0.2 of the remaining gap:
					// starting at 1.0 with a target of 1.2, the size becomes 1.04 and then 1.072,
					// without scaling by deltaTime.
					float multiplierTime = TimeToReachSize - timeChangingSize;
					float targetDifference = currTargetSize - currSize;
					float chunkToAdd = targetDifference * multiplierTime;
					currSize += chunkToAdd;
				}
			}
		}
	
		public override void Render(float elapsedInSecs)
		{
			if (!visible)
				return;
				
			Texture2D texture = null;
			
			switch (buttonState)
			{
				case GUIButtonState.Normal:
					texture = images[0];
				break;
				
				case GUIButtonState.Down:
					texture = images[1];
				break;
				
				case GUIButtonState.WillBeDown:
					texture = images[2];
				break;
			}

			// for some things to look better we must obtain a square picture
			int width = DefaultWidth;
			int height = DefaultHeight;
			
			// For a 256x128 image the height becomes 128*128/256 = 64 and the width stays 128; at
			// currSize 1.1 the drawn size is 140x70.
			if (texture.Width >= texture.Height)
				height = DefaultHeight * texture.Height / texture.Width;
			else
				width = DefaultWidth * texture.Width / texture.Height;

			width = (int)(width * currSize);
			height = (int)(height * currSize);
			
			int actualPosX = 0;
			int actualPosY = 0;
			
			switch (location)
			{
				case GUILocation.Ratio:
					actualPosX = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
					actualPosY = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
				break;
				
				// Centers on the anchor point: in a 1280-wide window with pos.X 0.5 and width 140,
				// x = 640 - 70 = 570.
				case GUILocation.RatioCenter:
					actualPosX = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X) - (int)(0.5f * width);
					actualPosY = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y) - (int)(0.5f * height);
				break;
				
				default:
					Debug.Assert(false, "Unknown location type!");
				break;
			}
			
			// A disabled button is drawn gray, and the lock icon is added below.
			Color tint = (enabled == false) ? Color.Gray : Color.White;
			Rectangle destination = new Rectangle(actualPosX, actualPosY, width, height);
			screen.SpriteBatch.Draw(texture, destination, tint);
			
			if (showRating)
				RenderRating(actualPosX, actualPosY, width, height);
			
			if (!enabled)
			{
				// make the locked symbol a perfect square
				if (destination.Width > destination.Height)
				{
					// Trims the longer side and centers the square: a 140x70 rectangle becomes
					// 70x70 moved 35 pixels right.
					destination.X += (destination.Width - destination.Height) / 2;
					destination.Width = destination.Height;
				}
				else
				{
					destination.Y += (destination.Height - destination.Width) / 2;
					destination.Height = destination.Width;
				}

				screen.SpriteBatch.Draw(lockedTexture, destination, Color.White);
			}
		}
	
		/// <summary>
		/// Repeats Render's size and position math so the hit area follows the animated size.
		/// </summary>
		public override bool PointInButton(int x, int y)
		{
			// i'm obtaining the width/height by querying one of the images since
			// we should have set the same proportions in all of them
			int width = DefaultWidth;
			int height = DefaultHeight;
			
			if (images[0].Width >= images[0].Height)
				height = DefaultHeight * images[0].Height / images[0].Width;
			else
				width = DefaultWidth * images[0].Width / images[0].Height;
				
			width = (int)(width * currSize);
			height = (int)(height * currSize);
			
			switch (location)
			{
				case GUILocation.Ratio:
					int posX = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
					int posY = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
				return x >= posX && y >= posY && (x - posX) < width && (y - posY) < height;
				
				case GUILocation.RatioCenter:
					int posCenterX = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
					int posCenterY = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
					int halfWidth = width / 2;
					int halfHeight = height / 2;
				// Integer halving makes the box one pixel narrower than the drawn image when the
				// width is odd.
				return x >= posCenterX - halfWidth && y >= posCenterY - halfHeight && x < posCenterX + halfWidth && y < posCenterY + halfHeight;
				
				default:
					Debug.Assert(false, "Unknown button location!");
				return false;
			}
		}
		
		/// <summary>
		/// GameConstants.ConvertRatingToStars supplies at least three flags, one for each star
		/// drawn from left to right.
		/// </summary>
		private void RenderRating(int x, int y, int width, int height)
		{
			Debug.Assert(starFull != null && starEmpty != null, "Error! Not a valid texture for the stars!");
			
			// then we'll write the rating over the picture
			bool[] stars = GameConstants.ConvertRatingToStars(rating);
			
			// each star takes a third of the width left between the paddings
			int padRating = (int)(RatingRelativePosX * width);
			int actualPosX = x + padRating;
			int actualPosY = y + (int)(RatingRelativePosY * height);
			// For a width of 140 the padding is 28 and each square star is round(84/3) = 28,
			// placed at x+28, x+56 and x+84 and 0.7 of the height down.
			int starWidth = (int)Math.Round((float)(width - 2 * padRating) / (float)3);
			
			screen.SpriteBatch.Draw(stars[0] ? starFull : starEmpty, new Rectangle(actualPosX, actualPosY, starWidth, starWidth), Color.White);
			screen.SpriteBatch.Draw(stars[1] ? starFull : starEmpty, new Rectangle(actualPosX + starWidth, actualPosY, starWidth, starWidth), Color.White);
			screen.SpriteBatch.Draw(stars[2] ? starFull : starEmpty, new Rectangle(actualPosX + 2 * starWidth, actualPosY, starWidth, starWidth), Color.White);
		}
		
		private Color GetColorForRating(GameRating rating)
		{
			// Ratings A to D each map to a color, and any other value keeps red.
			Color color = Color.Red;
			
			switch (rating)
			{
				case GameRating.A:
					color = Color.LightGreen;
				break;
				
				case GameRating.B:
					color = Color.Lavender;
				break;
				
				case GameRating.C:
					color = Color.Violet;
				break;
				
				case GameRating.D:
					color = Color.Red;
				break;
			}
			
			return color;
		}
		
		float[] sizes;
		string fontName;
		
		float currSize = 1.0f;
		float currTargetSize = 1.0f;
		float timeChangingSize = 0;
		
		bool showRating = false;
		GameRating rating = GameRating.D;
		
		SpriteFont font = null;
		Texture2D lockedTexture = null;
		Texture2D starFull = null;
		Texture2D starEmpty = null;
	}
}
