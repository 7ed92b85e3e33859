using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Diagnostics;

using Shared.Utils;
using Shared.ResourceManagement;
using Shared.Graphics;
using Shared.Particles;

namespace Graphics
{
    /// <summary>
    /// This is a class drawing a texture effect over a thread. Call StartRenderingThreads
    /// to initialize whatever needs to be initialized, to then be able to call RenderThread
    /// and then finish up with a call to EndRenderingThreads to release whatever resources
    /// were acquired with StartRenderingThreads.
    /// </summary>
    public class ThreadRenderer
    {
    #region Constants
        // Name of the animation to get the thread texture from
        public const string ThreadTextureFilename = "Effects\\Thread\\Thread-2";

        // Default width, in world units, of the thread to render
        public const float DefaultWidth = 2.0f;
    #endregion

    #region Thread Rendering members
        // Graphics device
        private GraphicsDevice graphics = null;

        // Effect for rendering threads
        private BasicEffect effect = null;

        // Rendering state to restore when you're done
        private DepthStencilState origDepthState = null;
        private BlendState origBlendState = null;
        private RasterizerState origRasterState = null;

        // Batch for rendering the threads
        private EffectBatch batchRender = null;

        // Texture for thread to use
        private Texture2D texture = null;

        // Temporal variables for rendering
        private VertexPositionColorTexture[] vertices = null;
        private short[] indices = null;

        // Width of the thread
        private float width = ThreadRenderer.DefaultWidth;

        // Whether we're rendering threads or not
        private bool renderingStarted = false;
    #endregion

    #region Initialization
        /// <summary>
        /// Default constructor. You need to access the Texture member directly
        /// to set the texture to use when rendering.
        /// </summary>
        /// <param name="graphics">Graphics device to use</param>
        public ThreadRenderer(GraphicsDevice graphics) : base()
        {
            this.width = ThreadRenderer.DefaultWidth;

            this.graphics = graphics;
            this.effect = new BasicEffect(graphics);
            this.effect.DiffuseColor = new Vector3(1.0f, 1.0f, 1.0f);
            effect.VertexColorEnabled = true;

            this.batchRender = new EffectBatch(graphics, this.effect, 1024);

            // Four corners with fixed texture coordinates. RenderThread only rewrites position and
            // colour, so the texture always spans the whole strip from ini to end.
            this.vertices = new VertexPositionColorTexture[4];
            this.vertices[0] = new VertexPositionColorTexture(Vector3.Zero, Color.White, new Vector2(0.0f, 0.0f));
            this.vertices[1] = new VertexPositionColorTexture(Vector3.Zero, Color.White, new Vector2(1.0f, 0.0f));
            this.vertices[2] = new VertexPositionColorTexture(Vector3.Zero, Color.White, new Vector2(0.0f, 1.0f));
            this.vertices[3] = new VertexPositionColorTexture(Vector3.Zero, Color.White, new Vector2(1.0f, 1.0f));

            // Two triangles, 0-1-2 and 1-2-3, share the edge 1-2. They wind in opposite
            // directions, which is why StartRenderingThreads sets CullNone.
            this.indices = new short[6];
            this.indices[0] = 0;
            this.indices[1] = 1;
            this.indices[2] = 2;
            this.indices[3] = 1;
            this.indices[4] = 2;
            this.indices[5] = 3;
        }

        /// <summary>
        /// The texture this class is using to draw the threads
        /// </summary>
        public Texture2D Texture { get { return this.texture; } }

        /// <summary>
        /// The width of the drawn thread.
        /// </summary>
        public float Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>
        /// Returns whether we're rendering or not
        /// </summary>
        public bool RenderingStarted { get { return renderingStarted; } }

        /// <summary>
        /// Loads the thread renderer contents from disk
        /// </summary>
        /// <param name="content">Content manager to load resources</param>
        public void LoadContent(ContentManager content)
        {
            // If loading fails, the error is only logged. Texture stays null and the effect keeps
            // its previous texture settings, so threads still draw, untextured by default.
            try
            {
                this.texture = content.Load<Texture2D>(ThreadRenderer.ThreadTextureFilename);
                // Apply the texture on the effect
                this.effect.Texture = this.texture;
                this.effect.TextureEnabled = true;
            }
            catch (Exception e)
            {
                Shared.Utils.Log.WriteLine("Error loading thread texture from: " + ThreadRenderer.ThreadTextureFilename);
                Shared.Utils.Log.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Unloads whatever needs to unload
        /// </summary>
        public void UnloadContent()
        {
            // This drops only this reference. The effect still holds the texture it was given in
            // LoadContent.
            this.texture = null;
        }
    #endregion

    #region Render Methods
        /// <summary>
        /// Starts rendering threads
        /// </summary>
        /// <param name="camera">Camera to use</param>
        public void StartRenderingThreads(BaseCamera camera)
        {
            // The device states are captured here and restored in EndRenderingThreads. A second
            // Start without an End would save our own states as the originals.
            Debug.Assert(!this.renderingStarted, "The thread renderer has already been started!");

            // Store these states
            this.origDepthState = this.graphics.DepthStencilState;
            this.origBlendState = this.graphics.BlendState;
            this.origRasterState = this.graphics.RasterizerState;

            // Set our states
            this.graphics.DepthStencilState = DepthStencilState.Default;
            this.graphics.BlendState = BlendState.AlphaBlend;
            this.graphics.RasterizerState = RasterizerState.CullNone;

            camera.SetBasicEffect(this.effect);
            // The pass is applied once, before any batched draw, so effect changes made after
            // Start are not applied by this class.
            this.effect.CurrentTechnique.Passes[0].Apply();

            this.renderingStarted = true;
        }

        /// <summary>
        /// Finishes up rendering threads. This releases whatever resources it acquired with
        /// StartRenderingThreads and flushes it out.
        /// </summary>
        public void EndRenderingThreads()
        {
            Debug.Assert(this.renderingStarted, "The thread renderer hasn't been started!");
            // Flush before restoring the states, so that queued strips draw with the depth,
            // alpha-blend and no-cull states set in Start.
            this.batchRender.Flush();

            this.renderingStarted = false;

            // Reset these states
            this.graphics.DepthStencilState = this.origDepthState;
            this.graphics.BlendState = this.origBlendState;
            this.graphics.RasterizerState = this.origRasterState;
        }

        /// <summary>
        /// Renders a thread using the texture. StartRenderingThreads must've been called already.
        /// </summary>
        /// <param name="ini">Initial point of the thread</param>
        /// <param name="end">End point of the thread</param>
        /// <param name="iniNorm">Normal towards which to stretch the thread at the initial position</param>
        /// <param name="endNorm">Normal towards which to stretch the thread at the end point</param>
        /// <param name="color">Color to use (sorry, no varying color possible yet)</param>
        public void RenderThread(Vector3 ini, Vector3 end, Vector3 iniNorm, Vector3 endNorm, Color color)
        {
            Debug.Assert(this.renderingStarted, "You need to start the thread renderer before calling RenderThread");

            // Width acts as a half-width. The strip spans 2 * width across, so the default 2.0
            // gives 4 units with unit normals. Longer normals widen it proportionally.
            this.vertices[0].Position = ini - this.width * iniNorm;
            this.vertices[0].Color = color;

            this.vertices[1].Position = ini + this.width * iniNorm;
            this.vertices[1].Color = color;

            this.vertices[2].Position = end - this.width * endNorm;
            this.vertices[2].Color = color;

            this.vertices[3].Position = end + this.width * endNorm;
            this.vertices[3].Color = color;

            // Four vertices and two triangles. The batch may hold them until EndRenderingThreads
            // flushes it.
            this.batchRender.DrawIndexedListTriangles(this.vertices, 0, 4, this.indices, 0, 2);
        }
        #endregion
    }
}
