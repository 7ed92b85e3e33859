// Stand-in for the in-house XNA port: SpriteFont, the sizes of a font (per-character advance, line spacing, spacing)
// that MeasureString adds up as XNA does. Built by ContentManager from a .spritefont description.
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Xna.Framework.Graphics
{
    public sealed class SpriteFont
    {
        readonly Dictionary<char, float> advances;

        internal SpriteFont(Dictionary<char, float> advances, int lineSpacing, float spacing, char? defaultCharacter)
        {
            this.advances = advances;
            LineSpacing = lineSpacing;
            Spacing = spacing;
            DefaultCharacter = defaultCharacter;
        }

        internal int LineSpacing { get; private set; }
        internal float Spacing { get; private set; }
        internal char? DefaultCharacter { get; private set; }

        public Vector2 MeasureString(string text) { return Measure(text); }

        public Vector2 MeasureString(StringBuilder text) { return Measure(text.ToString()); }

        /// <summary>Widest line by the number of lines; characters outside the font count as the default one (or '?').</summary>
        Vector2 Measure(string text)
        {
            if (text.Length == 0)
                return Vector2.Zero;
            float width = 0f, lineWidth = 0f;
            int lines = 1;
            bool lineStart = true;
            foreach (char c in text)
            {
                if (c == '\r')
                    continue;
                if (c == '\n')
                {
                    lines++;
                    lineWidth = 0f;
                    lineStart = true;
                    continue;
                }
                if (!lineStart)
                    lineWidth += Spacing;
                lineWidth += Advance(c);
                lineStart = false;
                if (lineWidth > width)
                    width = lineWidth;
            }
            return new Vector2(width, lines * LineSpacing);
        }

        float Advance(char c)
        {
            float a;
            if (advances.TryGetValue(c, out a))
                return a;
            if (DefaultCharacter.HasValue && advances.TryGetValue(DefaultCharacter.Value, out a))
                return a;
            return advances.TryGetValue('?', out a) ? a : LineSpacing * 0.5f;
        }
    }
}
