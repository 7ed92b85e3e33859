// Stand-in for SFML.Net 1.6 SFML.Graphics.Sprite: keeps its image, sub-rectangle and transform; its size follows
// SFML 1.6 (sub-rectangle times scale). Drawing it is a no-op.
namespace SFML.Graphics
{
    public class Sprite : Drawable
    {
        private Image image;
        private IntRect subRect;

        public Sprite() { }

        public Sprite(Image image)
        {
            Image = image;
        }

        public Image Image
        {
            get { return image; }
            set
            {
                // As in SFML 1.6, the first image (or one of another size) resets the sub-rectangle to the whole image.
                if (value != null && (image == null || subRect.Width == 0 || subRect.Height == 0))
                    subRect = new IntRect(0, 0, (int)value.Width, (int)value.Height);
                image = value;
            }
        }

        public IntRect SubRect { get { return subRect; } set { subRect = value; } }

        /// <summary>Shown width (sub-rectangle times scale); setting it scales the sprite, as in SFML 1.6.</summary>
        public float Width
        {
            get { return subRect.Width * System.Math.Abs(Scale.X); }
            set { if (subRect.Width != 0) Scale = new Vector2(value / subRect.Width, Scale.Y); }
        }

        public float Height
        {
            get { return subRect.Height * System.Math.Abs(Scale.Y); }
            set { if (subRect.Height != 0) Scale = new Vector2(Scale.X, value / subRect.Height); }
        }
    }
}
