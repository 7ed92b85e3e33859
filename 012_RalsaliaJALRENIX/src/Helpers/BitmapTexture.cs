/*
 * Keeps a CPU-side buffer of ARGB ints mirrored in a GL texture. The constructor fills the buffer
 * with black and uploads it. Callers write pixels through Buffer and then call RefreshTexture,
 * which re-uploads the whole buffer. Reading Buffer sets _needsUpdate and RefreshTexture clears
 * it, marking whether the GL copy may be stale.
 */
using System;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;

namespace Ralsalia.JALRENIX.Helpers
{
    public class BitmapTexture : Texture
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        private int[] _textureData;
        private int _textureID = 0;

        public BitmapTexture(int width, int height) : base()
        {
            _textureID = GL.GenTexture();
            Width = width;
            Height = height;
            // One int per pixel in row-major order, Width*Height in all.
            _textureData = new int[Width * Height];
            for (int i = 0; i < _textureData.Length; i++)
                _textureData[i] = Color4.Black.ToArgb();

            // set the texture parameters, which should work in every case, now
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, _textureID);
            // Nearest magnification keeps pixels sharp and blocky when the texture is enlarged on
            // screen.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)OpenTK.Graphics.OpenGL.All.ClampToEdge);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)OpenTK.Graphics.OpenGL.All.ClampToEdge);
            GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (int)All.Modulate);

            // create the texture called ID
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, Width, Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, _textureData);

            GL.Disable(EnableCap.Texture2D);
        }

        public void RefreshTexture()
        {
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, _textureID);
            {
                // Re-specifies the whole image every call rather than updating part of it.
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, Width, Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                    OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, _textureData);
            }
            GL.Disable(EnableCap.Texture2D);
            _needsUpdate = false;
        }

        public override int ID
        {
            get
            {
                return _textureID;
            }
        }

        public override void Dispose()
        {
            GL.DeleteTexture(_textureID);
        }

        public override int[] Buffer
        {
            get
            {
                // Any read marks the buffer dirty, because the caller gets the live array and may
                // write into it.
                _needsUpdate = true;
                return _textureData;
            }
        }
    }
}
