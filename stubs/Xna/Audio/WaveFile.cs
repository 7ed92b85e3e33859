// Stand-in for the in-house XNA port: reads the length of a PCM .wav from its RIFF header (fmt and data chunks),
// for SoundEffect.Duration and Song.Duration.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Audio
{
    internal static class WaveFile
    {
        public static TimeSpan ReadDuration(string path)
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
            {
                if (new string(r.ReadChars(4)) != "RIFF")
                    throw new InvalidDataException(path + " is not a RIFF file");
                r.ReadInt32();
                if (new string(r.ReadChars(4)) != "WAVE")
                    throw new InvalidDataException(path + " is not a WAVE file");
                int byteRate = 0;
                while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
                {
                    string id = new string(r.ReadChars(4));
                    int size = r.ReadInt32();
                    if (id == "fmt ")
                    {
                        r.ReadInt16(); r.ReadInt16(); r.ReadInt32();
                        byteRate = r.ReadInt32();
                        r.BaseStream.Seek(size - 12, SeekOrigin.Current);
                    }
                    else if (id == "data")
                    {
                        if (byteRate <= 0)
                            throw new InvalidDataException(path + ": data before fmt");
                        return TimeSpan.FromSeconds((double)size / byteRate);
                    }
                    else
                        r.BaseStream.Seek(size + (size & 1), SeekOrigin.Current);
                }
                throw new InvalidDataException(path + " has no data chunk");
            }
        }
    }
}
