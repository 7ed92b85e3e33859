/*
 * Draws a small overview map of the canvas: a tinted background quad, a filled and outlined quad
 * for each wall enemy, and an outline of the area the canvas camera currently shows. Init must run
 * first. It sets up a private orthographic camera spanning the window's aspect ratio and computes
 * the scale and offsets that ToMiniMapCoords uses. It then bakes the static geometry once into
 * vertex and index buffers. After that, Update moves the four camera-outline vertices each frame,
 * and Render draws fills, outlines and the camera outline with alpha blending and no depth test.
 */
using System;
using Microsoft.Xna.Framework;
using Logic;
using Shared.Graphics;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Logic.Enemies;

namespace SyrovioGame
{
    public class MiniMap
    {
        // Lots of magic numbers in this class.  Gotta hate them, but what can you do
        // :( ?
        private Rectangle screenRect = new Rectangle(0, 0, 1280, 720);
        private OrthographicCamera camera = null;
        /// <summary>
        /// The four corners of the canvas camera's view in minimap space; Update refills them each
        /// frame, and Render draws them straight from this array rather than from a buffer.
        /// </summary>
        private VertexPositionColor[] cameraVertices = new VertexPositionColor[4];
        /// <summary>
        /// Five indices so the line strip closes: 0,1,2,3,0 gives four segments.
        /// </summary>
        private short[] cameraIndices = new short[5];
        /// <summary>
        /// Corners of the minimap rectangle in minimap space, where Y runs 0 to 1 and X runs 0 to
        /// the window aspect ratio. Setting them after Init doesn't move the baked geometry,
        /// because the scale and offsets are computed only in Init.
        /// </summary>
        private Vector2 cornerTopLeft;
        private Vector2 cornerBottomRight;
        /// <summary>
        /// Filled by CalculateConversionParams and read by ToMiniMapCoords.
        /// </summary>
        private float scale, offsetX, offsetY;
        private Canvas canvas;
        private GraphicsDevice graphics;
        private VertexBuffer vertexBuffer;
        private IndexBuffer indexBuffer;
        private BasicEffect basicEffect;
        /// <summary>
        /// Counts for the two draws from the shared index buffer: triangle indices come first, and
        /// line indices start at firstLineIndex.
        /// </summary>
        private int numTris;
        private int numLines;
        private int firstLineIndex;

        public MiniMap()
        {
        }

        public Microsoft.Xna.Framework.Rectangle ScreenRect
        {
            get { return screenRect; }
        }

        public Vector2 CornerTopLeft
        {
            get { return cornerTopLeft; }
            set { cornerTopLeft = value; }
        }

        public Vector2 CornerBottomRight
        {
            get { return cornerBottomRight; }
            set { cornerBottomRight = value; }
        }

        public void Init(GraphicsDevice graphics, Canvas canvas, Rectangle windowRect, Vector2 topLeft, Vector2 bottomRight)
        {
            // We probably want to move these elsewhere as well.
            this.graphics = graphics;
            this.canvas = canvas;
            screenRect = windowRect;

            // Careful: screenRect must start at (0, 0)!
            System.Diagnostics.Debug.Assert((windowRect.X == 0) && (windowRect.Y == 0), "A screen that doesn't start at (0, 0)");

            // For a 1280x720 window screenAR is 1280 / 720 ≈ 1.778, so valid corner X values lie
            // in [0, 1.778] and Y values in [0, 1].
            float screenAR = ((float)windowRect.Width) / ((float)windowRect.Height);
            System.Diagnostics.Debug.Assert(topLeft.X >= 0 && topLeft.X <= screenAR && topLeft.Y >= 0 && topLeft.Y <= 1.0f,
                "Odd coordinates for the top left corner!");
            System.Diagnostics.Debug.Assert(bottomRight.X >= 0 && bottomRight.X <= screenAR && bottomRight.Y >= 0 && bottomRight.Y <= 1.0f,
                "Odd coordinates for the bottom right corner!");

            cornerTopLeft = topLeft;
            cornerBottomRight = bottomRight;

            camera = new OrthographicCamera();
            camera.Direction = new Vector3(0.0f, 0.0f, 1.0f);
            camera.Distance = 100;
            camera.Up = new Vector3(0.0f, 1.0f, 0.0f);
            // Centered at (0.5 * screenAR, 0.5) with width screenAR and height 1, so the camera
            // covers exactly the coordinate range the corners are checked against.
            camera.SetCamera(new Vector3(0.5f * screenAR, 0.5f, 0.0f), screenAR, 1.0f);

            // Let's do the basicEffect overriding white!
            basicEffect = new BasicEffect(graphics);
            basicEffect.World = Matrix.Identity;
            basicEffect.View = camera.ViewMatrix;
            basicEffect.Projection = camera.ProjMatrix;
            basicEffect.TextureEnabled = false;
            basicEffect.VertexColorEnabled = true;
            // With vertex colors on and a white diffuse color, each vertex's own color and alpha
            // reach the screen unchanged.
            basicEffect.DiffuseColor = new Vector3(1.0f, 1.0f, 1.0f);

            // ToMiniMapCoords depends on the scale and offsets, so CalculateConversionParams must
            // run before the geometry is generated.
            InitCameraGraphics();
            CalculateConversionParams();
            GenerateGeometryFromEnemies();
        }

        private void GenerateGeometryFromEnemies()
        {
            // Construct our lists of vertices and indices
            List<VertexPositionColor> vertices = new List<VertexPositionColor>();
            List<int> indices = new List<int>();
            List<int> lineIndices = new List<int>();

            // Generate the background;
            Vector3[] points = new Vector3[4];
            // ToMiniMapCoords drops these Z values, so every vertex ends at Z 0. With depth
            // testing off in Render, order decides overlap, and the background quad is added first
            // so the walls draw over it.
            points[0] = new Vector3(canvas.Left, canvas.Top, -10.0f);
            points[1] = new Vector3(canvas.Right, canvas.Top, -10.0f);
            points[2] = new Vector3(canvas.Right, canvas.Bottom, -10.0f);
            points[3] = new Vector3(canvas.Left, canvas.Bottom, -10.0f);
            GenerateVerticesForQuad(points, new Color(0.0f, 0.15f, 0.2f, 0.25f), new Color(0.6f, 1.0f, 0.7f, 0.5f),
                ref vertices, ref indices, ref lineIndices);


            // Construct walls first
            for (int i = 0; i < canvas.EnemiesManager.NumEnemies; ++i)
            {
                // The as-cast keeps WallEnemy and its subclasses, and other enemy types add
                // nothing. LavaEnemy and SlowDownAreaEnemy are caught by the is checks below and
                // recolored. Enemies are read only here, so the map shows the walls as they stood
                // when Init ran.
                WallEnemy wallEnemy = canvas.EnemiesManager.GetEnemy(i) as WallEnemy;
                if (wallEnemy != null)
                {
                    points[0].X = wallEnemy.Left; points[0].Y = wallEnemy.Top; points[0].Z = 0.0f;
                    points[1].X = wallEnemy.Right; points[1].Y = wallEnemy.Top; points[1].Z = 0.0f;
                    points[2].X = wallEnemy.Right; points[2].Y = wallEnemy.Bottom; points[2].Z = 0.0f;
                    points[3].X = wallEnemy.Left; points[3].Y = wallEnemy.Bottom; points[3].Z = 0.0f;
                    Color color = new Color(0.7f, 0.1f, 0.85f, 0.7f);
                    Color lineColor = new Color(0.5f, 0.1f, 0.7f, 0.7f);
                    if (wallEnemy is LavaEnemy)
                    {
                        color = new Color(0.9f, 0.5f, 0.0f, 0.7f);
                        lineColor = new Color(1.0f, 0.15f, 0.0f, 0.9f);
                    }
                    else if (wallEnemy is SlowDownAreaEnemy)
                    {
                        color = new Color(0.3f, 0.85f, 1.0f, 0.7f);
                        lineColor = new Color(1.0f, 1.0f, 1.0f, 0.7f);
                    }

                    GenerateVerticesForQuad(points, color, lineColor, ref vertices, ref indices, ref lineIndices);
                }
            }

            // We allocated something twice in the vertices list.  We probably don't need to, but we never know
            // what formats the platform might be using for colors.  ARGB, RGBA...

            short[] sIndices = new short[indices.Count + lineIndices.Count];
            // Triangle indices go first and line indices after them, in one 16-bit buffer; the
            // casts to short need the vertex count to fit in 16 bits, and each quad adds 8
            // vertices.
            for (int i = 0; i < indices.Count; ++i)
            {
                sIndices[i] = (short)indices[i];
            }
            for (int i = 0; i < lineIndices.Count; ++i)
            {
                sIndices[indices.Count + i] = (short)lineIndices[i];
            }

            // Example: the background plus three walls is 4 quads, 32 vertices, 24 triangle
            // indices and 32 line indices, giving numTris 8, numLines 16 and firstLineIndex 24.
            numTris = indices.Count / 3;
            numLines = lineIndices.Count / 2;
            firstLineIndex = indices.Count;
            vertexBuffer = new VertexBuffer(graphics, typeof(VertexPositionColor), vertices.Count, BufferUsage.WriteOnly);
            indexBuffer = new IndexBuffer(graphics, IndexElementSize.SixteenBits, sIndices.Length, BufferUsage.WriteOnly);

            vertexBuffer.SetData(vertices.ToArray());
            indexBuffer.SetData(sIndices);
        }

        private void CalculateConversionParams()
        {
            // Some math to work out the best scale.

            float width = cornerBottomRight.X - cornerTopLeft.X;
            float height = cornerBottomRight.Y - cornerTopLeft.Y;

            // Taking the smaller ratio fits the whole canvas inside the corner rectangle without
            // stretching. Example: corners (1.4, 0.05) and (1.75, 0.3) give 0.35 by 0.25; a 100 by
            // 50 canvas gives scaleX 0.0035 and scaleY 0.005, so scale is 0.0035.
            float scaleX = width / canvas.Width;
            float scaleY = height / canvas.Height;
            scale = (float)Math.Min(scaleX, scaleY);

            // Do the centering offsets
            offsetX = 0.5f * (cornerTopLeft.X + cornerBottomRight.X);
            offsetY = 0.5f * (cornerTopLeft.Y + cornerBottomRight.Y);
        }

        private void InitCameraGraphics()
        {
            // Only the colors matter here; the positions stay at zero until the first Update.
            for (int i = 0; i < cameraVertices.Length; ++i)
            {
                // Not much to it, they are going to be white
                cameraVertices[i] = new VertexPositionColor(Vector3.Zero, Color.White);
            }

            // Connect these vertices.  (In this case that's really simple).
            cameraIndices[0] = 0;
            cameraIndices[1] = 1;
            cameraIndices[2] = 2;
            cameraIndices[3] = 3;
            cameraIndices[4] = 0;
        }

        public void Update(float deltaTime)
        {
            // Check the camera's projection and transform it into a viewport rectangle
            OrthographicCamera orthCamera = canvas.Camera as OrthographicCamera;
            float left = orthCamera.Center.X - 0.5f * orthCamera.Width;
            float right = orthCamera.Center.X + 0.5f * orthCamera.Width;
            float bottom = orthCamera.Center.Y - 0.5f * orthCamera.Height;
            float top = orthCamera.Center.Y + 0.5f * orthCamera.Height;

            // Corners go bottom-left, bottom-right, top-right, top-left in world space, so the
            // closing line strip traces the rectangle's edges without crossing.
            cameraVertices[0].Position = ToMiniMapCoords(new Vector2(left, bottom));
            cameraVertices[1].Position = ToMiniMapCoords(new Vector2(right, bottom));
            cameraVertices[2].Position = ToMiniMapCoords(new Vector2(right, top));
            cameraVertices[3].Position = ToMiniMapCoords(new Vector2(left, top));
        }

        public void Render(float deltaTime)
        {
            // The three states are saved here and restored at the end, so drawing after the
            // minimap keeps its own settings.
            BlendState prevBlendState = graphics.BlendState;
            RasterizerState prevRasterState = graphics.RasterizerState;
            DepthStencilState prevDepthState = graphics.DepthStencilState;

            graphics.BlendState = BlendState.AlphaBlend;
            graphics.RasterizerState = RasterizerState.CullNone;
            graphics.DepthStencilState = DepthStencilState.None;

            // One pass application serves all three draws, since they share the same effect.
            basicEffect.CurrentTechnique.Passes[0].Apply();

            graphics.Indices = indexBuffer;
            graphics.SetVertexBuffer(vertexBuffer);
            // Fills first, then their outlines from firstLineIndex in the same buffers, then the
            // camera outline last so it lies on top.
            graphics.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0,
                vertexBuffer.VertexCount, 0, numTris);

            graphics.DrawIndexedPrimitives(PrimitiveType.LineList, 0, 0,
                vertexBuffer.VertexCount, firstLineIndex, numLines);

            // Four line-strip primitives from the five cameraIndices close the loop back to vertex
            // 0.
            graphics.DrawUserIndexedPrimitives(PrimitiveType.LineStrip, cameraVertices, 0, 4, cameraIndices, 0, 4);

            graphics.BlendState = prevBlendState;
            graphics.RasterizerState = prevRasterState;
            graphics.DepthStencilState = prevDepthState;
        }

        public Vector3 ToMiniMapCoords(Vector2 pos)
        {
            // Both axes are multiplied by -scale and shifted to the rectangle center. Example with
            // scale 0.0035 and offset (1.575, 0.175): world (10, 20) becomes (1.54, 0.105).
            float x = -scale * pos.X + offsetX;
            // We negate the Y coordinates because we want to go from world coordinates (y growing upwards)
            // to screen coordinates (y growing downwards)
            float y = -scale * pos.Y + offsetY;
            return new Vector3(x, y, 0.0f);
        }

        public Vector3 ToMiniMapCoords(Vector3 pos)
        {
            // Z is dropped, so the result always has Z 0.
            return ToMiniMapCoords(new Vector2(pos.X, pos.Y));
        }

        // Utility function that generates lots of stuff.  So many ref parameters
        // make it quite terrible but oh well.
        private void GenerateVerticesForQuad(Vector3[] points, Color col, Color lineCol,
            ref List<VertexPositionColor> vertices, ref List<int> indices, ref List<int> lineIndices)
        {
            System.Diagnostics.Debug.Assert(points.Length == 4, "This is supposed to receive a quad!");
            // Each quad adds eight vertices: four with the fill color, then the same four
            // positions again with the line color, since a VertexPositionColor holds only one
            // color. initialIndex is where this quad's vertices start, so its indices stay valid
            // as quads accumulate.
            int initialIndex = vertices.Count;

            // Generate the points themselves
            vertices.Add(new VertexPositionColor(ToMiniMapCoords(points[0]), col));
            vertices.Add(new VertexPositionColor(ToMiniMapCoords(points[1]), col));
            vertices.Add(new VertexPositionColor(ToMiniMapCoords(points[2]), col));
            vertices.Add(new VertexPositionColor(ToMiniMapCoords(points[3]), col));
            vertices.Add(new VertexPositionColor(ToMiniMapCoords(points[0]), lineCol));
            vertices.Add(new VertexPositionColor(ToMiniMapCoords(points[1]), lineCol));
            vertices.Add(new VertexPositionColor(ToMiniMapCoords(points[2]), lineCol));
            vertices.Add(new VertexPositionColor(ToMiniMapCoords(points[3]), lineCol));

            // Create the two triangles
            indices.Add(initialIndex);
            indices.Add(initialIndex + 1);
            indices.Add(initialIndex + 2);
            indices.Add(initialIndex);
            indices.Add(initialIndex + 2);
            indices.Add(initialIndex + 3);

            // Create the lines - They can't be independent obviously, because they MUST share vertices.
            lineIndices.Add(initialIndex + 4);
            lineIndices.Add(initialIndex + 5);
            lineIndices.Add(initialIndex + 5);
            lineIndices.Add(initialIndex + 6);
            lineIndices.Add(initialIndex + 6);
            lineIndices.Add(initialIndex + 7);
            lineIndices.Add(initialIndex + 7);
            lineIndices.Add(initialIndex + 4);
        }

    }
}
