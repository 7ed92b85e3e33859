/*
 * Loads and plays sound effects and music through SFML.Audio. Sound effects come from a listing of
 * ogg files: GenerateListing fills the raw file names, Initialize builds a file-to-buffer map and
 * parses cue definition files into named SoundCue groups, and then InitializeSoundBuffer and
 * LoadSoundBuffer fill the buffers slot by slot, so these calls must run in that order. Playing a
 * cue picks one of its buffers and hands it to the first idle slot in a fixed pool of Sound
 * objects. Music tracks listed in a text file are loaded as looping MusicCue objects, and starting
 * one fades out the others. Update must be called each frame for music volume and fades to take
 * effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SFML.Audio;

namespace TalnoNo
{
    /// <summary>
    /// Central management of sound playback.
    /// </summary>
    public class AudioManager
    {
        // Audio constants
        private const string SOUNDFOLDER = "sounds";
        /// <summary>
        /// Size of the Sound pool. When no slot is stopped, a new play request is dropped rather
        /// than queued.
        /// </summary>
        private const int MAXSIMULTANEOUSSOUNDS = 64;
        private const string SOUNDPATH = "content/sounds";
        private const string SHADERPATH = "content/data";
        private const string SOUNDEXTENSION = "ogg";
        /// <summary>
        /// Cue definition files are the files under SHADERPATH with this extension, read in
        /// GenerateCueDictionary.
        /// </summary>
        private const string SHADEREXTENSION = "sounds";

        // private vars
        private int[] levelMusicIndexes;
        /// <summary>
        /// An index into levelMusicIndexes, not into musicCues. It starts at 0 and
        /// LevelMusicIncrement wraps it back to 0 after the last level track.
        /// </summary>
        private int currentLevelMusicIndex;
        /// <summary>
        /// Maps each cue name to its position in soundCues. GenerateCueDictionary builds it.
        /// </summary>
        private Dictionary<string, int> soundDictionary; // <cueName, buffer Index>
        private SoundCue[] soundCues;   // list of all sound cues
        /// <summary>
        /// Runs parallel to rawfileNames: slot i holds the decoded file rawfileNames[i], or null
        /// until LoadSoundBuffer(i) succeeds.
        /// </summary>
        private SoundBuffer[] soundBuffer;
        private Sound[] soundArray;
        private string[] rawfileNames;
        private MusicCue[] musicCues;
        /// <summary>
        /// Cleared after the first failed buffer load, so the error dialog appears at most once per
        /// AudioManager.
        /// </summary>
        private bool showAudioError = true;

        // Utility constructor
        public AudioManager()
        {
        }

        /// <summary>
        /// Reads music.txt after comment stripping. The first four lines at most are fixed tracks
        /// at positions 0-3, and each later line is a level track whose position is recorded in
        /// levelMusicIndexes. With six lines the result has six names and levelMusicIndexes is {4,
        /// 5}. With three lines there are no level tracks and the array is empty. A missing or
        /// empty file returns null and leaves levelMusicIndexes unchanged.
        /// </summary>
        private string[] GetMusics()
        {
            List<string> results = new List<string>();
            string fileContent = Helpers.io.GetFileContents(Helpers.ContentPath("content", "data", "music.txt"));
            if (string.IsNullOrEmpty(fileContent))
                return null;

            string[] data=Helpers.CommentStrip(fileContent);
            if (data.Length <= 0)
                return null;
            for (int i = 0; i < 4; i++)
            {
                if (i > data.Length - 1)
                    continue;
                results.Add(data[i]);
            }
            List<int> levelFiles = new List<int>();
            for (int i = 4; i < data.Length; i++)
            {
                results.Add(data[i]);
                // Here results.Count - 1 equals i, because this loop only runs after the first
                // loop added exactly four entries.
                levelFiles.Add(results.Count - 1);
            }
            levelMusicIndexes = levelFiles.ToArray();
            return results.ToArray();
        }

        public string[] RawFileNames
        {
            get { return rawfileNames; }
        }

        /// <summary>
        /// Generates the sound file listing
        /// </summary>
        public void GenerateListing()
        {
            GenerateRawFileListing();
        }

        /// <summary>
        /// All data initializations
        /// </summary>
        public void Initialize()
        {
            // The pool must exist before OpenALCheck, which fills each slot. A failing Sound
            // constructor is how it detects an unusable audio library.
            soundArray = new Sound[MAXSIMULTANEOUSSOUNDS];

            OpenALCheck();
            // The buffer map lives only for this call: it turns file names in cue definitions into
            // buffer positions and is then discarded. It stays empty, and a console message is
            // logged, if GenerateListing has not filled rawfileNames first.
            Dictionary<string, int> bufferDictionary = new Dictionary<string, int>();
            GenerateBufferDictionary(bufferDictionary);
            GenerateCueDictionary(bufferDictionary);
        }

        /// <summary>
        /// Run an OpenAL initialization check
        /// </summary>
        private void OpenALCheck()
        {
            // On success the pool is filled and the method returns at once. On failure it deletes
            // openal32.dll from the working directory and shows a Yes/No dialog whose text depends
            // on whether the file still exists. Yes opens the download page, closes the screen
            // manager and returns. No falls through to a second attempt below.
            try
            {
                for (int i = 0; i < soundArray.Length; i++)
                    soundArray[i] = new Sound();
                return;
            }
            catch
            {
                string workingDir = Directory.GetCurrentDirectory();
                string dllFull = Path.Combine(workingDir, "openal32.dll");
                StorageManager.DeleteFile(dllFull);

                string installerUrl = "http://connect.creativelabs.com/openal/Downloads/Forms/AllItems.aspx";
                string message = string.Empty;

                if (!File.Exists(dllFull))
                    message = "Atom Zombie Smasher had a catastrophic error initializing its audio component.\n\nPlease re-install the OpenAL audio library:\nhttp://connect.creativelabs.com/openal";
                else
                    message = string.Format("Atom Zombie Smasher had a catastrophic error initializing its audio component.\n\nPlease delete (or rename) this file:\n{0}\nand re-install the OpenAL audio library:\nhttp://connect.creativelabs.com/openal", dllFull);
                message += "\n\nDo you want to download the OpenAL library now?\n(The installer is named: \"oalinst\")";
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message, "Something exploded", System.Windows.Forms.MessageBoxButtons.YesNo);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    Helpers.OpenBrowser(installerUrl);
                    Assets.screenManager.OnClosed(null, null);
                    return;
                }
            }

            // Reached only after the first attempt failed and the user chose No. With sound
            // disabled the slots stay null; the private PlaySound overload checks the same flag
            // before touching them.
            if (!Constants.soundEnabled)
                return;
            try
            {
                for (int i = 0; i < soundArray.Length; i++)
                    soundArray[i] = new Sound();
            }
            catch
            {
                // Audio stays unavailable; with no slots PlaySound plays nothing.
                soundArray = new Sound[0];
            }
        }

        /// <summary>
        /// Generates a list of all raw ogg files in the content folder.
        /// </summary>
        private void GenerateRawFileListing()
        {
            if (!Constants.soundEnabled)
            {
                rawfileNames = new string[0];
                return;
            }

            // A null or empty result is replaced by an empty array below, so rawfileNames is never
            // null once this has run.
            rawfileNames = Helpers.io.GetFileNames(SOUNDPATH, SOUNDEXTENSION);

            // error checking
            if (rawfileNames == null || rawfileNames.Length <= 0)
            {
                rawfileNames = new string[0];
                return;
            }
        }

        /// <summary>
        /// Allocates one empty buffer slot per listed file. It must run after GenerateListing and
        /// before any LoadSoundBuffer call, which writes into these slots by index. soundBuffer
        /// stays null when there are no files or sound is disabled.
        /// </summary>
        public void InitializeSoundBuffer()
        {
            if (rawfileNames == null || rawfileNames.Length <= 0)
                return;
            if (!Constants.soundEnabled)
                return;

            soundBuffer = new SoundBuffer[rawfileNames.Length];
        }

        /// <summary>
        /// Loads the file at position index of the listing into the same slot of soundBuffer, so
        /// buffers can be loaded one call at a time. The file name is read from the shared screen
        /// manager's AudioManager rather than from this instance's field.
        /// </summary>
        public void LoadSoundBuffer(int index)
        {
            if (!Constants.soundEnabled)
                return;
            string fullPath = TalnoNo.Helpers.ContentPath("content", SOUNDFOLDER, TalnoNo.Assets.screenManager.audiomanager.RawFileNames[index]);
            try
            {
                soundBuffer[index] = new SoundBuffer(fullPath);
            }
            catch
            {
                // Only the first failure shows a dialog; later failures return quietly and leave
                // their slot null.
                if (!showAudioError)
                    return;
                showAudioError = false;
                string errorMessage = string.Format(
                    "Fatal error loading sound: \"{0}\"\n\n",
                    TalnoNo.Assets.screenManager.audiomanager.RawFileNames[index]);

                string workingDir = Directory.GetCurrentDirectory();
                string dllFull = Path.Combine(workingDir, "openal32.dll");

                // If openal32.dll is absent, the message asks for a reinstall. If it is present it
                // is deleted, and the message asks the user to remove it only when that deletion
                // fails.
                if (!File.Exists(dllFull))
                    errorMessage += "Please re-install the OpenAL audio library:\nhttp://connect.creativelabs.com/openal";
                else
                {
                    if (!StorageManager.DeleteFile(dllFull))
                        errorMessage += string.Format("Please delete (or rename) this file:\n{0}\nand re-install the OpenAL audio library:\nhttp://connect.creativelabs.com/openal", dllFull);
                }

                string installerUrl = "http://connect.creativelabs.com/openal/Downloads/Forms/AllItems.aspx";
                errorMessage += "\n\nDo you want to download the OpenAL library now?\n(The installer is named: \"oalinst\")";
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(errorMessage, "Something exploded", System.Windows.Forms.MessageBoxButtons.YesNo);
                // Yes opens the download page and closes the screen manager. No passes the message
                // to Helpers.ErrorReport and loading continues.
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    Helpers.OpenBrowser(installerUrl);
                    Assets.screenManager.OnClosed(null, null);
                    return;
                }
                else
                    Helpers.ErrorReport(errorMessage);
            }
        }

        /// <summary>
        /// Creates a dictionary to easily grab the desired buffer index
        /// </summary>
        private void GenerateBufferDictionary(Dictionary<string, int> bufferDictionary)
        {
            // error checking
            if (rawfileNames == null || rawfileNames.Length <= 0)
            {
                string error = string.Format(
                    "Error accessing audio directory: \"{0}\"",
                    SOUNDPATH);

                TalnoNo.Assets.screenManager.console.AddMessage(error);

                return;
            }

            // Each name loses its last four characters, so "boom.ogg" becomes key "boom" for
            // position i. Two files with the same stem make Dictionary.Add throw.
            for (int i = 0; i < rawfileNames.Length; i++)
            {
                // stripout the extension at the end (.wav or .ogg)
                string fixedName = rawfileNames[i].Substring(0, rawfileNames[i].Length - 4);
                bufferDictionary.Add(fixedName, i);
            }
        }

        /// <summary>
        /// Creates a dictionary to easily grab the desired sound cue index.
        /// Also fills the SoundCue list.
        /// </summary>
        private void GenerateCueDictionary(Dictionary<string, int> bufferDictionary)
        {
            
            // Each file found here may hold several cue definitions. Their names and cues are
            // gathered into two lists kept in step, so position i in names belongs to position i
            // in soundCues. With no files, soundCues and soundDictionary stay unassigned.
            string[] files = Helpers.io.GetFiles(SHADERPATH, SHADEREXTENSION);
            if (files == null || files.Length <= 0)
                return;

            List<string> names = new List<string>();
            List<SoundCue> newSoundCueList = new List<SoundCue>();

            for (int x = 0; x < files.Length; x++)
            {
                string fileContents = Helpers.io.GetFileContents(files[x]);
                if (string.IsNullOrEmpty(fileContents))
                    continue;
                fileContents = Helpers.io.RemoveEmptyLines(fileContents);
                fileContents = fileContents + "     ";

                // Generate sound shader names and soundcues. Add to list.
                string[] tempNames;
                SoundCue[] tempSoundCues;
                ParseShader(fileContents, bufferDictionary,
                    out tempNames, out tempSoundCues);

                for (int i = 0; i < tempNames.Length; i++)
                    names.Add(tempNames[i]);
                for (int i = 0; i < tempSoundCues.Length; i++)
                    newSoundCueList.Add(tempSoundCues[i]);
            }

            soundCues = newSoundCueList.ToArray();

            soundDictionary = new Dictionary<string, int>();

            // Adding by position pairs each name with its cue. A cue name repeated anywhere across
            // the definition files makes Dictionary.Add throw.
            for (int i = 0; i < soundCues.Length; i++)
                soundDictionary.Add(names[i], i);

        }

        /// <summary>
        /// Generate sound cues from a sound shader file.
        /// </summary>
        private void ParseShader(string fileContents, Dictionary<string, int> bufferDictionary,
            out string[] names, out SoundCue[] allCues)
        {
            // Expects blocks of the form name { file file ... }. Text before a brace is the cue
            // name, and the lines between the braces, after Helpers.CommentStrip, are buffer
            // names. Each block's text is removed from fileContents as it is parsed. The loop ends
            // when no opening brace remains, or when a closing brace is missing, in which case
            // that unfinished block is dropped.
            List<string> namesList=new List<string>();
            List<SoundCue> cueList = new List<SoundCue>();

            // Loop through file
            bool parsing = true;
            while(parsing)
            {
                int indexLeft = fileContents.IndexOf("{", StringComparison.CurrentCultureIgnoreCase);
                if (indexLeft < 0)
                {
                    // end of file
                    parsing = false;
                    continue;
                }
                string name = fileContents.Substring(0, indexLeft);
                name=name.Trim();
                fileContents = fileContents.Remove(0, indexLeft + 1);
                int indexRight = fileContents.IndexOf("}", StringComparison.CurrentCultureIgnoreCase);
                if (indexRight < 0)
                {
                    // malformed shader
                    parsing = false;
                    continue;
                }
                string con=fileContents.Substring(0, indexRight);
                string[] raws = Helpers.CommentStrip(con);
                fileContents = fileContents.Remove(0, indexRight+1);


                // convert raw file names to indexes
                namesList.Add(name);
                List<int> buffers = new List<int>();
                for (int x = 0; x < raws.Length; x++)
                {
                    // Unknown file names are logged to the console and skipped, so a cue can hold
                    // fewer buffers than listed, or none. An empty cue makes GetSoundCueHistory
                    // return -1, and nothing plays.
                    int index=Helpers.GetDictionaryIndex(raws[x], bufferDictionary);

                    // error checking
                    if (index < 0)
                    {
                        string error = string.Format(
                            "Audio error: sound shader \"{0}\" cannot find audio file \"{1}\"",
                            name, raws[x]);
                        TalnoNo.Assets.screenManager.console.AddMessage(error);
                    }
                    else
                        buffers.Add(index);
                }

                // store the SoundCue
                cueList.Add(new SoundCue(buffers.ToArray()));
            }

            names = namesList.ToArray();
            allCues = cueList.ToArray();
        }

        /// <summary>
        /// Returns a copy of the sound from its cue name
        /// </summary>
        public Sound GetSound(string cueName)
        {
            // Builds a fresh Sound on the cue's first buffer, ignoring its shuffle history. Any
            // failure is caught and yields null, such as a negative index for an unknown name or a
            // cue with no buffers. Disabled sound also yields null.
            if (!Constants.soundEnabled)
                return null;
            try
            {
                int index = Helpers.GetDictionaryIndex(cueName, soundDictionary);
                
                int soundIndex = soundCues[index].Sounds[0];

                Sound result = new Sound();
                result.SoundBuffer = soundBuffer[soundIndex];
                return result;
            }
            catch
            {
            }
            return null;
        }

        // Generic call to play the desired shader
        public void PlaySound(string cueName)
        {
            PlaySound(cueName, 1.0f);
        }

        /// <summary>
        /// Main sound shader handler.
        /// </summary>
        public void PlaySound(string cueName, float pitch)
        {
            // A negative index means the name is not in soundDictionary; that case is logged to
            // the console instead of throwing.
            int index = Helpers.GetDictionaryIndex(cueName, soundDictionary);
            if (index >= 0)
            {
                // GetSoundCueHistory returns a buffer position, not a cue position, and the
                // private overload plays that buffer.
                int playIndex = GetSoundCueHistory(index);
                if (playIndex < 0)
                    return;
                PlaySound(playIndex, pitch);
            }
            else
            {
                string error = string.Format("Missing sound shader: \"{0}\"", cueName);
                TalnoNo.Assets.screenManager.console.AddMessage(error);
            }
        }

        /// <summary>
        /// Check the sounds played by the sound cue.
        /// </summary>
        private int GetSoundCueHistory(int bufferIndex)
        {
            // The parameter is a cue position in soundCues, and the result is a buffer position. A
            // cue with one sound always returns that sound. With more, the cue is shuffled once
            // PlayHistory reaches Sounds.Length - 1; for three sounds that is 2 or more. Otherwise
            // UpdateHistory is called. The sound is then read at the resulting PlayHistory.
            if (soundCues[bufferIndex].Sounds.Length <= 0)
                return -1;
            // exception case of only one sound in the cue
            if (soundCues[bufferIndex].Sounds.Length <= 1)
                return soundCues[bufferIndex].Sounds[0];

            // shuffle randomized audio if time
            if (soundCues[bufferIndex].PlayHistory >= soundCues[bufferIndex].Sounds.Length - 1)
                soundCues[bufferIndex].ShuffleArray();
            else
                soundCues[bufferIndex].UpdateHistory();
            return soundCues[bufferIndex].Sounds[soundCues[bufferIndex].PlayHistory];
        }

        /// <summary>
        /// Main audio playback control
        /// </summary>
        /// <param name="bufferIndex">Sound effect to play.</param>
        /// <param name="pitch">Playback pitch.</param>
        private void PlaySound(int bufferIndex, float pitch)
        {
            // Scans the pool for the first stopped Sound; a playing or paused slot counts as busy.
            // Volume is the 0-100 option setting times the system modifier, and both volume and
            // pitch are set right after Play.
            if (!Constants.soundEnabled)
                return;

            // Generate new sound cue
            for (int i = 0; i < soundArray.Length; i++)
            {
                SoundStatus soundSt = soundArray[i].Status;
                if (soundSt == SoundStatus.Stopped)
                {
                    soundArray[i].SoundBuffer = soundBuffer[bufferIndex];
                    soundArray[i].Play();
                    soundArray[i].Volume = Constants.optionsData.soundVolume * Constants.systemVolumeModifier;
                    soundArray[i].Pitch = pitch;
                    
                    break;
                }
            }
        }

        /// <summary>
        /// Updates the fade volume of active cues
        /// </summary>
        public void Update(float elapsedTime)
        {
            // Every cue is updated each frame with the current music volume option, so volume
            // changes and fade-outs only progress while this is called.
            if (musicCues == null)
                return;
            if (musicCues.Length <= 0)
                return;
            for (int i = 0; i < musicCues.Length; i++)
                musicCues[i].Update(elapsedTime,
                    Constants.optionsData.musicVolume);
        }

        /// <summary>
        /// Load music into memory
        /// </summary>
        public void LoadMusic()
        {
            // Tracks that fail to load are left out of musicCues. When sound is disabled or the
            // list is missing, musicCues keeps its previous value.
            if (!Constants.soundEnabled)
                return;
            List<MusicCue> musicCuesList=new List<MusicCue>();

            string[] musics = GetMusics();

            if (musics == null || musics.Length <= 0)
                return;

            for (int i = 0; i < musics.Length; i++)
            {
                MusicCue singleCue = LoadMusicFile(musics[i]);
                if (singleCue == null)
                    continue;
                musicCuesList.Add(singleCue);
            }

            musicCues = musicCuesList.ToArray();
        }

        /// <summary>
        /// Loads a music .ogg into a MusicCue structure
        /// </summary>
        private MusicCue LoadMusicFile(string filename)
        {
            MusicCue newCue = new MusicCue();
            if (newCue.Initialize(filename))
                return newCue;
            else
                return null;
        }

        /// <summary>
        /// Play the current gameplay music.
        /// </summary>
        public void PlayLevelMusic()
        {
            // Looks up the current level track through levelMusicIndexes and plays it by name.
            // Each index is range-checked first, so missing music or an out-of-range index does
            // nothing.
            if (musicCues == null || musicCues.Length <= 0)
                return;
            if (levelMusicIndexes == null)
                return;
            if (levelMusicIndexes.Length <= 0)
                return;
            if (currentLevelMusicIndex < 0 || currentLevelMusicIndex > levelMusicIndexes.Length - 1)
                return;
            if (levelMusicIndexes[currentLevelMusicIndex] < 0 ||
                levelMusicIndexes[currentLevelMusicIndex] > musicCues.Length - 1)
                return;

            string name = musicCues[levelMusicIndexes[currentLevelMusicIndex]].Name;
            PlayMusic(name);
        }

        /// <summary>
        /// Increments the gameplay music to the next one in the loop
        /// </summary>
        public void LevelMusicIncrement()
        {
            if (musicCues == null || musicCues.Length <= 0)
                return;
            if (levelMusicIndexes == null)
                return;
            if (levelMusicIndexes.Length <= 0)
                return;

            // With two level tracks, index 1 increments to 2 and wraps to 0.
            currentLevelMusicIndex++;
            if (currentLevelMusicIndex > levelMusicIndexes.Length - 1)
                currentLevelMusicIndex = 0;
        }

        /// <summary>
        /// Plays music track with default vol and loop
        /// </summary>
        /// <param name="musicType">The track to play.</param>
        public void PlayMusic(MusicTypes musicType)
        {
            if (musicCues == null)
                return;
            if (musicCues.Length <= 0)
                return;

            // The enum's numeric value is used directly as a musicCues position, relying on the
            // fixed tracks coming first. Values past the end are ignored.
            int index = (int)musicType;
            if (index > musicCues.Length - 1)
                return;

            string musicCue = musicCues[index].Name;
            PlayMusic(musicCue);
        }

        /// <summary>
        /// Plays music track with default vol and loop
        /// </summary>
        /// <param name="musicName">The track to play.</param>
        private void PlayMusic(string musicName)
        {
            // Fades every cue, then starts the chosen one. Play resets its state to active at full
            // volume, so the order matters: fading after Play would fade out the new track too.
            if (musicCues == null || musicCues.Length <= 0)
                return;

            // Get music index
            int index = GetMusicIndex(musicName);

            // No music to play, report problem
            if (index < 0)
            {
                string error = string.Format(
                    "Audiomanager: music cue \"{0}\" not found.",
                    musicName);

                TalnoNo.Assets.screenManager.console.AddMessage(error);

                return;
            }

            // Stop all existing music
            StopAllMusic();

            // Now start new music
            musicCues[index].Play();
        }

        /// <summary>
        /// Stops all music cues. This method ignores the games fade definitions.
        /// </summary>
        public void KillAllMusic()
        {
            // Stops playing cues at once through MusicCue.Kill, without touching their fade state.
            if (musicCues == null || musicCues.Length <= 0)
                return;
            for (int i = 0; i < musicCues.Length; i++)
                musicCues[i].Kill();
        }

        /// <summary>
        /// Stops all music cues. This method do NOT ignore the games fade definitions.
        /// </summary>
        public void StopAllMusic()
        {
            // Marks active cues as fading. Volume falls and playback stops only through later
            // Update calls.
            if (musicCues == null || musicCues.Length <= 0)
                return;
            for (int i = 0; i < musicCues.Length; i++)
                musicCues[i].Fadeout();
        }

        private int GetMusicIndex(string filename)
        {
            if (musicCues == null || musicCues.Length <= 0)
                return -1;
            for (int i = 0; i < musicCues.Length; i++)
            {
                // Names are compared case-insensitively, and the first match wins.
                if (string.Compare(filename, musicCues[i].Name, true) == 0)
                    return i;
            }

            return -1;
        }
    }
}
