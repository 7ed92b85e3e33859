// Stand-in for SFML.Net 1.6 SFML.Graphics.Font: checks that the font file can be read (LoadingFailedException
// otherwise, as SFML); glyphs are not rasterised (drawing is a no-op).
using System;
using System.IO;

namespace SFML.Graphics
{
    public class Font : IDisposable
    {
        private static Font defaultFont;

        private Font() { }

        public Font(string filename) : this(filename, 30) { }

        public Font(string filename, uint charSize) : this(filename, charSize, null) { }

        public Font(string filename, uint charSize, string charset)
        {
            try
            {
                using (File.OpenRead(filename)) { }
            }
            catch (Exception)
            {
                Console.Error.WriteLine("Failed to load font \"" + filename + "\"");
                throw new LoadingFailedException("font", filename);
            }
        }

        internal static Font DefaultFont { get { return defaultFont ?? (defaultFont = new Font()); } }

        public void Dispose() { }
    }
}
