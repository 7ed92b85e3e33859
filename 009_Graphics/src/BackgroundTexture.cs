namespace Graphics {
    using Microsoft.Xna.Framework.Graphics;

    using Microsoft.Xna.Framework;
using Shared.Graphics;

    /// <summary>
    /// Creates a texture from top color to bottom color.
    /// </summary>
    /// <remarks>
    /// Can draw it on the canvas and takes into account the current camera.
    /// </remarks>
    public class BackgroundTexture : System.IDisposable {
        /// <summary>
        /// Width of the texture.
        /// </summary>
        public const int Width = 256;

        /// <summary>
        /// Height of the texture.
        /// </summary>
        public const int Height = 256;

        /// <summary>
        /// Texture itself.
        /// </summary>
        private Texture2D texture;

        private CanvasInfo canvasInfo;

        /// <summary>
        /// <see cref="Graphics.GraphicsDevice"/> whith which this texture is associated with..
        /// </summary>
        private GraphicsDevice graphics;

        /// <summary>
        /// Basic Effect to draw the texture.
        /// </summary>
        private BasicEffect effect;

        #region for rendering rectangle with texture
        /// <summary>
        /// Vertices of the rectangle.
        /// </summary>
        private VertexPositionTexture[] vertices;
        #endregion
        #region For the blendState

        /// <summary>
        /// Blendstate for the texture
        /// </summary>
        private BlendState blendState;
        #endregion
        /// <summary>
        /// Initializes this BackgroundTexture.
        /// </summary>
        /// <param name="graphics">GraphicsDevice with which this texture is associated.</param>
        /// <param name="canvasInfo">Dimensions of the canvas area.</param>
        /// <param name="topColor">Color at the top of the texture (first line).</param>
        /// <param name="bottomColor">Color at the bottom of the texture (last line).</param>
        public BackgroundTexture(GraphicsDevice graphics, CanvasInfo canvasInfo, Color topColor, Color bottomColor) {
            this.Init(graphics, canvasInfo, topColor, bottomColor);
        }

        public Texture2D Texture {
            get {
                return this.texture;
            }
        }

        /// <summary>
        /// Initializes this textu re again.
        /// </summary>
        /// <param name="graphics">GraphicsDevice with which this texture is associated.</param>
        /// <param name="canvasInfo">Dimensions of the canvas area.</param>
        /// <param name="topColor">Color at the top of the texture (first line).</param>
        /// <param name="bottomColor">Color at the bottom of the texture (last line).</param>
        public void Init(GraphicsDevice graphics, CanvasInfo canvasInfo, Color topColor, Color bottomColor) {
            this.graphics = graphics;

            this.canvasInfo = canvasInfo;

            // generate texture

            var data = new Color[BackgroundTexture.Width * BackgroundTexture.Height];

            for (int y = 0; y < BackgroundTexture.Height; ++y) {
                // Dividing by Height - 1 makes the first row exactly topColor and the last row
                // exactly bottomColor; with Height 256, row 128 gets 128/255, about 0.502.
                float value = (float)y / (BackgroundTexture.Height - 1);
                Color lineColor = Color.Lerp(topColor, bottomColor, value);

                int offset = y * BackgroundTexture.Width;
                // x runs over absolute indices of row y, so the row occupies data[offset] to
                // data[offset + Width - 1] in row-major order.
                for (int x = offset; x < offset + BackgroundTexture.Width; ++x) {
                    data[x] = lineColor;
                }
            }

            // The texture is created after the pixel data is filled, so SetData uploads the
            // finished gradient in one call.
            this.texture = new Texture2D(graphics, BackgroundTexture.Width, BackgroundTexture.Height);
            this.texture.SetData<Color>(data);

            // create blendstate
            this.blendState = new BlendState();
            // Source One with destination InverseSourceAlpha is premultiplied-alpha blending, so
            // colors given to Init are expected to carry premultiplied alpha.
            this.blendState.AlphaDestinationBlend = Blend.InverseSourceAlpha;
            this.blendState.ColorDestinationBlend = Blend.InverseSourceAlpha;
            this.blendState.AlphaSourceBlend = Blend.One;
            this.blendState.ColorSourceBlend = Blend.One;

            // InitGraphics reads this.texture and this.canvasInfo, so it must run after both are
            // assigned.
            this.InitGraphics();
        }

        /// <summary>
        /// Disposes this texture.
        /// </summary>
        public virtual void Dispose() {
            // Only the effect is disposed here; the texture is just dropped, and after Dispose
            // neither render method can be used because graphics and effect are null.
            if (this.effect != null) {
                this.effect.Dispose();
            }
            this.effect = null;

            this.texture = null;
            this.canvasInfo = null;

            this.graphics = null;

            this.vertices = null;

            this.blendState = null;
        }

        /// <summary>
        /// Inits everything which is used for drawing.
        /// </summary>
        private void InitGraphics() {
            // A new effect is created on every Init, and the previous effect is not disposed here.
            this.effect = new BasicEffect(this.graphics);
            this.effect.TextureEnabled = true;
            this.effect.Texture = this.texture;
            this.effect.VertexColorEnabled = false;
            this.effect.DiffuseColor = new Vector3(1, 1, 1);

            // The quad is centered on the origin and sized to the canvas, at depth 50; its
            // placement on screen comes from the camera transform, not from Top or Left.
            Vector3 leftUp    = new Vector3(-0.5f * this.canvasInfo.Width,  -0.5f * this.canvasInfo.Height, 50);
            Vector3 rightUp   = new Vector3(0.5f  * this.canvasInfo.Width,  -0.5f * this.canvasInfo.Height, 50);
            Vector3 leftDown  = new Vector3(-0.5f * this.canvasInfo.Width,   0.5f * this.canvasInfo.Height, 50);
            Vector3 rightDown = new Vector3(0.5f  * this.canvasInfo.Width,   0.5f * this.canvasInfo.Height, 50);

            this.vertices = new VertexPositionTexture[4];
            // Vertex order left-up, right-up, left-down, right-down forms two triangles as a
            // triangle strip, with texture v going 0 to 1 from top to bottom to match the gradient
            // rows.
            this.vertices[0] = new VertexPositionTexture(leftUp,    new Vector2(0, 0));
            this.vertices[1] = new VertexPositionTexture(rightUp,   new Vector2(1, 0));
            this.vertices[2] = new VertexPositionTexture(leftDown,  new Vector2(0, 1));
            this.vertices[3] = new VertexPositionTexture(rightDown, new Vector2(1, 1));
        }


        /// <summary>
        /// Renders the texture to the complete screen using the specified camera.
        /// </summary>
        /// <param name="camera">Camera to use for viewpoint transformation.</param>
        public void Render(BaseCamera camera) {
            // store changed depth stencil state and culling state
            var oldDepthStencilState = this.graphics.DepthStencilState;

            // set correct depht and cull states
            this.graphics.DepthStencilState = DepthStencilState.None;
            // Culling is turned off so the quad draws whichever way the camera leaves its winding.
            this.graphics.RasterizerState = RasterizerState.CullNone;
            this.graphics.BlendState = this.blendState;

            // The camera sets the effect matrices first, and the texture settings are reapplied
            // afterwards because RenderUncoveredArea switches the same effect to vertex colors.
            camera.SetBasicEffect(this.effect);
            this.effect.TextureEnabled = true;
            this.effect.VertexColorEnabled = false;
            this.effect.DiffuseColor = new Vector3(1, 1, 1);
         
            // Apply must come after every effect property is set, or the draw uses stale
            // parameters.
            this.effect.CurrentTechnique.Passes[0].Apply();

            // use tis primitive for drawing two triangles
            this.graphics.DrawUserPrimitives(PrimitiveType.TriangleStrip, this.vertices, 0, 2);

            // Only the depth stencil state is put back; the rasterizer and blend states set above
            // stay in place for whatever draws next.
            this.graphics.DepthStencilState = oldDepthStencilState;
        }

        /// <summary>
        /// Renders the uncovered area of the background using a set of vertices which form triangles.
        /// </summary>
        /// <param name="camera">Camera to use for viewpoint transformation.</param>
        /// <param name="uncoveredAreaTris">Triangles defining the uncovered area.</param>
        /// <param name="numTris">The number of triangles.</param>
        public void RenderUncoveredArea(BaseCamera camera, VertexPositionColorTexture[] uncoveredAreaTris, int numTris) {
            // store changed depth stencil state and culling state
            var oldDepthStencilState = this.graphics.DepthStencilState;
            // Unlike Render, this method saves and restores all three states it changes.
            var oldRasterizerState = this.graphics.RasterizerState;
            var oldBlendState = this.graphics.BlendState;

            // set correct depht and cull states
            this.graphics.DepthStencilState = DepthStencilState.None;
            this.graphics.RasterizerState = RasterizerState.CullNone;
            this.graphics.BlendState = this.blendState;

            camera.SetBasicEffect(this.effect);
            // Here the texture is disabled and the vertex colors of the given triangles are drawn
            // instead, so the gradient texture is not used on this path.
            this.effect.TextureEnabled = false;
            this.effect.VertexColorEnabled = true;
            this.effect.DiffuseColor = new Vector3(1, 1, 1);

            this.effect.CurrentTechnique.Passes[0].Apply();

            // When the array is null or numTris is zero or less, nothing is drawn, but the states
            // are still set and then restored; numTris * 3 vertices must fit in the array.
            if (uncoveredAreaTris != null && numTris > 0) {
                // use triangle list primitive for drawing
                this.graphics.DrawUserPrimitives(PrimitiveType.TriangleList, uncoveredAreaTris, 0, numTris);
            }

            // reset overwritten tates to default values
            this.graphics.DepthStencilState = oldDepthStencilState;
            this.graphics.RasterizerState = oldRasterizerState;
            this.graphics.BlendState = oldBlendState;
        }
    }
}
