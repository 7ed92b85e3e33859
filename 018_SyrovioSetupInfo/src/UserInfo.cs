 /*
  * Holds one user's profile: name, input type, options and a record per level with unlock flags
  * per game type and best scores. The options and the level records are stored as two XML files in
  * an AlviTra folder under the user's application data folder. LoadUserData reads both, keeping
  * defaults where a file cannot be loaded, and then reconciles the records with LevelManager's
  * current level list. LevelManager.Instance must therefore be ready before it runs, and
  * MusicSelector.Instance too, because loading options goes through OptionsInfo.MusicVolume's
  * setter. The query methods look up records by level name.
  */
 using System;
using System.Collections.Generic;
using Shared.Input;
using System.Diagnostics;
using System.IO;
using Shared.Utils;

namespace SyrovioSetupInfo
{
    // if the name is changed, we also need to update the xml save/load files!
    public enum ScreenAfterGame
    {
        InitialScreen = 0,
        MainMenu,
        LevelSection,
        CompanyLogo,
        InGameEndScreen
    }

    // if the name is changed, we also need to update the xml save/load files!
    public enum GameType
    {
        NormalGame = 0,
        TimeTrial,
        CoopGame,
        OneLife,
    }

    public class UserInfo
    {
        #region Fields

        /// <summary>
        /// Both names are combined with SaveFolder.
        /// </summary>
        public const string OptionsFilename = "options.xml";
        public const string LevelsInfoFilename = "LevelsInfo.xml";

        #endregion

        #region Properties

        public string Name
        {
            get;
            set;
        }

        public InputType InputType
        {
            get;
            private set;
        }

        public string SaveFolder
        {
            get;
            private set;
        }

        public OptionsInfo Options
        {
            get;
            private set;
        }

        public List<LevelUserRecords> LevelRecords
        {
            get;
            private set;
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Options start at OptionsInfo defaults without going through the MusicVolume setter, so
        /// the music volume is not applied here.
        /// </summary>
        public UserInfo(InputType inputType)
        {
            InputType = inputType;
            Options = new OptionsInfo();
            LevelRecords = new List<LevelUserRecords>();
            Debug.Assert(inputType != InputType.TouchScreen, "The touch screen is not supported in PC!");
            Name = "Placeholder!";
            // Files go to a AlviTra folder inside the user's application data folder.
            SaveFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            SaveFolder = Path.Combine(SaveFolder, "AlviTra");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Linear search by exact name. With duplicate names the first record wins, and an unknown
        /// name returns null.
        /// </summary>
        public LevelUserRecords GetLevelInfo(string name)
        {
            foreach (LevelUserRecords level in LevelRecords)
            {
                if (level.LevelName == name)
                    return level;
            }

            return null;
        }

        /// <summary>
        /// Unlocked is indexed by slot: 0 for normal, 1 for time trial and 2 for coop. OneLife has
        /// no slot, so it asserts in debug builds and reads slot 0 in release builds. An unknown
        /// level counts as locked.
        /// </summary>
        public bool IsLevelUnlocked(string name, GameType gameType)
        {
            int gameTypeIdx = 0;
            switch (gameType)
            {
                case GameType.NormalGame: gameTypeIdx = 0; break;
                case GameType.TimeTrial: gameTypeIdx = 1; break;
                case GameType.CoopGame: gameTypeIdx = 2; break;
                default: Debug.Assert(false, "Unknown game type!"); break;
            }

            LevelUserRecords levelInfo = GetLevelInfo(name);
            return levelInfo != null && levelInfo.Unlocked[gameTypeIdx];
        }
        
        /// <summary>
        /// Returns −1 when no record has the name.
        /// </summary>
        public int GetLevelIndex(string name)
        {
            for (int i = 0; i < LevelRecords.Count; i++)
            {
                if (LevelRecords[i].LevelName == name)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// WhileRelevant shows tips until the next level in LevelRecords order is unlocked for this
        /// game type. With records L1, L2, L3, asking about L2 checks L3. Asking about L3 gives
        /// index 2, which is not below Count−1 = 2, so tips show. Unknown levels also show tips.
        /// </summary>
        public bool ShowTipsOnLevel(string name, GameType gameType)
        {
            switch(Options.TipsShowing)
            {
                case TipsShowingOptions.Never:
                {
                    return false;
                }
                case TipsShowingOptions.Always:
                {
                    return true;
                }
                default:
                {
                    int levelIdx = GetLevelIndex(name);
                    if(levelIdx < 0 || levelIdx >= LevelRecords.Count - 1)
                        return true;

                    if (IsLevelUnlocked(LevelRecords[levelIdx+1].LevelName, gameType))
                        return false;
                    else
                        return true;
                }
            }
        }

        /// <summary>
        /// Returns −1 for an unknown level and for a game type without a best-score field, such as
        /// OneLife.
        /// </summary>
        public int GetHighestScore(string levelName, GameType gameType)
        {
            LevelUserRecords level = GetLevelInfo(levelName);
            if (level != null)
            {
                int score;
                switch (gameType)
                {
                    case GameType.NormalGame: score = level.BestScoreNormal; break;
                    case GameType.TimeTrial: score = level.BestScoreTimeTrial; break;
                    case GameType.CoopGame: score = level.BestScoreCoop; break;
                    default:
                        Debug.Assert(false, "Invalid game type?!: " + gameType.ToString());
                        score = -1;
                        break;
                }

                return score;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Brings LevelRecords in line with LevelManager in three steps. First, records for levels
        /// LevelManager no longer knows are removed. Next, a record is added for each new level,
        /// and an existing record's Unlocked array is replaced when it is null or not exactly three
        /// entries long. Finally, the first game level is unlocked in every slot. This assumes
        /// GameLevels has at least one entry.
        /// </summary>
        private void CheckLevelInfo()
        {
            var levels = LevelManager.Instance.GameLevels;
            
            // remove non-existing levels
            int i = 0;
            // The index advances only when a record is kept, because RemoveAt shifts the next
            // record into the current position.
            while (i < LevelRecords.Count)
            {
                LevelDesc desc = LevelManager.Instance.GetLevel(LevelRecords[i].LevelName);
                if (desc != null)
                {
                    ++i;
                }
                else
                {
                    LevelRecords.RemoveAt(i);
                }
            }

            // add new levels
            foreach (LevelDesc desc in levels)
            {
                bool exist = LevelRecords.Exists(delegate(LevelUserRecords level)
                    {
                        return level.LevelName == desc.Name;
                    });

                if (!exist)
                {
                    LevelUserRecords newRecord = new LevelUserRecords();
                    newRecord.LevelName = desc.Name;
                    LevelRecords.Add(newRecord);
                }
                else
                {
                    LevelUserRecords record = CollectionUtils.Find(LevelRecords, delegate(LevelUserRecords level)
                    {
                        return level.LevelName == desc.Name;
                    });

                    // Apparently we still have nothing here
                    if (record.Unlocked == null || record.Unlocked.Length != 3)
                    {
                        // A replaced array starts all false, so any unlocks held in a malformed
                        // array are lost for that level.
                        record.Unlocked = new bool[3];
                    }
                }
            }

            // ensure the first level is always unlocked in every mode
            LevelUserRecords firstLevel = GetLevelInfo(LevelManager.Instance.GameLevels[0].Name);
            for (i = 0; i < firstLevel.Unlocked.Length; i++)
            {
                firstLevel.Unlocked[i] = true;
            }
        }

        /// <summary>
        /// A null options result keeps the current Options. A null level result starts from an
        /// empty list, which CheckLevelInfo then fills with one record per known level.
        /// </summary>
        public void LoadUserData()
        {
            // option info
            string savePath = Path.Combine(SaveFolder, OptionsFilename);
            OptionsInfo options = GenericIO<OptionsInfo>.Load(savePath);
            if (options != null)
            {
                Options = options;
            }

            // level info
            string levelsSavePath = Path.Combine(SaveFolder, LevelsInfoFilename);
            List<LevelUserRecords> levelRecords = GenericIO<List<LevelUserRecords>>.Load(levelsSavePath);
            if (levelRecords != null)
            {
                LevelRecords = levelRecords;
            }
            else
            {
                LevelRecords = new List<LevelUserRecords>();
            }

            CheckLevelInfo();
        }

        public void SaveUserData()
        {
            SaveOptions();
            SaveLevelRecords();
        }

        /// <summary>
        /// Creates the save folder when it is missing. A failed save is only written to debug
        /// output, never thrown.
        /// </summary>
        public void SaveOptions()
        {
            string saveFile = Path.Combine(SaveFolder, OptionsFilename);
            if (!Directory.Exists(SaveFolder))
            {
                Directory.CreateDirectory(SaveFolder);
            }

            if (!GenericIO<OptionsInfo>.Save(Options, saveFile))
            {
                Debug.WriteLine("Error saving options to file " + saveFile + "!");
            }
        }

        public void SaveLevelRecords()
        {
            string saveFile = Path.Combine(SaveFolder, LevelsInfoFilename);
            if (!Directory.Exists(SaveFolder))
            {
                Directory.CreateDirectory(SaveFolder);
            }

            if (!GenericIO<List<LevelUserRecords>>.Save(LevelRecords, saveFile))
            {
                Debug.WriteLine("Error saving levels info to file " + saveFile + "!");
            }
        }

        #endregion

        #region Debug functionality

        /// <summary>
        /// Sets every slot of every record in memory only. Nothing is written until
        /// SaveLevelRecords or SaveUserData runs.
        /// </summary>
        public void UnlockAllLevels()
        {
            for (int i = 0; i < LevelRecords.Count; i++)
            {
                for (int j = 0; j < LevelRecords[i].Unlocked.Length; j++)
                {
                    LevelRecords[i].Unlocked[j] = true;
                }
            }
        }

        #endregion
    }
}
