// Stand-in for DragonOgg's OggPlayer (the player base class) and the event argument types its events carry.
using System;

namespace DragonOgg
{
    public abstract class OggPlayer : IDisposable
    {
        /// <summary>Seconds of the current file played so far.</summary>
        public abstract float AmountPlayed { get; }
        public abstract void Playback_Play();
        public abstract void Playback_Stop();
        public abstract void Dispose();
    }

    public enum OggPlayerStatus { Stopped, Playing }

    public class OggPlayerStateChangedArgs : EventArgs
    {
        public OggPlayerStatus OldState, NewState;
    }

    public class OggPlayerMessageArgs : EventArgs
    {
        public string Message;
    }

    public class OggPlayerTickArgs : EventArgs
    {
        public float BufferedTime, PlaybackTime;
    }
}
