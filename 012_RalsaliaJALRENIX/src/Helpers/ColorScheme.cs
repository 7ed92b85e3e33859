using System;
using System.Linq;
using OpenTK.Graphics;

namespace Ralsalia.JALRENIX.Helpers
{
    /// <summary>
    /// A palette of count + 1 ARGB pixel values running evenly through the given colours, a string of
    /// 'AARRGGBB' hex values separated by spaces.
    /// </summary>
    public class ColorScheme
    {
        int[] _pixvalues;
        public int Count { get { return _pixvalues.Length - 1; } }

        public ColorScheme(string values, int count)
        {
            var stops = values.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => Convert.ToUInt32(v, 16))
                .Select(c => new Color4((byte)(c >> 16), (byte)(c >> 8), (byte)c, (byte)(c >> 24))).ToArray();
            _pixvalues = new int[count + 1];
            for (int i = 0; i <= count; i++)
            {
                double p = (double)i * (stops.Length - 1) / count;
                int s = Math.Min((int)p, stops.Length - 2);
                float f = (float)(p - s);
                Color4 a = stops[s], b = stops[s + 1];
                _pixvalues[i] = new Color4(a.R + (b.R - a.R) * f, a.G + (b.G - a.G) * f, a.B + (b.B - a.B) * f, a.A + (b.A - a.A) * f).ToArgb();
            }
        }

        public int[] ToPixvalues()
        {
            return _pixvalues;
        }
    }
}
