/*
 * Holds references to an XNA AudioEngine, WaveBank and SoundBank and hands each out through a
 * get-only property, so callers can reach the three audio objects but cannot replace them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Shared.Audio
{
    public class AudioManager
    {
        /// <summary>
        /// These fields back the get-only properties below, so only code inside this class can
        /// assign them.
        /// </summary>
        private AudioEngine audioEngine;
        private WaveBank waveBank;
        private SoundBank soundBank;

        public AudioManager(string audioEngineStr, string waveBankStr, string soundBankStr)
        {
        }

        public AudioEngine AudioEngine
        {
            get { return audioEngine; }
        }

        public WaveBank WaveBank
        {
            get { return waveBank; }
        }

        public SoundBank SoundBank
        {
            get { return soundBank; }
        }

        public void Update(float elapsedInSecs)
        {
        }

        public void PlayCue(string name)
        {
        }

        public void SetFXVolume(float volume)
        {
        }

        public void SetMusicVolume(float volume)
        {
        }
    }
}
