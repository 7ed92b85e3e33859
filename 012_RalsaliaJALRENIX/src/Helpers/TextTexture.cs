/*
 * Renders a string with GDI+ into a bitmap sized to the measured text. It then uploads the bitmap
 * as a linear-filtered, edge-clamped GL texture. Width and Height give the texture's pixel size,
 * ID returns the GL name and Dispose deletes it. Colour comes from the brush, and the modulate
 * mode lets the current GL colour tint or fade the text further.
 */
using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace Ralsalia.JALRENIX.Helpers
{
    public class TextTexture : Texture
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        private int[] _textureData;

        public override int[] Buffer { get { return _textureData; } }
        private int _textureID = 0;
        public TextTexture(Font f, string text, OpenTK.Graphics.Color4 col) : base()
        {
            _textureID = GL.GenTexture();
            string textToOutput = text;

            // Get the size of the text we'll be rendering.
            Size textSize;
            // A 1x1 bitmap exists only to get a Graphics object that can measure text.
            using (Bitmap tempBitmap = new Bitmap(1, 1))
            using (Graphics tempGraphics = Graphics.FromImage(tempBitmap))
            {
                // ToSize truncates, so a measured 120.7 x 18.4 becomes 120 x 18.
                textSize = tempGraphics.MeasureString(textToOutput, f).ToSize();
                Width = textSize.Width;
                Height = textSize.Height;
            }

            // Create a new image, and draw the actual text onto it. There may be better ways of doing this,
            // but you can't have everything. Why anti-alaising has to be such a pain is beyond me.
            using (Bitmap textBitmap = new Bitmap(Width, Height))
            {
                using (Graphics gfx = Graphics.FromImage(textBitmap))
                {
                    // A transparent background leaves alpha only where glyphs are drawn.
                    gfx.Clear(Color.Transparent);
                    gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    // The text is drawn from the top-left corner in the given colour.
                    gfx.DrawString(textToOutput, f, new SolidBrush(col.ToColor()), 0, 0);
                }

                System.Drawing.Imaging.BitmapData data = textBitmap.LockBits(
                    new Rectangle(0, 0, textBitmap.Width, textBitmap.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadOnly,
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                _textureData = new int[Width * Height];


                // create the texture called ID
                GL.BindTexture(TextureTarget.Texture2D, ID);

                // set the texture parameters, which should work in every case, now
                GL.Enable(EnableCap.Texture2D);
                GL.BindTexture(TextureTarget.Texture2D, _textureID);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)All.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)All.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)OpenTK.Graphics.OpenGL.All.ClampToEdge);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)OpenTK.Graphics.OpenGL.All.ClampToEdge);
                GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (int)All.Modulate);

                // Uploads straight from the locked bitmap memory, so this must come before
                // UnlockBits. Format32bppArgb lays the bytes out as B,G,R,A, matching Bgra.
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, Width, Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                    OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, data.Scan0);
                // unlock the buffer again
                textBitmap.UnlockBits(data);
                data = null;
                GL.Disable(EnableCap.Texture2D);
            }
        }


        /// <summary>
        /// The bitmaps were already disposed by their using blocks, so only the GL texture is left
        /// to release.
        /// </summary>
        public override void Dispose()
        {
            GL.DeleteTexture(ID);
        }

        public override int ID
        {
            get { return _textureID; }
        }
    }
}
