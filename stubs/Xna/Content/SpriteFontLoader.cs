// Stand-in for the in-house XNA port: builds a SpriteFont from an XNA font description (.spritefont XML) the way the
// XNA font processor sizes it: the named font (or the system's fallback family) at Size points, 96 dpi, each
// character's advance measured with System.Drawing; Spacing is added between characters. Only sizes are kept
// (drawing is a no-op). Without a usable System.Drawing, advances fall back to 0.6 em.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    internal static class SpriteFontLoader
    {
        public static SpriteFont Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(path);
            }
            catch (Exception ex)
            {
                throw new ContentLoadException("Error loading \"" + path + "\": " + ex.Message, ex);
            }
            string fontName = Text(doc, "FontName", "Arial");
            float size = float.Parse(Text(doc, "Size", "12"), CultureInfo.InvariantCulture);
            float spacing = float.Parse(Text(doc, "Spacing", "0"), CultureInfo.InvariantCulture);
            string style = Text(doc, "Style", "Regular");
            string defaultChar = Text(doc, "DefaultCharacter", null);

            List<char> chars = new List<char>();
            XmlNodeList regions = doc.GetElementsByTagName("CharacterRegion");
            foreach (XmlNode region in regions)
            {
                char start = region["Start"].InnerText[0], end = region["End"].InnerText[0];
                for (int c = start; c <= end; c++)
                    chars.Add((char)c);
            }
            if (regions.Count == 0)
                for (int c = 32; c <= 126; c++)
                    chars.Add((char)c);

            Dictionary<char, float> advances = new Dictionary<char, float>();
            float pixelSize = size * 96f / 72f;
            int lineSpacing;
            try
            {
                FontStyle fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), style.Replace(" ", "").Replace(",", ", "), true);
                // An unknown FontName silently gets the system's fallback family here, whereas the
                // XNA font processor fails the content build.
                using (Bitmap bitmap = new Bitmap(1, 1))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                using (Font font = new Font(fontName, pixelSize, fontStyle, GraphicsUnit.Pixel))
                using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
                {
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                    foreach (char c in chars)
                        advances[c] = g.MeasureString(c.ToString(), font, PointF.Empty, format).Width;
                    lineSpacing = (int)Math.Ceiling(font.GetHeight(96f));
                }
            }
            catch (Exception)
            {
                foreach (char c in chars)
                    advances[c] = pixelSize * 0.6f;
                lineSpacing = (int)Math.Ceiling(pixelSize * 1.2f);
            }
            char? defaultCharacter = string.IsNullOrEmpty(defaultChar) ? (char?)null : defaultChar[0];
            return new SpriteFont(advances, lineSpacing, spacing, defaultCharacter);
        }

        static string Text(XmlDocument doc, string tag, string fallback)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(tag);
            return nodes.Count > 0 && nodes[0].InnerText.Trim().Length > 0 ? nodes[0].InnerText.Trim() : fallback;
        }
    }
}
