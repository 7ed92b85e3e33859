// Stand-in for the in-house XNA port: Microsoft.Xna.Framework.Media (Song, MediaState, MediaPlayer). Silent, with the
// player's state: a song plays for its Duration, then restarts (IsRepeating) or stops; MediaStateChanged is a plain
// EventHandler (the port's form), raised on the game's thread when the state changes.
using System;
using System.Diagnostics;

namespace Microsoft.Xna.Framework.Media
{
    public enum MediaState
    {
        Stopped = 0,
        Playing = 1,
    }

    public sealed class Song : IDisposable
    {
        internal Song(string name, TimeSpan duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public TimeSpan Duration { get; private set; }
        public void Dispose() { }
    }

    public static class MediaPlayer
    {
        static readonly Stopwatch position = new Stopwatch();
        static MediaState state = MediaState.Stopped;
        static float volume = 1f;

        public static event EventHandler MediaStateChanged;

        public static MediaState State { get { return state; } }
        static Song song;
        public static bool IsRepeating { get; set; }
        /// <summary>Always true: no other music player takes over here.</summary>
        public static bool GameHasControl { get { return true; } }

        public static float Volume
        {
            get { return volume; }
            set { volume = MathHelper.Clamp(value, 0f, 1f); }
        }

        public static void Play(Song song)
        {
            MediaPlayer.song = song;
            position.Reset();
            position.Start();
            SetState(MediaState.Playing);
        }

        public static void Stop()
        {
            position.Reset();
            SetState(MediaState.Stopped);
        }

        /// <summary>Called by the game loop once per frame: ends or repeats a song whose Duration has passed.</summary>
        internal static void Update()
        {
            if (state != MediaState.Playing || song == null || position.Elapsed < song.Duration)
                return;
            if (IsRepeating)
            {
                position.Reset();
                position.Start();
            }
            else
                Stop();
        }

        static void SetState(MediaState newState)
        {
            if (state == newState)
                return;
            state = newState;
            EventHandler handler = MediaStateChanged;
            if (handler != null)
                handler(null, EventArgs.Empty);
        }
    }
}
