/*
 * Keeps one shared solid-white texture built by CreatePlainTexture, 16 by 16 by default;
 * PlainTexture returns null until it is created.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared.Graphics
{
    public class PlainColorTexture
    {
        private static Texture2D plainTexture;

        public static Texture2D PlainTexture
        {
            get { return plainTexture; }
        }

        public static void CreatePlainTexture(GraphicsDevice graphics)
        {
            CreatePlainTexture(graphics, 16, 16);
        }

        public static void CreatePlainTexture(GraphicsDevice graphics, int width, int height)
        {
            plainTexture = new Texture2D(graphics, width, height);
            // One white texel per pixel: 16 by 16 fills 256 entries.
            Color[] data = new Color[width * height];
            for (int i = 0; i < data.Length; ++i)
                data[i] = Color.White;
            plainTexture.SetData(data);
        }
    }
}
