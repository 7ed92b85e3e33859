/*
 * Fills a 640x480 BitmapTexture with yellow once and uploads it. Drawing each frame is left to the
 * base class's Update.
 */
using System;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
    public class TextureTester : Base2DFx
    {
        public TextureTester(DemoContext context) : base(context, new BitmapTexture(640,480))
        {
            // fill the texture with bright yellow
            var d = Texture.Buffer;
            var col = OpenTK.Graphics.Color4.Yellow.ToArgb();
            for (int y = 0; y < Texture.Height; y++)
                for (int x = 0; x < Texture.Width; x++)
                    d[y * Texture.Width + x] = col;
            Texture.RefreshTexture();
        }

        public override void Update(long t)
        {
            base.Update(t);
        }
        public override void Trigger(string eventname)
        {
        }

    }
}
