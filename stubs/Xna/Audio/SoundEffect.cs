// Stand-in for the in-house XNA port: SoundEffect and SoundEffectInstance. Silent: they keep their state (playing
// until the sound's length has passed, then stopped), volume, pitch and pan.
using System;
using System.Diagnostics;

namespace Microsoft.Xna.Framework.Audio
{
    public enum SoundState
    {
        Playing = 0,
        Stopped = 2,
    }

    public class SoundEffect : IDisposable
    {
        internal SoundEffect(string name, TimeSpan duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public TimeSpan Duration { get; private set; }
        public SoundEffectInstance CreateInstance() { return new SoundEffectInstance(this); }

        /// <summary>Fire and forget, as XNA; true when the sound was started.</summary>
        public bool Play(float volume, float pitch, float pan)
        {
            SoundEffectInstance instance = CreateInstance();
            instance.Volume = volume; instance.Pitch = pitch; instance.Pan = pan;
            instance.Play();
            // Always true in this stub, where XNA returns false when too many sounds are already
            // playing.
            return true;
        }

        public void Dispose() { }
    }

    public class SoundEffectInstance : IDisposable
    {
        readonly SoundEffect effect;
        readonly Stopwatch played = new Stopwatch();
        SoundState state = SoundState.Stopped;

        internal SoundEffectInstance(SoundEffect effect)
        {
            this.effect = effect;
            Volume = 1f;
        }

        public float Volume { get; set; }
        public float Pitch { get; set; }
        public float Pan { get; set; }

        public SoundState State
        {
            get
            {
                if (state == SoundState.Playing && played.Elapsed >= effect.Duration)
                    Stop();
                return state;
            }
        }

        public void Play()
        {
            if (State == SoundState.Playing)
                return;
            played.Restart();
            state = SoundState.Playing;
        }

        public void Stop()
        {
            played.Reset();
            state = SoundState.Stopped;
        }

        public void Dispose() { Stop(); }
    }
}
