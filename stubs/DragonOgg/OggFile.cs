// Stand-in for DragonOgg's OggFile (an Ogg Vorbis file opened by name), decoded with NVorbis.
using NVorbis;

namespace DragonOgg
{
    public class OggFile
    {
        internal VorbisReader Reader;

        public OggFile(string filename)
        {
            Reader = new VorbisReader(filename);
        }
    }
}
