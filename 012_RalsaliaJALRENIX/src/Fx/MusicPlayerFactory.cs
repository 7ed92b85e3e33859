/*
 * Builds a MusicPlayer for one Ogg file. It creates the player, loads the file into it and pairs
 * it with a new Syncmarks set for the sync events.
 */
using DragonOgg;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
    public class MusicPlayerFactory
    {
        public static MusicPlayer Create(DemoContext context, string filename)
        {
            OggPlayerFBN player = new OggPlayerFBN();
            OggFile file = new OggFile(filename);
            player.SetCurrentFile(file);
            Syncmarks marks = new Syncmarks();
            return new MusicPlayer(context, player, marks);
        }
    }
}
