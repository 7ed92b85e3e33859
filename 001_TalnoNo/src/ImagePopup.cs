/*
 * Shows a modal paper window with an optional picture above the title and body text, dimming the
 * screen behind it. SetImage grows the window and moves the first button down. Draw then stacks
 * the image, title, text and buttons downward from the window's top edge, all shifted by the
 * drop-in animation.
 */
using SFML;
using SFML.Graphics;
using SFML.Window;
using SFML.Audio;

namespace TalnoNo
{
    class ImagePopup : Popup
    {
        #region Properties

        private SpriteData image;

        #endregion


        #region Constructors

		public ImagePopup(string title, string text) : base(title, text)
		{
			BaseConstructor(title, text);
			draggable = false;
		}

        #endregion


        #region Methods

        public void SetImage(SpriteData img)
        {
            image = img;
            // The window grows by the image height less 60: a 200 high window with a 160 high
            // image becomes 300. Button 0 is then placed 50 above the new bottom edge, which with
            // VideoHeight 768 is 384 + 150 - 50 = 484. At least one button must exist.
            windowHeight += img.rectangle.Height;
            windowHeight -= 60;
            buttons[0].SetPosition(buttons[0].PositionX, (Constants.optionsData.VideoHeight / 2) + windowHeight / 2 - 50);
        }

		public override void Draw(float elapsedTime)
		{
			Vector2 screenCenter = Helpers.GetScreenCenter();

			// This offset changes the position of the window during the pop up animation.
			Vector2 windowOffset = new Vector2(0, 0);
			// The window starts fully above the top of the screen, at minus half the screen and
			// half the window. It pops in past 40 and comes to rest at 0 as Transition reaches 1.
			windowOffset.Y = Helpers.PopLerp(-screenCenter.Y - windowHeight / 2, 40, 0, Transition);
			
			screenCenter += windowOffset;
			screenCenter.X = screenCenter.X + dragOffset.X;
			screenCenter.Y = screenCenter.Y + dragOffset.Y;
			
			ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 128), Transition));

			int glowMargin = 48;
			ScreenManager.drawmanager.Draw(Sprites.menu.glowBox, new Vector2(screenCenter.X - windowWidth / 2 - glowMargin, screenCenter.Y - windowHeight /2 - glowMargin), new Color(0, 0, 0, 160), 0, new Vector2(0, 0), new Vector2(windowWidth + glowMargin*2, windowHeight + glowMargin*2));
			ScreenManager.drawmanager.DrawPaper(screenCenter.X - windowWidth / 2, screenCenter.Y - windowHeight /2, windowWidth, windowHeight, Constants.PAPERCOLOR);

			Vector2 pos = new Vector2(0, 0);

            if (image != null)
            {
                // The image centre sits half its height below the window top, so its top edge
                // meets the window top. pos then moves to the image's bottom edge so the title
                // follows it.
                pos = screenCenter + new Vector2(0, windowHeight / -2) + new Vector2(0, image.rectangle.Height / 2);
                Assets.screenManager.drawmanager.Draw(image, pos, Color.White, 0, 1);
                pos.Y = pos.Y + image.rectangle.Height / 2;
            }

            pos.Y = pos.Y + 10;
			ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, displayTitle, pos, Color.Black, 0, TextAlign.CenterCenter, 0.6f);
			pos.Y = pos.Y + 60;
			
			DrawText(pos);
			
			for (int i = 0; i < buttons.Length; i++)
			{
				Vector2 pos2 = new Vector2(buttons[i].PositionX, buttons[i].PositionY);
				Color textColor = Helpers.Lerp(new Color(0, 0, 0, 128), Color.White, buttons[i].HoverTransition);
				// The hover circles appear only after the pop-in finishes. The labels add
				// windowOffset so they move with the window.
				if (Transition >= 1)
				{
					float radius = Helpers.PopLerp(0, 1.4f, 1, buttons[i].HoverTransition);
					ScreenManager.drawmanager.Draw(Sprites.menu.circle40, pos2, Color.Black, 0, radius);
				}
				ScreenManager.drawmanager.DrawString(Assets.Fonts.din018, buttons[i].name, pos2 + new Vector2(0, -3) + windowOffset, textColor, 0, TextAlign.CenterCenter, 0.6f);
			}
		}
		
        #endregion
    }
}
