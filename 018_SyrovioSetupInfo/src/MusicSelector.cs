 /*
  * Keeps one shared music player built on the XNA MediaPlayer, holding a frontend song list and an
  * in-game song list. Create builds the instance and subscribes to MediaStateChanged,
  * LoadResources fills the lists, and PlayFrontendMusic, PlayInGameMusic or PlayCurrentMusic start
  * a random song from the list for the requested type. Songs do not repeat, so when one finishes
  * and the player reports Stopped, the handler starts another random song from the current list.
  * The customSongChange flag is raised around the selector's own Stop and Play calls so the
  * handler ignores them. Destroy unsubscribes, clears the lists and drops the instance.
  */
 using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;
using Shared.Utils;
using Microsoft.Xna.Framework;

namespace SyrovioSetupInfo
{
    public class MusicSelector
    {
        public enum MusicType
        {
            FrontendMusic = 0,
            InGameMusic = 1,
            Invalid
        }

        public const float ChancesOfChangingSongInBetweenGames = 0.33f;

        #region Singleton definition

        private static MusicSelector instance = null;
        public static MusicSelector Instance
        {
            get { return instance; }
        }

        #endregion

        #region Fields

        private ContentManager content;
        private List<Song> frontendSongs = new List<Song>();
        private List<Song> inGameSongs = new List<Song>();
        private MusicType musicType = MusicType.FrontendMusic;
        private Random rand = new Random();
        private float volume = 1.0f;
        /// <summary>
        /// While true, OnMediaStateChanged ignores state changes, because the selector itself is
        /// stopping and starting playback.
        /// </summary>
        private bool customSongChange = false;

        #endregion

        #region Properties

        /// <summary>
        /// Each get wraps the live list in a new read-only view, so later changes to the list show
        /// through it.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Song> FrontendSongs
        {
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<Song>(frontendSongs); }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<Song> InGameSongs
        {
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<Song>(inGameSongs); }
        }

        /// <summary>
        /// OptionsInfo sets this to its 0–100 music volume divided by 100, so 50 becomes 0.5. It is
        /// applied at once and again after every Play.
        /// </summary>
        public float Volume
        {
            get { return volume; }
            set 
            { 
                volume = value;
                MediaPlayer.Volume = value;
            }
        }

        public MusicType CurrentMusicType
        {
            get { return musicType; }
        }

        #endregion

        #region Constructor/Destructor
        private MusicSelector(ContentManager content)
        {
            this.content = content;
            // Starting as Invalid makes the first PlayFrontendMusic or PlayInGameMusic call
            // actually start a song, since both return early when the type already matches.
            musicType = MusicType.Invalid;
            rand = new Random();
            // The handler stays attached until Destroy.
            MediaPlayer.MediaStateChanged += new EventHandler(OnMediaStateChanged);
        }
        #endregion

        /// <summary>
        /// AlviTra_III is requested twice, so it goes into both lists. The frontend list ends with
        /// at most one song and the in-game list with at most six. A song that fails to load is
        /// skipped, and an empty list makes later play calls do nothing.
        /// </summary>
        public void LoadResources()
        {
            Song song = LoadSong("Music/AlviTra_III");
            if (song != null)
                frontendSongs.Add(song);

            song = LoadSong("Music/AlviTra_I");
            if(song != null)
                inGameSongs.Add(song);

            song = LoadSong("Music/AlviTra_II");
            if (song != null)
                inGameSongs.Add(song);

            song = LoadSong("Music/AlviTra_III");
            if (song != null)
                inGameSongs.Add(song);

            song = LoadSong("Music/AlviTra_IV");
            if (song != null)
                inGameSongs.Add(song);

            song = LoadSong("Music/AlviTra_V");
            if (song != null)
                inGameSongs.Add(song);

            song = LoadSong("Music/AlviTra_VI");
            if (song != null)
                inGameSongs.Add(song);
        }

        /// <summary>
        /// Destroy calls this after detaching the media handler, so no later state change reaches
        /// the nulled lists.
        /// </summary>
        public void UnloadResources()
        {
            frontendSongs.Clear();
            frontendSongs = null;
            inGameSongs.Clear();
            inGameSongs = null;
            rand = null;
            content = null;
        }

        /// <summary>
        /// Nothing happens when frontend music is already current, so the running song is not
        /// restarted.
        /// </summary>
        public void PlayFrontendMusic()
        {
            if (musicType != MusicType.FrontendMusic)
            {
                musicType = MusicType.FrontendMusic;
                PlaySongFromList(frontendSongs);
            }
        }

        public void PlayInGameMusic()
        {
            if (musicType != MusicType.InGameMusic)
            {
                musicType = MusicType.InGameMusic;
                PlaySongFromList(inGameSongs);
            }
        }

        /// <summary>
        /// Unlike the two methods above, this always picks a new song, even when the type is
        /// unchanged. Invalid falls through to the frontend list.
        /// </summary>
        public void PlayCurrentMusic()
        {
            if (musicType == MusicType.InGameMusic)
                PlaySongFromList(inGameSongs);
            else
                PlaySongFromList(frontendSongs);
        }

        /// <summary>
        /// Does nothing while the game lacks control of the media player, as when the user plays
        /// their own music. rand.Next(Count) yields 0 to Count−1, so with six songs it picks an
        /// index from 0 to 5, and the same song may come up twice in a row. Playback errors are
        /// logged and swallowed.
        /// </summary>
        private void PlaySongFromList(List<Song> songs)
        {
            if (MediaPlayer.GameHasControl)
            {
                customSongChange = true;
                if (songs.Count > 0)
                {
                    try
                    {
                        int randNumber = rand.Next(songs.Count);
                        // Repeat is turned off so the song ends in the Stopped state, which makes
                        // OnMediaStateChanged choose the next one.
                        MediaPlayer.IsRepeating = false;
                        MediaPlayer.Stop();
                        MediaPlayer.Play(songs[randNumber]);
                        MediaPlayer.Volume = volume;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLine("Error trying to play music:");
                        Log.WriteLine(ex.ToString());
                    }
                }
                customSongChange = false;
            }
        }

        /// <summary>
        /// Returns null on any load failure, and every caller skips null results.
        /// </summary>
        private Song LoadSong(string filename)
        {
            Song song = null;
            try
            {
                song = content.Load<Song>(filename);
            }
            catch (Exception ex)
            {
                Log.WriteLine("Error loading frontend music (we just go on with no music):");
                Log.WriteLine(ex.ToString());

                song = null;
            }

            return song;
        }

        /// <summary>
        /// A second call asserts in debug builds. In release builds it returns the existing
        /// instance and ignores the new content manager.
        /// </summary>
        public static MusicSelector Create(ContentManager content)
        {
            Debug.Assert(instance == null, "An instance already exists!");
            if (instance == null)
            {
                instance = new MusicSelector(content);
            }

            return instance;
        }

        public static void Destroy()
        {
            Debug.Assert(instance != null, "In order to destroy it, the singleton must already exist!");
            if (instance != null)
            {
                MediaPlayer.MediaStateChanged -= new EventHandler(instance.OnMediaStateChanged);
                instance.UnloadResources();
            }

            instance = null;
        }

        /// <summary>
        /// Reacts only to a stop the selector did not cause, meaning a song that played to its end.
        /// It then picks a random song from the list for the current type, using the frontend list
        /// unless in-game music is current.
        /// </summary>
        public void OnMediaStateChanged(object sender, EventArgs args)
        {
            if (!customSongChange && MediaPlayer.State == MediaState.Stopped)
            {
                if (musicType == MusicType.InGameMusic)
                    PlaySongFromList(inGameSongs);
                else
                    PlaySongFromList(frontendSongs);
            }
        }
    }
}
