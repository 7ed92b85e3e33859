using SFML.Audio;

namespace TalnoNo
{
    internal class MusicCue
    {
        // private constants
        private const string MUSICFOLDER = "music";
        /// <summary>
        /// Rate handed to Helpers.Transition, so the fade takes about 1/1.8 s, assuming Transition
        /// scales by elapsed time.
        /// </summary>
        private const float MUSICFADETIME = 1.8f;   // 1.8 secs /sec

        // private enums
        private enum MusicState { dormant, active, fadeOut }
        private Music cue;
        private string name;
        private float fadeModifier;         // used for smooth fades
        private MusicState musicState;

        public MusicCue()
        {
        }

        public string Name
        {
            get { return name; }
        }

        public bool Initialize(string filename)
        {
            if (!Constants.soundEnabled)
                return false;
            
            // Load file and initialize pre-play settings
            try
            {
                cue = new Music(Helpers.ContentPath("content", MUSICFOLDER, filename + ".ogg"));
                cue.Loop = true;
            }
            catch
            {
                return false;
            }

            name = filename;
            return true;
        }

        /// <summary>
        /// Updates the fade-modded volume
        /// </summary>
        /// <param name="elapsedTime"></param>
        /// <param name="volume"></param>
        public void Update(float elapsedTime, int volume)
        {
            // Adjust volume with fade and systemvolume
            cue.Volume = volume * fadeModifier * TalnoNo.Constants.systemVolumeModifier;

            // if fading out
            if (musicState == MusicState.fadeOut && fadeModifier > 0)
            {
                fadeModifier = Helpers.Transition(elapsedTime, fadeModifier, -MUSICFADETIME);
                if (fadeModifier <= 0)
                    cue.Stop();
            }
        }

        /// <summary>
        /// Stops the music cue. Ignores the games fadeOut definitions.
        /// </summary>
        public void Kill()
        {
            // Stop any existing music
            if (cue.Status == SoundStatus.Playing)
                cue.Stop();
        }

        /// <summary>
        /// Stops the music cue. This method DO care about the games fadeout definitions.
        /// </summary>
        public void Fadeout()
        {
            // Only an active cue starts fading, so calling this repeatedly does not restart a
            // fade.
            if (musicState == MusicState.active)
                musicState = MusicState.fadeOut;
        }

        /// <summary>
        /// Begin play of music cue
        /// </summary>
        public void Play()
        {
            musicState = MusicState.active;

            // reset fade to full
            fadeModifier = 1.0f;

            // Stop any existing music
            if (cue.Status == SoundStatus.Playing)
                cue.Stop();

            cue.Play();
        }


    }
}
