// Stand-in for SFML.Net 1.6 SFML.Graphics.String2D: keeps its text, font, size and transform and measures the
// text with a plain fixed-proportion glyph advance (no glyphs are rasterised; drawing it is a no-op).
using System;

namespace SFML.Graphics
{
    public class String2D : Drawable
    {
        [Flags]
        public enum Styles { Regular = 0, Bold = 1, Italic = 2, Underlined = 4 }

        private const float AdvanceRatio = 0.55f;   // average glyph advance, in character sizes
        private const float SpaceRatio = 0.3f;

        public String2D() : this(string.Empty) { }
        public String2D(string text) : this(text, Font.DefaultFont) { }
        public String2D(string text, Font font) : this(text, font, 30) { }

        public String2D(string text, Font font, float size)
        {
            Text = text;
            Font = font;
            Size = size;
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public float Size { get; set; }
        public Styles Style { get; set; }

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
