/*
 * Draws debug HUD widgets through a DrawHelper: framed bars filled to a fraction t, optional text
 * labels, and a curve plotted over a grid. Shapes use the drawer's own coordinates. Text is placed
 * in screen space after ConvertToScreenSpaceStretched and MeasureString, so label offsets such as
 * 4 are screen units. The WithText methods draw the bar first and the label after it. DrawGraph
 * calls DrawGrid first, so the curve lands on top of the grid lines.
 */
using System;
using Microsoft.Xna.Framework;
using Shared.Utils;

namespace Shared.Graphics
{
    public class DebugHudGUIHelper
    {
        /// <summary>
        /// Draws the rectangle outline, then fills an inset rectangle from the bottom upward to
        /// fraction t of its height. t is not clamped, so values outside 0..1 draw beyond the inset
        /// rectangle.
        /// </summary>
        public static void DrawVerticalBar(DrawHelper drawer, Vector2 pos, Vector2 size, float t, Color frameColor, Color barColor)
        {
            Vector2 cornerTL = pos;
            Vector2 cornerBR = pos + size;

            //Draw the frame
            drawer.DrawLine(new Vector2(cornerTL.X, cornerTL.Y),
                            new Vector2(cornerBR.X, cornerTL.Y), frameColor);
            drawer.DrawLine(new Vector2(cornerBR.X, cornerTL.Y),
                            new Vector2(cornerBR.X, cornerBR.Y), frameColor);
            drawer.DrawLine(new Vector2(cornerBR.X, cornerBR.Y),
                            new Vector2(cornerTL.X, cornerBR.Y), frameColor);
            drawer.DrawLine(new Vector2(cornerTL.X, cornerBR.Y),
                            new Vector2(cornerTL.X, cornerTL.Y), frameColor);

            // The inset is 5% of each side, capped at 0.002. For a width of 0.2, 5% is 0.01, so
            // 0.002 is used; for a width of 0.01, the inset is 0.0005.
            float tX = (float)System.Math.Min(0.05f * (cornerBR.X - cornerTL.X), 0.002f);
            float tY = (float)System.Math.Min(0.05f * (cornerBR.Y - cornerTL.Y), 0.002f);

            cornerTL += new Vector2(tX, tY);
            cornerBR -= new Vector2(tX, tY);

            //Modify the TL corner and draw it
            cornerTL.Y = (cornerBR.Y - t * (cornerBR.Y - cornerTL.Y));
            // The top edge was just moved: with the inset spanning Y 0.1 to 0.5 and t = 0.25, it
            // becomes 0.5 - 0.25 * 0.4 = 0.4, so the lowest quarter is filled.
            drawer.FillQuad(cornerTL, cornerBR, barColor);
        }

        /// <summary>
        /// Centres the label under the bar. The bar's bottom-centre point is converted to screen
        /// space and then moved left by half the measured text width.
        /// </summary>
        public static void DrawVerticalBarWithText(DrawHelper drawer, Vector2 pos, Vector2 size, float t, Color barColor, Color frameColor, string text)
        {
            DrawVerticalBar(drawer, pos, size, t, barColor, frameColor);
            Vector2 textSize = drawer.Font.MeasureString(text);

            Vector2 textPos = pos + new Vector2(0.5f * size.X, size.Y);
            Vector2 screenCoords = drawer.ConvertToScreenSpaceStretched(textPos);

            Vector2 moveBack = screenCoords - new Vector2(0.5f * textSize.X, 0);

            PosText2DDesc desc = new PosText2DDesc(moveBack, text);
            drawer.DrawShadowText(desc);
        }

        /// <summary>
        /// Uses the same frame and inset as DrawVerticalBar, but the fill grows from the left edge
        /// to fraction t of the inset width.
        /// </summary>
        public static void DrawHorizontalBar(DrawHelper drawer, Vector2 pos, Vector2 size, float t, Color frameColor, Color barColor)
        {
            Vector2 cornerTL = pos;
            Vector2 cornerBR = pos + size;

            //Draw the frame
            drawer.DrawLine(new Vector2(cornerTL.X, cornerTL.Y),
                            new Vector2(cornerBR.X, cornerTL.Y), frameColor);
            drawer.DrawLine(new Vector2(cornerBR.X, cornerTL.Y),
                            new Vector2(cornerBR.X, cornerBR.Y), frameColor);
            drawer.DrawLine(new Vector2(cornerBR.X, cornerBR.Y),
                            new Vector2(cornerTL.X, cornerBR.Y), frameColor);
            drawer.DrawLine(new Vector2(cornerTL.X, cornerBR.Y),
                            new Vector2(cornerTL.X, cornerTL.Y), frameColor);

            float tX = (float)System.Math.Min(0.05f * (cornerBR.X - cornerTL.X), 0.002f);
            float tY = (float)System.Math.Min(0.05f * (cornerBR.Y - cornerTL.Y), 0.002f);

            cornerTL += new Vector2(tX, tY);
            cornerBR -= new Vector2(tX, tY);

            //Modify the TL corner and draw it
            cornerBR.X = (cornerTL.X + t * (cornerBR.X - cornerTL.X));
            // With the inset spanning X 0.2 to 0.6 and t = 0.5, the right edge was set to 0.2 +
            // 0.5 * 0.4 = 0.4.
            drawer.FillQuad(cornerTL, cornerBR, barColor);
        }

        /// <summary>
        /// Overload that draws the label in white.
        /// </summary>
        public static void DrawHorizontalBarWithText(DrawHelper drawer, Vector2 pos, Vector2 size, float t, Color frameColor, Color barColor, string text, bool textToTheRight)
        {
            DrawHorizontalBarWithText(drawer, pos, size, t, frameColor, barColor, text, textToTheRight, Color.White);
        }

        public static void DrawHorizontalBarWithText(DrawHelper drawer, Vector2 pos, Vector2 size, float t, Color frameColor, Color barColor, string text, bool textToTheRight, Color textColor)
        {
            DrawHorizontalBar(drawer, pos, size, t, frameColor, barColor);
            Vector2 textSize = drawer.Font.MeasureString(text);

            Vector2 textPos;
            // Both branches centre the label vertically on the bar by subtracting half the
            // measured text height after converting to screen space.
            if (textToTheRight)
            {
                textPos = pos + new Vector2(size.X, 0.5f * size.Y);
                Vector2 screenCoords = drawer.ConvertToScreenSpaceStretched(textPos);
                // Subtracting -4 moves the label 4 screen units to the right of the bar's right
                // edge.
                textPos = screenCoords - new Vector2(-4, 0.5f * textSize.Y);
            }
            else
            {
                textPos = pos + new Vector2(0, 0.5f * size.Y);
                Vector2 screenCoords = drawer.ConvertToScreenSpaceStretched(textPos);
                // The left-anchored text is shifted left by its full width plus 4, so it ends
                // before the bar area rather than starting inside it.
                textPos = screenCoords - new Vector2(textSize.X + 4, 0.5f * textSize.Y);
            }

            PosText2DDesc desc = new PosText2DDesc(textPos, text, textColor);
            drawer.DrawShadowText(desc);
        }

        /// <summary>
        /// Maps minX..maxX to the left..right edge and minY..maxY to the bottom..top edge. Y is
        /// measured down from pos as size.Y minus the scaled value. After the curve, it draws an
        /// orange vertical marker at xVal, from the bottom edge up to the curve.
        /// </summary>
        public static void DrawGraph(DrawHelper drawer, Vector2 pos, Vector2 size, IPointsCurve curve, float xVal)
        {
            DrawGrid(drawer, pos, size, 5, 5);

            Color curveColor = Color.DarkRed;

            Vector2 textureSize = drawer.ConvertToScreenSpaceStretched(size);

            // One line segment per two screen pixels of graph width, so a graph 200 pixels wide
            // gets 100 segments.
            int numDivisions = (int)(textureSize.X / 2);

            float minX = curve.MinX;
            float maxX = curve.MaxX;
            float minY = curve.MinY;
            float maxY = curve.MaxY;

            float mulX = size.X / (maxX - minX);
            float mulY = size.Y / (maxY - minY);

            float tStep = (curve.MaxX - curve.MinX) / numDivisions;
            float t = curve.MinX;

            float tCurvVal = curve.GetValue(t);

            // The first point is at t = MinX. Each loop step advances t and joins the previous
            // point to the new one, so after numDivisions steps t reaches MaxX, up to rounding.
            Vector2 before = new Vector2((t - minX) * mulX, size.Y - (tCurvVal - minY) * mulY) + pos;

            for (int i = 0; i < numDivisions; i++)
            {
                t += tStep;
                tCurvVal = curve.GetValue(t);

                Vector2 pixelPos = new Vector2((t - minX) * mulX, size.Y - (tCurvVal - minY) * mulY) + pos;

                drawer.DrawLine(before, pixelPos, curveColor);

                before = pixelPos;
            }

            // Neither xVal nor the curve values are clamped, so points outside the curve's ranges
            // land outside the rectangle.
            tCurvVal = curve.GetValue(xVal);

            Vector2 down = new Vector2((xVal - minX) * mulX, size.Y) + pos;
            Vector2 up = new Vector2((xVal - minX) * mulX, size.Y - (tCurvVal - minY) * mulY) + pos;

            drawer.DrawLine(down, up, Color.DarkOrange);
        }

        /// <summary>
        /// Draws a black border and evenly spaced gray interior lines. Dividing by numDivs + 1
        /// makes numDivs lines split the span into numDivs + 1 equal cells; for example, 5 lines
        /// sit at 1/6 through 5/6 of the width.
        /// </summary>
        public static void DrawGrid(DrawHelper drawer, Vector2 pos, Vector2 size, int numDivsX, int numDivsY)
        {
            Color borderColor = Color.Black;
            Color gridColor = Color.Gray;

            Vector2 topL = pos;
            Vector2 botR = pos + size;

            drawer.DrawLine(new Vector2(topL.X, topL.Y), new Vector2(topL.X, botR.Y), borderColor);
            drawer.DrawLine(new Vector2(topL.X, botR.Y), new Vector2(botR.X, botR.Y), borderColor);
            drawer.DrawLine(new Vector2(botR.X, botR.Y), new Vector2(botR.X, topL.Y), borderColor);
            drawer.DrawLine(new Vector2(botR.X, topL.Y), new Vector2(topL.X, topL.Y), borderColor);

            float pX = topL.X;
            float stepX = (botR.X - topL.X) / (numDivsX + 1);
            for (int i = 0; i < numDivsX; i++)
            {
                pX += stepX;
                drawer.DrawLine(new Vector2(pX, topL.Y), new Vector2(pX, botR.Y), gridColor);
            }

            float pY = topL.Y;
            float stepY = (botR.Y - topL.Y) / (numDivsY + 1);
            for (int i = 0; i < numDivsY; i++)
            {
                pY += stepY;
                drawer.DrawLine(new Vector2(topL.X, pY), new Vector2(botR.X, pY), gridColor);
            }
        }
    }
}
