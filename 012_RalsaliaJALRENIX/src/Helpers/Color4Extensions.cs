/*
 * Converts an OpenTK Color4 to a System.Drawing.Color through its packed ARGB integer.
 */
namespace Ralsalia.JALRENIX.Helpers
{
    public static class Color4Extensions
    {
        public static System.Drawing.Color ToColor(this OpenTK.Graphics.Color4 c)
        {
            return System.Drawing.Color.FromArgb(c.ToArgb());
        }
    }
}
