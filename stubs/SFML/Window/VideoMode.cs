// Stand-in for SFML.Net 1.6 SFML.Window.VideoMode / Styles: video modes read from the X display through
// OpenTK's DisplayDevice (desktop mode, the list of fullscreen modes, largest first).
using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;

namespace SFML.Window
{
    [Flags]
    public enum Styles { None = 0, Titlebar = 1, Resize = 2, Close = 4, Fullscreen = 8 }

    public struct VideoMode
    {
        public uint Width, Height, BitsPerPixel;

        public VideoMode(uint width, uint height, uint bpp) { Width = width; Height = height; BitsPerPixel = bpp; }

        private static List<VideoMode> modes;

        private static List<VideoMode> Modes
        {
            get
            {
                if (modes == null)
                {
                    Window.InitToolkit();
                    var device = DisplayDevice.Default;
                    var list = new List<VideoMode>();
                    if (device != null)
                        foreach (var r in device.AvailableResolutions)
                            list.Add(new VideoMode((uint)r.Width, (uint)r.Height, (uint)r.BitsPerPixel));
                    if (device != null && list.Count == 0)
                        list.Add(DesktopMode);
                    modes = list.Distinct()
                        .OrderByDescending(m => m.BitsPerPixel).ThenByDescending(m => m.Width).ThenByDescending(m => m.Height)
                        .ToList();
                }
                return modes;
            }
        }

        /// <summary>True if this is one of the modes the display supports in fullscreen.</summary>
        public bool IsValid()
        {
            var self = this;
            return Modes.Any(m => m.Width == self.Width && m.Height == self.Height && m.BitsPerPixel == self.BitsPerPixel);
        }

        public static uint ModesCount { get { return (uint)Modes.Count; } }

        /// <summary>
        /// An index past the end of the list throws ArgumentOutOfRangeException here. SFML 1.6
        /// returns a mode of 0 by 0 at 0 bits per pixel instead.
        /// </summary>
        public static VideoMode GetMode(uint index) { return Modes[(int)index]; }

        public static VideoMode DesktopMode
        {
            get
            {
                Window.InitToolkit();
                var device = DisplayDevice.Default;
                if (device == null)
                    return new VideoMode(0, 0, 0);
                int bpp = device.BitsPerPixel >= 24 ? 32 : device.BitsPerPixel;
                return new VideoMode((uint)device.Width, (uint)device.Height, (uint)bpp);
            }
        }
    }
}
