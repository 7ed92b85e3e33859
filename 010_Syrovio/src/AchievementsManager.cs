/*
 * Owns one instance of each achievement and restores the unlocked ones from a file in the user's
 * application-data folder. It saves the list again each time one unlocks. The game calls
 * NotifyGameStarting and NotifyGameFinished around each play session. The manager stores the game
 * for the achievements to read and passes the calls on as GameStarted and GameFinished events.
 * Achievements are indexed by their AchievementType value, so the enum values must run from zero
 * to FinishWith2Crabs without gaps.
 */
using System;
using Shared.Utils;
using SyrovioGame;
using Syrovio.Achievements;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Syrovio
{
    public class AchievementsManager
    {
        public const string AchievementsFilename = "AlviTra/Achievements.xml";

        public event AchievementManagerDelegate GameStarted;
        public event AchievementManagerDelegate GameFinished;

        private static AchievementsManager instance = null;

        /// <summary>
        /// Sized as the last enum value plus one. A new type after FinishWith2Crabs requires this
        /// bound to change.
        /// </summary>
        private BaseAchievement[] achievements = new BaseAchievement[(int)AchievementType.FinishWith2Crabs+1];
        private bool achievementsReady = false;
        /// <summary>
        /// Volatile because background save workers read and write it from other threads.
        /// </summary>
        private volatile bool saving = false;

        private SyrovioGame.SyrovioGame game = null;

        public AchievementsManager()
        {
            // Assigned before the achievements are built, so Instance is already set while they
            // are constructed, even when the constructor is called directly.
            instance = this;
            
            CreateAchievements();
            // Must follow CreateAchievements, because loading writes into the array slots.
            Load();
        }


        public static AchievementsManager Instance
        {
            get { return instance; }
        }

        public bool AchievementsReady
        {
            get { return achievementsReady; }
        }

        public BaseAchievement this[AchievementType type]
        {
            get { return achievements[(int)type]; }
        }

        public SyrovioGame.SyrovioGame Game
        {
            get { return game; }
        }

        private void CreateAchievements()
        {
            Debug.Assert(achievements[0] == null, "Achievements already created?!");
            
            achievements[(int)AchievementType.ScreenCleared] = new ScreenCleared(this);
            achievements[(int)AchievementType.ScreenClearedTimeTrial] = new ScreenClearedTimeTrial(this);
            achievements[(int)AchievementType.AllStarsInScreen] = new AllStarsInScreen(this);
            achievements[(int)AchievementType.EnemyKilled] = new EnemyKilled(this);
            achievements[(int)AchievementType.AcquirePowerUp] = new AcquirePowerUp(this);
            achievements[(int)AchievementType.NoLivesLost] = new NoLivesLost(this);
            achievements[(int)AchievementType.Chapter1Completed] = new Chapter1Completed(this);
            achievements[(int)AchievementType.Chapter2Completed] = new Chapter2Completed(this); 
            achievements[(int)AchievementType.Chapter3Completed] = new Chapter3Completed(this); 
            achievements[(int)AchievementType.Chapter4Completed] = new Chapter4Completed(this); 
            achievements[(int)AchievementType.GameCompletedNormal] = new GameCompletedNormal(this); 
            achievements[(int)AchievementType.GameCompletedTimeTrial] = new GameCompletedTimeTrial(this); 
            achievements[(int)AchievementType.AllStarsGameNormal] = new AllStarsGameNormal(this); 
            achievements[(int)AchievementType.AllStarsGameTimeTrial] = new AllStarsGameTimeTrial(this); 
            achievements[(int)AchievementType.FinishWith5Enemies] = new FinishWith5Enemies(this); 
            achievements[(int)AchievementType.FinishWitn1SecLeft] = new FinishWitn1SecLeft(this);
            achievements[(int)AchievementType.KillEnemyInIce] = new KillEnemyInIce(this);
            achievements[(int)AchievementType.FinishWith2Crabs] = new FinishWith2Crabs(this);           
            
           // The assertions check that every slot is filled and holds the achievement whose Type
           // equals its index.
           for (int i = 0; i < achievements.Length; i++)
           {
               Debug.Assert(achievements[i] != null, "What happened with this achievement?!");

               if (achievements[i] != null)
               {
                   Debug.Assert((int)achievements[i].Type == i, "Error with the type of an achievement!");
                   // Every unlock leads to OnAchievementAchieved, which saves.
                   achievements[i].AchievementAchieved += OnAchievementAchieved;
               }
           }
                       
        }

        public BaseAchievement GetAchievement(AchievementType type)
        {
            return achievements[(int)type];
        }

        public void NotifyGameStarting(SyrovioGame.SyrovioGame game)
        {
            // Stored before raising the event so the handlers can read Game.
            this.game = game;
            if (GameStarted != null)
            {
                GameStarted();                
            }
        }

        public void NotifyGameFinished(SyrovioGame.SyrovioGame game)
        {
            if (GameFinished != null)
            {
                GameFinished();
            }
            // Cleared only after the handlers have run, since they read Game to judge the game
            // that just finished.
            this.game = null;
        }

        public void Load()
        {
            LoadFromTxtFile();
            achievementsReady = true;
        }

        public void Save()
        {
            // Each call starts a new BackgroundWorker, so the write happens off the calling thread
            // and several saves can be pending at once.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += SaveBackgroundWorker;
            worker.RunWorkerAsync();
        }


        private void SaveBackgroundWorker(object sender, DoWorkEventArgs e)
        {
            // Waits in 1 ms sleeps while another worker is saving, then marks itself as saving and
            // writes.
            while (saving == true)
            {
                Thread.Sleep(1);
            }

            saving = true;
            SaveToTxtFile();
            saving = false;
        }

        private void SaveToTxtFile()
        {
            // Only unlocked types are stored; a locked achievement is simply absent from the file.
            List<AchievementType> achievedTypes = new List<AchievementType>();

            for (int i = 0; i < achievements.Length; i++)
            {
                if ((achievements[i] != null) && achievements[i].IsAchieved)
                {
                    achievedTypes.Add(achievements[i].Type);
                }
            }

            string localAppFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string localAppFilenamePathFull = Path.Combine(localAppFolderPath, AchievementsFilename);
            // Creates the subfolder named in AchievementsFilename under application data if it is
            // missing, before writing.
            Directory.CreateDirectory(Path.GetDirectoryName(localAppFilenamePathFull));

            GenericIO<List<AchievementType>>.Save(achievedTypes, localAppFilenamePathFull, new Type[] { });
        }

        private void LoadFromTxtFile()
        {
            string localAppFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string localAppFilenamePathFull = Path.Combine(localAppFolderPath, AchievementsFilename);

            List<AchievementType> achievedTypes = GenericIO<List<AchievementType>>.Load(localAppFilenamePathFull, new Type[] { });

            // When no list comes back, every achievement stays locked.
            if (achievedTypes != null)
            {
                foreach (AchievementType achievedType in achievedTypes)
                {
                    // Uses the internal setter, so no AchievementAchieved event fires and no save
                    // starts while loading.
                    achievements[(int)achievedType].IsAchieved = true;
                }
            }
        }

        public static void Create()
        {
            Debug.Assert(instance == null, "Trying to create the singleton twice!");

            if (instance == null)
            {
                instance = new AchievementsManager();
            }
        }

        /// <summary>
        /// Only clears the static reference; the achievements stay subscribed to this object.
        /// </summary>
        public static void Destroy()
        {
            Debug.Assert(instance != null, "Trying to destroy a singleton that's already been destroyed");

            if (instance != null)
            {
                instance = null;
            }
        }

        public void OnAchievementAchieved(BaseAchievement achievement)
        {
            Save();
        }
    }
}
