/*
 * Animates a field of textured star sprites moving along Z. Each star is a Vector4d: X and Y are
 * its screen position, Z its depth and W its speed. Update advances every Z by the elapsed time
 * times the speed. While ProductNewStars is set, it replaces stars that pass depth 3.8. It then
 * draws all the stars as quads within one Begin/End, in order of decreasing Z. The alpha rises
 * with Z, so stars fade in as they advance.
 */
using System;
using System.Linq;
using OpenTK;
using OpenTK.Graphics;
using System.Drawing;
using Ralsalia.JALRENIX.Helpers;
using New = System.Action<Ralsalia.JALRENIX.Helpers.DemoContext>;

namespace Ralsalia.JALRENIX.Fx
{
    using OpenTK.Graphics.OpenGL;

    public class Starfield : BaseFx, IDisposable
    {
        Color4 _col = new Color4();
        Vector4d[] _stars;
        Random _rand;
        /// <summary>
        /// Starts at 0, so the first frame's dt is the whole time since zero.
        /// </summary>
        long _lastT = 0;
        double _starsize;
        int _textureID;
        public bool ProductNewStars { get; set; }
        public Starfield(DemoContext context, string textureFilename, int numberOfStars, double starsize, OpenTK.Graphics.Color4 col)
            : base(context)
        {
            _starsize = starsize;
            _col = col;
            _rand = new Random();
            // numberOfStars of 0 gives an empty field. A negative count makes Enumerable.Range
            // throw.
            _stars = Enumerable.Range(0, numberOfStars).Select((x) => generateStar(_rand)).ToArray();
            _textureID = loadTexture(textureFilename);
            ProductNewStars = true;
        }

        protected static Vector4d generateStar(Random rand)
        {
            Vector4d v = Vector4d.Zero;
            // Rejection sampling: values are redrawn until the XY distance from the centre is at
            // least 0.2, which keeps stars off the middle. Starting from Zero forces at least one
            // draw. X falls in [-2,2) and Y in [-1.125,1.125). Every star starts at Z = -1, with a
            // speed from 0.0005 up to 0.0025 per millisecond.
            while(v.Xy.Length < 0.2)
                v = new Vector4d { X = rand.NextDouble() * 4.0 - 2.0, Y = rand.NextDouble() * 2.25 - 1.125, Z = -1, W = rand.NextDouble() * 0.002 + 0.0005 };

            return v;
        }
       
        public override void Trigger(string eventname)
        {
        }

        public override void Update(long t)
        {
            base.Update(t);
            var dt = t - _lastT;
            _lastT = t;

            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, _textureID);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, new Color4(1f, 1f, 1f, 1f));
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new Color4(1f, 1f, 1f, 1f));
            
            GL.Begin(BeginMode.Quads);

            foreach (var i in Enumerable.Range(0, _stars.Count()))
            {
                // Example: W = 0.001 and dt = 16 ms move Z by 0.016, so going from -1 to 3.8 takes
                // 4800 ms.
                _stars[i].Z += dt * _stars[i].W;
                // With ProductNewStars off, stars keep going past 3.8 and are never replaced, so
                // the field empties out.
                if (ProductNewStars && _stars[i].Z > 3.8)
                {
                    _stars[i] = generateStar(_rand);
                }
            }
            // The sort only orders the drawing; the array itself stays in generation order.
            foreach (var s in _stars.OrderByDescending(s => s.Z))
            {
                drawStar(s.Xyz);
            }

            
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Disable(EnableCap.Texture2D);
        }

        public void drawStar(Vector3d pos)
        {
            // Alpha (1+Z)/4: Z = -1 gives 0, Z = 1 gives 0.5 and Z = 3 gives 1.
            GL.Color4(_col.R, _col.G, _col.B, (1.0f + (float)pos.Z) / 4);
            GL.TexCoord2(0, 0); GL.Vertex3(pos.X - _starsize, pos.Y + _starsize, pos.Z);
            GL.TexCoord2(0, 1); GL.Vertex3(pos.X - _starsize, pos.Y - _starsize, pos.Z);
            GL.TexCoord2(1, 1); GL.Vertex3(pos.X + _starsize, pos.Y - _starsize, pos.Z);
            GL.TexCoord2(1, 0); GL.Vertex3(pos.X + _starsize, pos.Y + _starsize, pos.Z);
        }

        /// <summary>
        /// Uploads the image as a linear-filtered, repeating RGBA texture and leaves it bound, the
        /// same steps as in CopperBars.
        /// </summary>
        public static int loadTexture(string filename)
        {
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
                        

            GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (float)OpenTK.Graphics.OpenGL.All.Modulate);
            
            map.UnlockBits(data);

            return id;
        }

        /// <summary>
        /// Only the GL texture needs releasing; the star array is managed memory.
        /// </summary>
        public void Dispose()
        {
            GL.DeleteTexture(_textureID);
        }
    }
}
