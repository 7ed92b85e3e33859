using System.Security.Permissions;
#if WINDOWS
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
#endif

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Represents a 2D object.
    /// </summary>
    /// <remarks>
    /// Instances of this class are immutable.
    /// </remarks>
    internal class Sprite
    {
        #region Private Fields
        Texture2D texture;
        
        /// <summary>
        /// Gets the location where the sprite is to be drawn in pixels.
        /// </summary>
        Rectangle destinationRectangle;

        /// <summary>
        /// Gets the sprite sheet region of the sprite.
        /// </summary>
        Rectangle sourceRectangle;

        /// <summary>
        /// Gets the color of the sprite to be drawn with.
        /// </summary>
        Color color;

        /// <summary>
        /// Gets the rotation of the sprite to be drawn with in radians.
        /// </summary>
        float rotation;

        /// <summary>
        /// Gets the origin offset of the sprite to be drawn with.
        /// </summary>
        Vector2 origin;

        /// <summary>
        /// Gets the effects of the sprite to be drawn with.
        /// </summary>
        SpriteEffects effects;

        /// <summary>
        /// Gets the layer depth of the sprite to be drawn with.
        /// </summary>
        float layerDepth;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the sprite sheet.
        /// </summary>
        public Texture2D Texture { get { return texture; } }

        /// <summary>
        /// Gets the sprite sheet region of the sprite.
        /// </summary>
        public Rectangle SourceRectangle { get { return sourceRectangle; } }

        /// <summary>
        /// Gets the location where the sprite is to be drawn in pixels.
        /// </summary>
        public Rectangle DestinationRectangle { get { return destinationRectangle; } }

        /// <summary>
        /// Gets the color of the sprite to be drawn with.
        /// </summary>
        public Color Color { get { return color; } }

        /// <summary>
        /// Gets the rotation of the sprite to be drawn with in radians.
        /// </summary>
        public float Rotation { get { return rotation; } }

        /// <summary>
        /// Gets the origin offset of the sprite to be drawn with.
        /// </summary>
        public Vector2 Origin { get { return origin; } }

        /// <summary>
        /// Gets the effects of the sprite to be drawn with.
        /// </summary>
        public SpriteEffects Effects { get { return effects; } }

        /// <summary>
        /// Gets the layer depth of the sprite to be drawn with.
        /// </summary>
        public float LayerDepth { get { return layerDepth; } }
        #endregion

        public Sprite(Texture2D texture,
            Rectangle sourceRectangle,
            Rectangle destinationRectangle,
            Color color,
            float rotation,
            Vector2 origin,
            SpriteEffects effects,
            float layerDepth)
        {
            this.texture = texture;
            this.sourceRectangle = sourceRectangle;
            this.destinationRectangle = destinationRectangle;
            this.color = color;
            this.rotation = rotation;
            this.origin = origin;
            this.effects = effects;
            this.layerDepth = layerDepth;
        }
    }
}
