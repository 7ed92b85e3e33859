/*
 * Collects debug primitives over a frame and draws them in one batch: the Draw and Fill calls only
 * append descriptors to per-kind lists, and Render turns each list into a vertex array or
 * sprite-batch calls, then clears them. LoadContent must run first, since it stores the device and
 * creates the font, effect and sprite batch that Render and ConvertToScreenSpaceStretched use. The
 * circle, arrow and quad helpers reduce to lines and triangles before queueing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Shared.Utils;

namespace Shared.Graphics
{
    #region Public Structures
    public struct Line3DDesc
    {
        public Vector3 iniPos, endPos;
        public Color color;

        public Line3DDesc(Vector3 iniPos, Vector3 endPos, Color color)
        {
            this.iniPos = iniPos;
            this.endPos = endPos;
            this.color = color;
        }
    }

    public struct Line2DDesc
    {
        public Vector2 iniPos, endPos;
        public Color color;

        public Line2DDesc(Vector2 iniPos, Vector2 endPos, Color color)
        {
            this.iniPos = iniPos;
            this.endPos = endPos;
            this.color = color;
        }
    }

    public struct PosText2DDesc
    {
        public Vector2 pos;
        public string str;
        public Color color;

        public PosText2DDesc(Vector2 pos, string str, Color color)
        {
            this.pos = pos;
            this.str = str;
            this.color = color;
        }

        public PosText2DDesc(Vector2 pos, string str)
        {
            this.pos = pos;
            this.str = str;
            this.color = Color.White;
        }
    }

    public struct TriangleDesc
    {
        public Vector3 p0;
        public Vector3 p1;
        public Vector3 p2;
        public Color color;

        public TriangleDesc(Vector3 p0, Vector3 p1, Vector3 p2, Color color)
        {
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
            this.color = color;
        }
    }

    public struct Triangle2DDesc
    {
        public Vector2 p0;
        public Vector2 p1;
        public Vector2 p2;
        public Color color;

        public Triangle2DDesc(Vector2 p0, Vector2 p1, Vector2 p2, Color color)
        {
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
            this.color = color;
        }
    }

    public struct OBBoxDesc
	{
		public Vector3 dimensions;
        public Matrix transform;
		public Color color;

		// Supported constructors
        public OBBoxDesc(Vector3 center, Matrix orientation, Vector3 dimensions, Color col)
        {
            // Keeps the rotation part of orientation and replaces its translation row with center,
            // so any translation already in orientation is discarded.
            transform = orientation;
			transform.Translation = center;
            this.dimensions = dimensions;
            color = col;
        }

        public OBBoxDesc(Matrix transform, Vector3 dimensions, Color col)
        {
            this.transform = transform;
            this.dimensions = dimensions;
            color = col;
        }

        public OBBoxDesc(Vector3 center, Quaternion orientation, Vector3 dimensions, Color col)
        {
			transform = Matrix.CreateFromQuaternion(orientation);
			transform.Translation = center;
            this.dimensions = dimensions;
            color = col;
        }		
    }
    #endregion

    /// <summary>
    /// Debug drawer. The Draw calls queue lines, circles, arrows, quads and text; Render draws the
    /// queue once and empties it. 2D calls take coordinates normalised to the screen (0..1), 3D
    /// calls world coordinates seen through the camera; shadow-text positions are pixels, and text
    /// lines stack down from the top left corner.
    /// </summary>
    public class DrawHelper
    {
        /// <summary>
        /// Asset path handed to ContentManager.Load in LoadContent; the asset must exist in the
        /// content project or loading throws.
        /// </summary>
        public const string FontName = "Fonts/FrontendMediumFont";

        private GraphicsDevice graphics;
        private SpriteFont font;
        private BasicEffect effect;
        private SpriteBatch spriteBatch;

        /// <summary>
        /// Per-frame queues; each Draw call appends one entry and Render empties all five after
        /// drawing, so anything queued appears exactly once.
        /// </summary>
        private List<Line3DDesc> lines3D = new List<Line3DDesc>();
        private List<Line2DDesc> lines2D = new List<Line2DDesc>();
        private List<Triangle2DDesc> triangles2D = new List<Triangle2DDesc>();
        private List<PosText2DDesc> texts = new List<PosText2DDesc>();
        private List<string> textLines = new List<string>();

        public SpriteFont Font
        {
            get { return font; }
        }

        public void LoadContent(GraphicsDevice graphics, ContentManager content)
        {
            this.graphics = graphics;
            font = content.Load<SpriteFont>(FontName);
            effect = new BasicEffect(graphics);
            effect.VertexColorEnabled = true;
            spriteBatch = new SpriteBatch(graphics);
        }

        /// <summary>
        /// Normalised screen coordinates to pixels of the back buffer.
        /// </summary>
        public Vector2 ConvertToScreenSpaceStretched(Vector2 pos)
        {
            // Example: (0.5, 0.25) on a 1280x720 back buffer gives (640, 180); the scale is per
            // axis, so the aspect ratio is not preserved.
            PresentationParameters pp = graphics.PresentationParameters;
            return new Vector2(pos.X * pp.BackBufferWidth, pos.Y * pp.BackBufferHeight);
        }

        public void DrawLine(Vector2 iniPos, Vector2 endPos, Color color)
        {
            lines2D.Add(new Line2DDesc(iniPos, endPos, color));
        }

        public void DrawLine(Vector3 iniPos, Vector3 endPos, Color color)
        {
            lines3D.Add(new Line3DDesc(iniPos, endPos, color));
        }

        /// <summary>
        /// A circle of the given number of segments in the plane perpendicular to normal.
        /// </summary>
        public void DrawCircle(Vector3 center, Vector3 normal, float radius, int segments, Color color)
        {
            // The helper axis is X unless normal is nearly along X, which keeps the cross product
            // from shrinking towards zero. Example: normal (0,1,0) gives axisX (0,0,-1) and axisY
            // (-1,0,0), a circle in the XZ plane.
            Vector3 axisX = Vector3.Cross(normal, Math.Abs(normal.X) < 0.9f ? Vector3.UnitX : Vector3.UnitZ);
            axisX.Normalize();
            // Normalising both axes means normal need not be unit length; radius alone sets the
            // size.
            Vector3 axisY = Vector3.Cross(normal, axisX);
            axisY.Normalize();
            // Starts at angle 0; with i running up to segments, the last point lands at 2π, back
            // on the start, so segments lines close the loop. Zero or negative segments queue
            // nothing.
            Vector3 prev = center + radius * axisX;
            for (int i = 1; i <= segments; i++)
            {
                float angle = MathHelper.TwoPi * i / segments;
                Vector3 next = center + radius * ((float)Math.Cos(angle) * axisX + (float)Math.Sin(angle) * axisY);
                DrawLine(prev, next, color);
                prev = next;
            }
        }

        /// <summary>
        /// A line with a head at 'to' whose strokes are headSize times the arrow's length (XY plane).
        /// </summary>
        public void DrawArrow(Vector3 from, Vector3 to, Color color, float headSize)
        {
            DrawLine(from, to, color);
            // back points from the tip towards the start, scaled by headSize; side is half of it
            // turned 90 degrees in XY, dropping Z. Example: from (0,0,0) to (10,0,0) with headSize
            // 0.1 gives back (-1,0,0), side (0,-0.5,0), strokes ending at (9,-0.5,0) and
            // (9,0.5,0). An arrow parallel to Z gets a zero side, so both strokes overlap.
            Vector3 back = headSize * (from - to);
            Vector3 side = 0.5f * new Vector3(-back.Y, back.X, 0);
            DrawLine(to, to + back + side, color);
            DrawLine(to, to + back - side, color);
        }

        public void FillQuad(Vector2 topLeft, Vector2 bottomRight, Color color)
        {
            // Two triangles sharing the topLeft to bottomRight diagonal cover the rectangle;
            // corners are in the same normalised 0..1 space as the other 2D calls.
            Vector2 topRight = new Vector2(bottomRight.X, topLeft.Y);
            Vector2 bottomLeft = new Vector2(topLeft.X, bottomRight.Y);
            triangles2D.Add(new Triangle2DDesc(topLeft, topRight, bottomRight, color));
            triangles2D.Add(new Triangle2DDesc(topLeft, bottomRight, bottomLeft, color));
        }

        public void DrawShadowText(PosText2DDesc desc)
        {
            texts.Add(desc);
        }

        /// <summary>
        /// Lines keep their call order; Render stacks them downward by each line's measured height.
        /// </summary>
        public void DrawTextLine(string text)
        {
            textLines.Add(text);
        }

        public void Render(GraphicsDevice graphics, BaseCamera camera)
        {
            // Queued 3D points are already in world space, so World stays identity for every block
            // below.
            effect.World = Matrix.Identity;
            if (lines3D.Count > 0)
            {
                // Two vertices per line, each with a zero texture coordinate. DrawUserPrimitives
                // takes a primitive count, so lines3D.Count, not the vertex count, is passed.
                VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[2 * lines3D.Count];
                for (int i = 0; i < lines3D.Count; i++)
                {
                    vertices[2 * i] = new VertexPositionColorTexture(lines3D[i].iniPos, lines3D[i].color, Vector2.Zero);
                    vertices[2 * i + 1] = new VertexPositionColorTexture(lines3D[i].endPos, lines3D[i].color, Vector2.Zero);
                }
                // The camera's view and projection must be set before Apply, which pushes the
                // effect state to the device; this block also has to run before the identity
                // matrices below overwrite them.
                camera.SetBasicEffect(effect);
                effect.CurrentTechnique.Passes[0].Apply();
                graphics.DrawUserPrimitives(PrimitiveType.LineList, vertices, 0, lines3D.Count);
            }

            // 2D shapes go straight to clip space: x 0..1 to -1..1, y 0..1 (down) to 1..-1.
            effect.View = Matrix.Identity;
            effect.Projection = Matrix.Identity;
            if (lines2D.Count > 0)
            {
                VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[2 * lines2D.Count];
                for (int i = 0; i < lines2D.Count; i++)
                {
                    vertices[2 * i] = new VertexPositionColorTexture(ToClipSpace(lines2D[i].iniPos), lines2D[i].color, Vector2.Zero);
                    vertices[2 * i + 1] = new VertexPositionColorTexture(ToClipSpace(lines2D[i].endPos), lines2D[i].color, Vector2.Zero);
                }
                effect.CurrentTechnique.Passes[0].Apply();
                graphics.DrawUserPrimitives(PrimitiveType.LineList, vertices, 0, lines2D.Count);
            }
            if (triangles2D.Count > 0)
            {
                // Three vertices per queued triangle; FillQuad contributes two triangles, so one
                // quad is six vertices.
                VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[3 * triangles2D.Count];
                for (int i = 0; i < triangles2D.Count; i++)
                {
                    vertices[3 * i] = new VertexPositionColorTexture(ToClipSpace(triangles2D[i].p0), triangles2D[i].color, Vector2.Zero);
                    vertices[3 * i + 1] = new VertexPositionColorTexture(ToClipSpace(triangles2D[i].p1), triangles2D[i].color, Vector2.Zero);
                    vertices[3 * i + 2] = new VertexPositionColorTexture(ToClipSpace(triangles2D[i].p2), triangles2D[i].color, Vector2.Zero);
                }
                effect.CurrentTechnique.Passes[0].Apply();
                graphics.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, triangles2D.Count);
            }

            if (texts.Count > 0 || textLines.Count > 0)
            {
                spriteBatch.Begin();
                foreach (PosText2DDesc text in texts)
                {
                    // Black copy one pixel right and down first, then the coloured text on top,
                    // giving the drop shadow.
                    spriteBatch.DrawString(font, text.str, text.pos + Vector2.One, Color.Black);
                    spriteBatch.DrawString(font, text.str, text.pos, text.color);
                }
                // Text lines start 10 pixels from the top left corner; MeasureString height covers
                // every line of a multi-line string, so the next entry starts below it.
                Vector2 linePos = new Vector2(10, 10);
                foreach (string line in textLines)
                {
                    spriteBatch.DrawString(font, line, linePos, Color.White);
                    linePos.Y += font.MeasureString(line).Y;
                }
                spriteBatch.End();
            }

            // Clearing runs even when nothing was drawn, so the queues hold exactly one frame's
            // requests; anything queued after Render waits for the next call.
            lines3D.Clear();
            lines2D.Clear();
            triangles2D.Clear();
            texts.Clear();
            textLines.Clear();
        }

        /// <summary>
        /// Example: (0.25, 0.75) becomes (-0.5, -0.5, 0), left of centre and below it.
        /// </summary>
        private static Vector3 ToClipSpace(Vector2 pos)
        {
            return new Vector3(2 * pos.X - 1, 1 - 2 * pos.Y, 0);
        }
    }
}
