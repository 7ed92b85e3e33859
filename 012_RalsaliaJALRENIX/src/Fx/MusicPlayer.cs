/*
 * Wraps an Ogg player and turns playback position into demo events. Each Update fires every sync
 * mark whose key lies after the previous position and up to the current one. It then moves the
 * window forward using the player's played amount. Play, Stop and Dispose pass straight through to
 * the player.
 */
using System;
using System.Linq;
using Ralsalia.JALRENIX.Helpers;
using DragonOgg;

namespace Ralsalia.JALRENIX.Fx
{
    public class MusicPlayer : BaseFx, IDisposable
    {

        protected OggPlayer _player;
        public int last_music_pos = 0;
        public int music_pos = 0;

        public ISyncmarks _syncmarks = null;

        public MusicPlayer(DemoContext context, OggPlayer player, ISyncmarks marks)
            : base(context)
        {
            _player = player;
            _syncmarks = marks;
        }

        public void Play()
        {
            _player.Playback_Play();
        }

        public void Stop()
        {
            _player.Playback_Stop();
        }

        void _player_StateChanged(object sender, OggPlayerStateChangedArgs e)
        {
            Console.WriteLine("STATE  old: {0}  new: {1}", e.OldState.ToString(), e.NewState.ToString());
        }

        void _player_PlayerMessage(object sender, OggPlayerMessageArgs e)
        {
            Console.WriteLine("MESSAGE  {0}", e.Message.ToString());
        }

        void _player_Tick(object sender, OggPlayerTickArgs e)
        {
            Console.WriteLine("TICK  buffered: {0:0.00}  playback: {1:0.00}", e.BufferedTime, e.PlaybackTime);
        }

        public override void Trigger(string eventname)
        {
        }

        public override void Update(long t)
        {
            // The window is half-open, (last, current], so a mark that sits exactly on a boundary
            // fires once and is not repeated on the next frame.
            foreach (var v in from kv in _syncmarks.Marks
                              where kv.Key > last_music_pos && kv.Key <= music_pos
                              select kv.Value)
                _context.ProcessEvent(v);

            // The position is read after the marks are fired, so a span played during this frame
            // is only checked on the next Update.
            last_music_pos = music_pos;
            // AmountPlayed is scaled by 1000 and truncated to the integer units that the mark keys
            // are compared in.
            music_pos = (int)(_player.AmountPlayed * 1000);

        }

        public void Dispose()
        {
            // Stops playback before releasing the player.
            Stop();
            _player.Dispose();
        }
    }
}
