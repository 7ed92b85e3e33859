/*
 * Renders a text button with a drop shadow. The text is drawn twice with the same font and scale:
 * first in the shadow color, shifted right and down by shadowDisplacement pixels, then in the
 * current state color at the computed position. The position is derived from the screen's
 * WindowRect, the relative pos and the location mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Shared.Input;
using Shared.Audio;
using System.Diagnostics;

namespace Shared.GUI2D
{
    public class ShadowTextButton : TextButton
    {
        /// <summary>
        /// Black with a 2-pixel offset unless one of the constructors taking shadow arguments
        /// overrides them.
        /// </summary>
        protected Color shadowColor = Color.Black;
        /// <summary>
        /// Added to both x and y, so positive values move the shadow down and right, and 0 hides it
        /// under the text.
        /// </summary>
        protected int shadowDisplacement = 2;

        #region constructors

        public ShadowTextButton(Screen screen, string fontName, string text, float[] sizeScale, Color[] colors, Vector2 pos)
            : base(screen, fontName, text, sizeScale, colors, pos)
        {
        }

        public ShadowTextButton(Screen screen, string fontName, string text, float[] sizeScale, Color[] colors, Vector2 pos, GUILocation location)
            :base(screen, fontName, text, sizeScale, colors, pos, location)
        {
        }

        /// <summary>
        /// The shadow values are assigned after the base constructor has run, replacing the field
        /// defaults.
        /// </summary>
        public ShadowTextButton(Screen screen, string fontName, string text, float[] sizeScale, Color[] colors, Color shadowCol, int shadowDisplacement, Vector2 pos)
            : base(screen, fontName, text, sizeScale, colors, pos)
        {
            this.shadowColor = shadowCol;
            this.shadowDisplacement = shadowDisplacement;
        }

        public ShadowTextButton(Screen screen, string fontName, string text, float[] sizeScale, Color[] colors, Color shadowCol, int shadowDisplacement, Vector2 pos, GUILocation location)
            :base(screen, fontName, text, sizeScale, colors, pos, location)
        {
            this.shadowColor = shadowCol;
            this.shadowDisplacement = shadowDisplacement;
        }
        #endregion

        #region properties
        public Color ShadowColor
        {
            get
            {
                return shadowColor;
            }
            set
            {
                shadowColor = value;
            }
        }

        protected int ShadowDisplacement
        {
            get
            {
                return shadowDisplacement;
            }
            set
            {
                shadowDisplacement = value;
            }
        }
        #endregion

        #region implementation

        /// <summary>
        /// Draws into the screen's sprite batch without calling Begin, so the caller must already
        /// be inside a Begin/End pair.
        /// </summary>
        public override void Render(float elapsedInSecs)
        {
            if (!visible)
                return;

            // The button state's integer value indexes colors, so the array needs an entry for
            // every state.
            Color c = colors[(int)(buttonState)];
            // A disabled button is drawn gray whatever its state, while the shadow keeps
            // shadowColor.
            Color fontColor = (!enabled) ? Color.Gray : c;

            // Origin of the text...depends on the location
            Vector2 strSize = font.MeasureString(text);
            int x = 0, y = 0;
            switch (location)
            {
                case GUILocation.TopLeft:
                    x = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
                    y = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
                    break;

                case GUILocation.Center:
                    // Subtracts half the scaled text size so pos marks the text's center. For
                    // example, with X 0, width 800, pos.X 0.5, scale 1 and text 100 wide, x = 0 +
                    // 400 - 50 = 350.
                    x = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X) - (int)(0.5f * scale * strSize.X);
                    y = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y) - (int)(0.5f * scale * strSize.Y);
                    break;

                // Any other location leaves x and y at 0, which puts the text at the window's
                // absolute origin.
                default:
                    Debug.Assert(false, "Location type not supported!");
                    break;
            }

            // Draw back layer (text with shadow color)
            Vector2 backDrawPos = new Vector2(x + shadowDisplacement, y + shadowDisplacement);
            // The shadow layer is drawn first so the front layer covers it wherever they overlap.
            screen.SpriteBatch.DrawString(font, text, backDrawPos, shadowColor, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);

            // Draw front layer (text with actual color)
            Vector2 frontDrawPos = new Vector2(x, y);
            screen.SpriteBatch.DrawString(font, text, frontDrawPos, fontColor, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
        }

        #endregion
    }
}
