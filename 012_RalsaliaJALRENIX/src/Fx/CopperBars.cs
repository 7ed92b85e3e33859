/*
 * Draws one horizontal textured bar, tinted by a colour, that bobs up and down around its rest
 * position as time advances. The constructor loads the image into a GL texture once. Each Update
 * records the first time it sees, sets the material colours and draws the quad at a sine offset.
 * The delay shifts the phase, so bars built with different delays move out of step.
 */
using System;
using System.Drawing;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
    public class CopperBars : BaseFx
    {
        int _textureID;
        /// <summary>
        /// -1 marks "not started": the first Update stores its time, so the motion is measured from
        /// then and not from time zero.
        /// </summary>
        long _starttime = -1;
        double _height;
        long _delay = 0;
        Color4 _col;
        public CopperBars(DemoContext context, double height, Color4 col, long delay)
            : base(context)
        {
            _textureID = loadTexture("stuff/copper.png");
            // Kept as a half height because drawBar extends the quad this far above and below its
            // centre.
            _height = height/2;
            _col = col;
            _delay = delay;
        }

        public override void Trigger(string eventname)
        {
        }

        public override void Update(long t)
        {
            if (_starttime < 0)
                _starttime = t;

            base.Update(t);
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, _textureID);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, _col);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, _col);
            // The sine argument grows by 1 every 100 ms, so one full swing takes about 628 ms,
            // with an amplitude of 0.1. Example: with delay 0, 157 ms after start gives
            // sin(1.57)/10 ≈ 0.1, the top of the swing.
            var offset = Math.Sin((t + _delay - _starttime) / 100.0) / 10;
            drawBar(offset);
            GL.Disable(EnableCap.Texture2D);
        }
        public void drawBar(double ypos)
        {
            GL.Begin(BeginMode.Quads);
            GL.Color4(_col);
            // The quad runs from x -10 to 10, and the texture coordinates stretch the image once
            // across the bar.
            GL.TexCoord2(0, 0); GL.Vertex3(-10, ypos + _height, 0);
            GL.TexCoord2(0, 1); GL.Vertex3(-10, ypos - _height, 0);
            GL.TexCoord2(1, 1); GL.Vertex3(10, ypos - _height, 0);
            GL.TexCoord2(1, 0); GL.Vertex3(10, ypos + _height, 0);
            GL.End();
        }

        public static int loadTexture(string filename)
        {
            // Locking as 32bpp ARGB puts the bytes in memory as B,G,R,A on little-endian machines,
            // which is why the upload below says Bgra. The new texture is left bound when the
            // method returns.
            Bitmap map = new Bitmap(filename);

            System.Drawing.Imaging.BitmapData data = map.LockBits(new Rectangle(0, 0, map.Width, map.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            int id;
            GL.GenTextures(1, out id);

            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.TexImage2D(TextureTarget.Texture2D, 0,
                PixelInternalFormat.Rgba, data.Width, data.Height, 0,
                OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);

            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureMagFilter, (float)TextureMagFilter.Linear);

            GL.TexParameter(TextureTarget.Texture2D,
                TextureParameterName.TextureMinFilter, (float)TextureMagFilter.Linear);

            GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureWrapS, (float)TextureWrapMode.Repeat);

            GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureWrapT, (float)TextureWrapMode.Repeat);


            // Modulate multiplies each texel by the current colour, which is what lets _col tint
            // the bar.
            GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (float)OpenTK.Graphics.OpenGL.All.Modulate);

            map.UnlockBits(data);

            return id;
        }
    }
}
