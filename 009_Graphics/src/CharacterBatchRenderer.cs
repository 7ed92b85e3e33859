/*
 * Keeps the graphics device passed in at construction, with a fixed buffer size and a nested
 * record of per-draw settings.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Graphics
{
    public class CharacterBatchRenderer
    {
        public const int BufferSize = 1024;

        /// <summary>
        /// Groups one draw's texture, its enable flag, its diffuse color and its transform.
        /// </summary>
        public class BatchInfo
        {
            public bool textureEnabled;
            public Texture texture;
	        public Vector3 diffuseColor;	
            public Matrix transform;
        }
    
        GraphicsDevice graphics;

        public CharacterBatchRenderer(GraphicsDevice graphics)
        {
            this.graphics = graphics;
        }
    }
}
