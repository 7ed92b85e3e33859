/*
 * Builds 16×16 opaque white textures. The static constructor fills the shared pixel array once,
 * and each CreateBlankTexture call uploads it into a new Texture2D on the given device.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared.Graphics;

namespace Shared.Graphics
{
    public class BlankTexture
    {
        public const int TextureWidth = 16;
        public const int TextureHeight = 16;
        private static Color[] pixels;

        private BlankTexture()
        {
        }

        static BlankTexture()
        {
            pixels = new Color[TextureWidth * TextureHeight];

            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = Color.White;
            }
        }

        /// <summary>
        /// Each call allocates a new texture for the caller and only reads the shared pixel array.
        /// </summary>
        public static Texture2D CreateBlankTexture(GraphicsDevice graphics)
        {
            Texture2D blankTexture = new Texture2D(graphics, TextureWidth, TextureHeight);
            blankTexture.SetData(pixels);
            return blankTexture;
        }
    }
}
