// Stand-in for SFML.Net 1.6 SFML.Audio (Sound, SoundBuffer, Music, SoundStatus): silent. Buffers and music
// check their file (LoadingFailedException otherwise, as SFML) and read its length (WAV/Ogg headers); a
// playing sound or music keeps its status and volume and stops after that length unless it loops.
using System;
using System.Diagnostics;
using System.IO;

namespace SFML.Audio
{
    public enum SoundStatus { Stopped, Paused, Playing }

    internal static class AudioFile
    {
        /// <summary>Length in seconds of a WAV or Ogg Vorbis file (0 if the header doesn't tell).</summary>
        public static float GetDuration(byte[] data)
        {
            try
            {
                if (data.Length > 44 && data[0] == 'R' && data[1] == 'I' && data[2] == 'F' && data[3] == 'F')
                {
                    int byteRate = 0, pos = 12;
                    while (pos + 8 <= data.Length)
                    {
                        string id = System.Text.Encoding.ASCII.GetString(data, pos, 4);
                        int size = BitConverter.ToInt32(data, pos + 4);
                        if (id == "fmt ") byteRate = BitConverter.ToInt32(data, pos + 16);
                        if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0f;
                        pos += 8 + size + (size & 1);
                    }
                }
                else if (data.Length > 58 && data[0] == 'O' && data[1] == 'g' && data[2] == 'g' && data[3] == 'S')
                {
                    // Vorbis identification header: sample rate at offset 12 of the packet (page header is 28 bytes here).
                    int rate = BitConverter.ToInt32(data, 28 + 12);
                    for (int i = data.Length - 14; i >= 0; i--)
                    {
                        if (data[i] == 'O' && data[i + 1] == 'g' && data[i + 2] == 'g' && data[i + 3] == 'S')
                        {
                            long granule = BitConverter.ToInt64(data, i + 6);
                            return rate > 0 && granule > 0 ? (float)granule / rate : 0f;
                        }
                    }
                }
            }
            catch (Exception) { }
            return 0f;
        }

        public static byte[] Read(string filename, string what)
        {
            try { return File.ReadAllBytes(filename); }
            catch (Exception)
            {
                Console.Error.WriteLine("Failed to load " + what + " \"" + filename + "\"");
                throw new LoadingFailedException(what, filename);
            }
        }
    }

    /// <summary>Play/stop state and volume shared by Sound and Music; time runs while playing.</summary>
    public abstract class SoundSource : IDisposable
    {
        private SoundStatus status = SoundStatus.Stopped;
        private readonly Stopwatch played = new Stopwatch();
        private float volume = 100f;

        protected abstract float Length { get; }

        public bool Loop { get; set; }
        public float Pitch { get; set; } = 1f;
        public float Volume { get { return volume; } set { volume = Math.Max(0f, Math.Min(100f, value)); } }

        public SoundStatus Status
        {
            get
            {
                float pitch = Pitch > 0 ? Pitch : 1f;
                if (status == SoundStatus.Playing && !Loop && played.Elapsed.TotalSeconds * pitch >= Length)
                {
                    status = SoundStatus.Stopped;
                    played.Reset();
                }
                return status;
            }
        }

        public void Play()
        {
            played.Reset();
            played.Start();
            status = SoundStatus.Playing;
        }

        public void Stop()
        {
            played.Reset();
            status = SoundStatus.Stopped;
        }

        public virtual void Dispose() { Stop(); }
    }

    public class SoundBuffer : IDisposable
    {
        private readonly float duration;

        public SoundBuffer(string filename)
        {
            duration = AudioFile.GetDuration(AudioFile.Read(filename, "sound buffer"));
        }

        /// <summary>Length in seconds.</summary>
        internal float Duration { get { return duration; } }

        public void Dispose() { }
    }

    public class Sound : SoundSource
    {
        private SoundBuffer buffer;

        public Sound() { }
        public Sound(SoundBuffer buffer) { this.buffer = buffer; }

        public SoundBuffer SoundBuffer { get { return buffer; } set { Stop(); buffer = value; } }

        protected override float Length { get { return buffer != null ? buffer.Duration : 0f; } }
    }

    public class Music : SoundSource
    {
        private readonly float duration;

        public Music(string filename)
        {
            duration = AudioFile.GetDuration(AudioFile.Read(filename, "music"));
        }

        /// <summary>Length in seconds.</summary>
        internal float Duration { get { return duration; } }

        protected override float Length { get { return duration; } }
    }
}
