// Stand-in for the in-house XNA port: decodes a .png/.jpg into a Texture2D's pixels with System.Drawing (libgdiplus on
// Mono). Pixels are kept as in the file (not premultiplied), rows from the top.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    internal static class ImageLoader
    {
        public static Texture2D Load(GraphicsDevice device, string path)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
                using (Bitmap bitmap = new Bitmap(stream))
                {
                    int w = bitmap.Width, h = bitmap.Height;
                    BitmapData bits = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    int[] argb = new int[w * h];
                    for (int y = 0; y < h; y++)
                        Marshal.Copy(bits.Scan0 + y * bits.Stride, argb, y * w, w);
                    bitmap.UnlockBits(bits);

                    Color[] pixels = new Color[w * h];
                    for (int i = 0; i < pixels.Length; i++)
                    {
                        int p = argb[i];
                        // Colours stay straight alpha here, unlike XNA's default texture
                        // processor, which premultiplies alpha.
                        pixels[i] = new Color((p >> 16) & 0xFF, (p >> 8) & 0xFF, p & 0xFF, (p >> 24) & 0xFF);
                    }
                    Texture2D texture = new Texture2D(device, w, h);
                    texture.SetData(pixels);
                    return texture;
                }
            }
            catch (Exception ex)
            {
                throw new ContentLoadException("Error loading \"" + path + "\": " + ex.Message, ex);
            }
        }
    }
}
