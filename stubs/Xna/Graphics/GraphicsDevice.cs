// Stand-in for the in-house XNA port: GraphicsDevice, PresentationParameters, Viewport, RenderTargetBinding.
// Clear and Present really clear and swap the window's GL context; SetRenderTarget binds 005's RenderTarget2D
// framebuffer through its Attach/Detach; the draw calls are no-ops.
using System;
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;

namespace Microsoft.Xna.Framework.Graphics
{
    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public SurfaceFormat BackBufferFormat { get; set; }
        public DepthFormat DepthStencilFormat { get; set; }
        public bool IsFullScreen { get; set; }
    }

    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public float MinDepth;
        public float MaxDepth;

        public Viewport(int x, int y, int width, int height)
        {
            X = x; Y = y; Width = width; Height = height; MinDepth = 0f; MaxDepth = 1f;
        }

        /// <summary>World position to pixel coordinates (x, y) and depth (z), as XNA.</summary>
        public Vector3 Project(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix m = world * view * projection;
            Vector4 v = Vector4.Transform(new Vector4(source, 1f), m);
            v = v / v.W;
            return new Vector3((v.X + 1f) * 0.5f * Width + X,
                               (-v.Y + 1f) * 0.5f * Height + Y,
                               v.Z * (MaxDepth - MinDepth) + MinDepth);
        }
    }

    public struct RenderTargetBinding
    {
        readonly RenderTarget2D renderTarget;

        public RenderTargetBinding(RenderTarget2D renderTarget) { this.renderTarget = renderTarget; }

        public Texture RenderTarget { get { return renderTarget; } }

        public static implicit operator RenderTargetBinding(RenderTarget2D renderTarget)
        {
            return new RenderTargetBinding(renderTarget);
        }

        internal RenderTarget2D Target { get { return renderTarget; } }
    }

    public class GraphicsDevice : IDisposable
    {
        readonly Action present;
        RenderTarget2D currentTarget;
        readonly List<int> texturesToDelete = new List<int>();

        internal GraphicsDevice(PresentationParameters parameters, Action present)
        {
            PresentationParameters = parameters;
            this.present = present;
            Viewport = new Viewport(0, 0, parameters.BackBufferWidth, parameters.BackBufferHeight);
            // Unlike XNA, where a new device starts with BlendState.Opaque and
            // RasterizerState.CullCounterClockwise, this one starts with AlphaBlend and CullNone,
            // and the states are only stored.
            BlendState = BlendState.AlphaBlend;
            DepthStencilState = DepthStencilState.Default;
            RasterizerState = RasterizerState.CullNone;
        }

        public PresentationParameters PresentationParameters { get; private set; }
        public Viewport Viewport { get; set; }
        public BlendState BlendState { get; set; }
        public DepthStencilState DepthStencilState { get; set; }
        public RasterizerState RasterizerState { get; set; }
        public IndexBuffer Indices { get; set; }

        public void Clear(Color color)
        {
            Vector4 c = color.ToVector4();
            GL.ClearColor(c.X, c.Y, c.Z, c.W);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit | ClearBufferMask.StencilBufferBit);
        }

        /// <summary>Swaps the window's buffers.</summary>
        public void Present()
        {
            if (present != null)
                present();
        }

        /// <summary>Null goes back to the back buffer.</summary>
        public void SetRenderTarget(RenderTarget2D renderTarget)
        {
            if (currentTarget == renderTarget)
                return;
            if (currentTarget != null)
                currentTarget.DetachRenderTarget();
            currentTarget = renderTarget;
            if (renderTarget != null)
                renderTarget.AttachRenderTarget();
            Viewport = renderTarget != null
                ? new Viewport(0, 0, renderTarget.Width, renderTarget.Height)
                : new Viewport(0, 0, PresentationParameters.BackBufferWidth, PresentationParameters.BackBufferHeight);
        }

        /// <summary>Only one colour target is supported; none or null binds the back buffer.</summary>
        public void SetRenderTargets(params RenderTargetBinding[] renderTargets)
        {
            SetRenderTarget(renderTargets == null || renderTargets.Length == 0 ? null : renderTargets[0].Target);
        }

        public RenderTargetBinding[] GetRenderTargets()
        {
            return currentTarget == null ? new RenderTargetBinding[0] : new RenderTargetBinding[] { currentTarget };
        }

        public void SetVertexBuffer(VertexBuffer vertexBuffer) { }

        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primitiveCount) { }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct { }

        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int numVertices,
                                                 short[] indexData, int indexOffset, int primitiveCount) where T : struct { }

        /// <summary>
        /// The port's own call between game states: frees the GL objects of resources disposed off the GL thread.
        /// Live resources stay.
        /// </summary>
        public void DisposeAllResrouces()
        {
            lock (texturesToDelete)
            {
                foreach (int id in texturesToDelete)
                {
                    int name = id;
                    GL.DeleteTextures(1, ref name);
                }
                texturesToDelete.Clear();
            }
        }

        internal void QueueTextureDeletion(int textureId)
        {
            lock (texturesToDelete)
                texturesToDelete.Add(textureId);
        }

        /// <summary>
        /// An empty body, unlike XNA, where disposing the device releases it; nothing is freed
        /// here, not even texture names still queued by QueueTextureDeletion.
        /// </summary>
        public void Dispose() { }
    }
}
