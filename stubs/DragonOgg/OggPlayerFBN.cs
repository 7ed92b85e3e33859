// Stand-in for DragonOgg's OggPlayerFBN: streams the current OggFile through OpenAL (OpenTK) on a background thread.
using System;
using System.Threading;
using OpenTK.Audio;
using OpenTK.Audio.OpenAL;

namespace DragonOgg
{
    public class OggPlayerFBN : OggPlayer
    {
        readonly AudioContext _audio = new AudioContext();
        readonly int _source = AL.GenSource();
        readonly object _lock = new object();
        OggFile _file;
        Thread _thread;
        volatile bool _playing;
        long _framesDone;

        public void SetCurrentFile(OggFile file)
        {
            _file = file;
        }

        /// <summary>Frames of the buffers already played plus the source's offset into the one playing.</summary>
        public override float AmountPlayed
        {
            get
            {
                lock (_lock)
                {
                    int offset;
                    AL.GetSource(_source, ALGetSourcei.SampleOffset, out offset);
                    return (_framesDone + offset) / (float)_file.Reader.SampleRate;
                }
            }
        }

        public override void Playback_Play()
        {
            _playing = true;
            _thread = new Thread(Stream) { IsBackground = true };
            _thread.Start();
        }

        public override void Playback_Stop()
        {
            _playing = false;
            if (_thread != null) _thread.Join();
            AL.SourceStop(_source);
        }

        void Stream()
        {
            var reader = _file.Reader;
            var format = reader.Channels == 1 ? ALFormat.Mono16 : ALFormat.Stereo16;
            var samples = new float[reader.SampleRate * reader.Channels / 4];
            var pcm = new short[samples.Length];
            var frames = new int[4];
            int[] buffers = AL.GenBuffers(frames.Length);
            Func<int, bool> fill = i =>
            {
                int n = reader.ReadSamples(samples, 0, samples.Length);
                if (n <= 0) return false;
                for (int k = 0; k < n; k++) pcm[k] = (short)(Math.Max(-1f, Math.Min(1f, samples[k])) * short.MaxValue);
                AL.BufferData(buffers[i], format, pcm, n * sizeof(short), reader.SampleRate);
                AL.SourceQueueBuffer(_source, buffers[i]);
                frames[i] = n / reader.Channels;
                return true;
            };
            for (int i = 0; i < buffers.Length && fill(i); i++) { }
            AL.SourcePlay(_source);
            while (_playing)
            {
                int processed, queued;
                AL.GetSource(_source, ALGetSourcei.BuffersProcessed, out processed);
                while (processed-- > 0)
                {
                    lock (_lock)
                    {
                        int i = Array.IndexOf(buffers, AL.SourceUnqueueBuffer(_source));
                        _framesDone += frames[i];
                        fill(i);
                    }
                }
                AL.GetSource(_source, ALGetSourcei.BuffersQueued, out queued);
                if (queued > 0 && AL.GetSourceState(_source) != ALSourceState.Playing)
                    AL.SourcePlay(_source);
                Thread.Sleep(10);
            }
        }

        public override void Dispose()
        {
            _playing = false;
            AL.SourceStop(_source);
            AL.DeleteSource(_source);
            _file.Reader.Dispose();
            _audio.Dispose();
        }
    }
}
