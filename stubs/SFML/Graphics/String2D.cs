// Stand-in for SFML.Net 1.6 SFML.Graphics.String2D: keeps its text, font, size and transform and measures the
// text with a plain fixed-proportion glyph advance (no glyphs are rasterised; drawing it is a no-op).

namespace SFML.Graphics
{
    public class String2D : Drawable
    {
        private const float AdvanceRatio = 0.55f;   // average glyph advance, in character sizes
        private const float SpaceRatio = 0.3f;

        public String2D()
        {
            Text = string.Empty;
            Font = Font.DefaultFont;
        }

        public string Text { get; set; }
        public Font Font { get; set; }

        /// <summary>Character size in pixels (SFML 1.6's default: 30).</summary>
        private float Size { get { return 30f; } }

        private float Advance(char c)
        {
            if (c == ' ') return Size * SpaceRatio;
            if (c == '\t') return Size * SpaceRatio * 4;
            return Size * AdvanceRatio;
        }

        /// <summary>SFML 1.6: position of the index-th character, relative to the string (no transform).</summary>
        public Vector2 GetCharacterPos(uint index)
        {
            string text = Text ?? string.Empty;
            float x = 0, y = 0;
            for (int i = 0; i < index && i < text.Length; i++)
            {
                if (text[i] == '\n') { x = 0; y += Size; }
                else x += Advance(text[i]);
            }
            return new Vector2(x, y);
        }

        /// <summary>SFML 1.6: bounding rectangle of the text in global coordinates.</summary>
        public FloatRect GetRect()
        {
            string text = Text ?? string.Empty;
            float width = 0, line = 0, height = text.Length > 0 ? Size : 0;
            foreach (char c in text)
            {
                if (c == '\n') { line = 0; height += Size; }
                else { line += Advance(c); if (line > width) width = line; }
            }
            Vector2 topLeft = TransformToGlobal(new Vector2(0, 0));
            Vector2 bottomRight = TransformToGlobal(new Vector2(width, height));
            return new FloatRect(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }
    }
}
