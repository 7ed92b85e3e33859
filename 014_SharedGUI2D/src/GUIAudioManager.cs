/*
 * Holds one process-wide audio manager for GUI sounds, which buttons use to play their press cue
 * when it exists. Create builds it once. Destroy only drops the static reference, after which
 * Instance returns null until Create runs again.
 */
using System;
using System.Diagnostics;
using Shared.Audio;

namespace Shared.GUI2D
{
    public class GUIAudioManager : AudioManager
    {
        #region "Singleton stuff"

        private GUIAudioManager(String audioEngineStr, String waveBankStr, String soundBankStr)
            : base(audioEngineStr, waveBankStr, soundBankStr)
        {
            Debug.Assert(instance == null, "The instance should always be null when calling this constructor!");
            instance = this;
        }

        private static GUIAudioManager instance = null;
        public static GUIAudioManager Instance { get { return instance; } }
        public static void Create(String audioEngine, String waveBank, String soundBank)
        {
            Debug.Assert(instance == null, "The singleton is already created");
            // In release builds the assert is gone, and a second Create call is ignored.
            if (instance == null)
                instance = new GUIAudioManager(audioEngine, waveBank, soundBank);
        }
        public static void Destroy()
        {
            instance = null;
        }
       
        #endregion
    }
}
