// Stand-in for SFML.Net 1.6 SFML.Graphics.Image: reads a PNG/JPG/BMP file (System.Drawing) into RGBA pixels,
// throws LoadingFailedException for a file that can't be read (as SFML does), and binds them as a GL texture
// on the window's context.
using System;
using System.IO;
using OpenTK.Graphics.OpenGL;

namespace SFML.Graphics
{
    public class Image : IDisposable
    {
        private byte[] pixels;
        private uint width, height;
        private bool smooth = true;
        private int texture;
        private int textureContext = -1;
        private bool dirty = true;

        public Image(string filename)
        {
            try
            {
                // System.Drawing cannot read TGA, DDS or PSD files, which SFML 1.6 loads, so such
                // a file throws LoadingFailedException here.
                using (var stream = File.OpenRead(filename))
                using (var bmp = new System.Drawing.Bitmap(stream))
                {
                    width = (uint)bmp.Width; height = (uint)bmp.Height;
                    var data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                        System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    var bgra = new byte[data.Stride * bmp.Height];
                    System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bgra, 0, bgra.Length);
                    bmp.UnlockBits(data);
                    pixels = new byte[width * height * 4];
                    for (int y = 0; y < bmp.Height; y++)
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            int s = y * data.Stride + x * 4, d = (y * bmp.Width + x) * 4;
                            pixels[d] = bgra[s + 2]; pixels[d + 1] = bgra[s + 1]; pixels[d + 2] = bgra[s]; pixels[d + 3] = bgra[s + 3];
                        }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine("Failed to load image \"" + filename + "\"");
                throw new LoadingFailedException("image", filename);
            }
        }

        public uint Width { get { return width; } }
        public uint Height { get { return height; } }

        /// <summary>RGBA, row by row (a copy, as in SFML.Net).</summary>
        public byte[] Pixels { get { return (byte[])pixels.Clone(); } }

        public bool Smooth { get { return smooth; } set { smooth = value; dirty = true; } }

        /// <summary>Makes this image the current GL texture, uploading it to the current context if needed.</summary>
        public void Bind()
        {
            int ctx = SFML.Window.Window.CurrentContextId;
            if (ctx < 0)
                return;
            if (textureContext != ctx)
            {
                texture = GL.GenTexture();
                textureContext = ctx;
                dirty = true;
            }
            GL.BindTexture(TextureTarget.Texture2D, texture);
            if (dirty)
            {
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, (int)width, (int)height, 0,
                    OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, pixels);
                int filter = (int)(smooth ? TextureMinFilter.Linear : TextureMinFilter.Nearest);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, filter);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, filter);
                dirty = false;
            }
        }

        public void Dispose()
        {
            if (textureContext >= 0 && textureContext == SFML.Window.Window.CurrentContextId)
                GL.DeleteTexture(texture);
            textureContext = -1;
        }
    }
}
