// Stand-in for the in-house XNA port: GraphicsResource, Texture and Texture2D. A texture keeps its pixels on the CPU
// (GetData/SetData are real); when a GL context is current on the creating thread, initGL() also allocates a GL
// texture of the same size, which 005's RenderTarget2D attaches to its framebuffer.
using System;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class GraphicsResource : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            DoDispose();
        }

        protected virtual void DoDispose() { }
    }

    public abstract class Texture : GraphicsResource
    {
    }

    public class Texture2D : Texture
    {
        protected GraphicsDevice graphicsDevice;
        protected int width;
        protected int height;
        /// <summary>GL texture name; 0 when no GL context was current at creation.</summary>
        protected int textureId;
        Color[] pixels;

        /// <summary>For 005's ResolveTexture2D, which declares no constructor.</summary>
        protected Texture2D() { }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
            : this(graphicsDevice, width, height, false, SurfaceFormat.Color)
        {
        }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, bool mipMap, SurfaceFormat format)
        {
            this.graphicsDevice = graphicsDevice;
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            initGL();
        }

        public int Width { get { return width; } }
        public int Height { get { return height; } }

        /// <summary>Allocates the GL texture (RGBA8, no data) when a context is current.</summary>
        protected virtual void initGL()
        {
            if (GraphicsContext.CurrentContext == null)
                return;
            GL.GenTextures(1, out textureId);
            GL.BindTexture(TextureTarget.Texture2D, textureId);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba8, width, height, 0,
                          PixelFormat.Rgba, PixelType.UnsignedByte, IntPtr.Zero);
            GL.BindTexture(TextureTarget.Texture2D, 0);
        }

        /// <summary>Copies the pixels, row by row from the top (T must be Color).</summary>
        public void GetData<T>(T[] data) where T : struct
        {
            Array.Copy(pixels, (Color[])(object)data, Math.Min(pixels.Length, data.Length));
        }

        public void SetData<T>(T[] data) where T : struct
        {
            Array.Copy((Color[])(object)data, pixels, Math.Min(pixels.Length, data.Length));
        }

        /// <summary>Frees the GL texture now on the GL thread, else at the device's next DisposeAllResrouces.</summary>
        protected override void DoDispose()
        {
            if (textureId != 0)
            {
                int id = textureId;
                textureId = 0;
                if (GraphicsContext.CurrentContext != null)
                    GL.DeleteTextures(1, ref id);
                else if (graphicsDevice != null)
                    graphicsDevice.QueueTextureDeletion(id);
            }
            pixels = null;
        }
    }
}
