/*
 * Draws a label's text twice, first in shadowColor shifted right and down by shadowDisplacement
 * pixels and then in the label colour at the anchor, so the main text sits over its shadow. The
 * anchor is pos taken as a fraction of the screen's window rectangle, shifted by the measured text
 * size according to the location. Nothing is drawn while the label is disabled or hidden.
 */
using System;
using Microsoft.Xna.Framework;

namespace Shared.GUI2D
{
    public class ShadowTextLabel : TextLabel
    {
        protected Color shadowColor = Color.Black;
        protected int shadowDisplacement = 2;

        public ShadowTextLabel(Screen screen, string fontName, string text, Color col, 
            Color shadowCol, int shadowDisplacement, Vector2 pos) :
            base(screen, fontName, text, col, pos)
        {
            this.shadowColor = shadowCol;
            this.shadowDisplacement = shadowDisplacement;
        }

        public ShadowTextLabel(Screen screen, string fontName, string text, Color col, Color shadowCol, int shadowDisplacement, Vector2 pos, 
            GUILocation location) :
            base(screen, fontName, text, col, pos, location)
        {
            this.shadowColor = shadowCol;
            this.shadowDisplacement = shadowDisplacement;
        }

        public override void Render(float elapsedInSecs) 
        {
            if (!enabled || !visible) {
                return;
            }

            int x = 0;
            int y = 0;

            // Measured once so that Center and TopRight can shift by the text's extent. Example:
            // window (0,0,800,600), pos (0.5,0.5), text measuring 100×20 and Center gives (400−50,
            // 300−10) = (350, 290), and with a displacement of 2 the shadow lands at (352, 292).
            Vector2 size = spriteFont.MeasureString(text);

            switch (location) {
                case GUILocation.TopLeft:
                    x = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X);
                    y = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
                    break;
                case GUILocation.Center:
                    x = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X) -
                        (int)(0.5f * size.X);
                    y = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y) -
                        (int)(0.5f * size.Y); 
                    break;
                // TopRight treats pos as the right edge of the text, so the text extends leftward
                // by its measured width, while y stays at the top as in TopLeft.
                case GUILocation.TopRight:
                    x = screen.WindowRect.X + (int)Math.Round(screen.WindowRect.Width * pos.X)
                        - (int)size.X;
                    y = screen.WindowRect.Y + (int)Math.Round(screen.WindowRect.Height * pos.Y);
                    break;
                default:
                    System.Diagnostics.Debug.Assert(false, "Unknown location type!");
                    break;
            }

            Vector2 vpos = new Vector2(x, y);
            Vector2 shadowVpos = vpos + new Vector2(shadowDisplacement,
                shadowDisplacement);

            // The shadow is drawn before the main text, so when the sprite batch draws in call
            // order the text covers it.
            screen.SpriteBatch.DrawString(spriteFont, text, shadowVpos,
                shadowColor);
            screen.SpriteBatch.DrawString(spriteFont, text, vpos, color);
        }
    }
}
