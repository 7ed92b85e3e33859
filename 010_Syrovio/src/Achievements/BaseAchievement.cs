/*
 * Achievement objects each watch a game's lifecycle through an AchievementsManager and unlock
 * themselves once their condition holds. Each subclass subscribes in its constructor to the
 * manager's GameStarted and/or GameFinished events. Those that need in-game events attach to
 * player 0 or to the game's InGameUI when a game starts, and detach when it finishes. Conditions
 * read manager.Game, which the manager sets before raising GameStarted and clears only after the
 * GameFinished handlers have run. Unlocking always goes through BaseAchievement.Achieved, which
 * flips the flag once and raises AchievementAchieved, the event the manager uses to save progress.
 */
using System;
using Syrovio;

using SyrovioGame;

namespace Syrovio.Achievements
{
    /// <summary>
    /// Holds the unlocked flag and the manager reference shared by the concrete achievements;
    /// subclasses supply Type and call Achieved when their own condition is met.
    /// </summary>
    public abstract class BaseAchievement
    {
        /// <summary>
        /// Gives subclasses the current game and the lifecycle events they subscribe to; assigned
        /// once in the constructor.
        /// </summary>
        protected AchievementsManager manager;
        /// <summary>
        /// Set to true by Achieved; the internal IsAchieved setter is the other way to change it.
        /// </summary>
        private bool achieved = false;

        /// <summary>
        /// Raised only on a false-to-true change made through Achieved; the manager subscribes to
        /// it so each unlock is saved.
        /// </summary>
        public event AchievementDelegate AchievementAchieved;

        public BaseAchievement(AchievementsManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Must return the enum value matching this instance's slot in the manager's array, which
        /// the manager checks with a debug assertion after creating all achievements.
        /// </summary>
        public abstract AchievementType Type
        {
            get;
        }

        public bool IsAchieved
        {
            get { return achieved; }
            // Internal so the manager can restore saved state. Writing here raises no
            // AchievementAchieved event, so restoring saved achievements does not start another
            // save.
            internal set { achieved = value; }
        }

        /// <summary>
        /// Empty hook; none of the achievements in this file override it.
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Guarded so repeated calls do nothing: once achieved is true, later calls neither set the
        /// flag nor raise the event again.
        /// </summary>
        protected void Achieved()
        {
            if (achieved == false)
            {
                achieved = true;
                // With no subscribers the event is null, and invoking it would throw, so it is
                // checked first.
                if (AchievementAchieved != null)
                {
                    AchievementAchieved(this);
                }
            }
        }
    }

    #region AllAchievements

    #region ScreenCleared

    /// <summary>
    /// Unlocks on a win in a normal game, judged from the finish info stored in the game's setup
    /// info.
    /// </summary>
    public class ScreenCleared : BaseAchievement
    {
        public ScreenCleared(AchievementsManager manager) : 
            base(manager)
        {
            // Subscribed for the object's whole life, so the handler runs after every game the
            // manager reports as finished.
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.ScreenCleared; }
        }

        public void OnGameFinished()
        {
            // Skips the check once unlocked. Also skips it when no game is attached, which is the
            // case if NotifyGameFinished is called without an earlier NotifyGameStarting.
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.GameFinishedInfo gameInfo = manager.Game.SetupInfo.GameFinishedInfo;
            // Both parts must hold: a time-trial win or a lost normal game leaves it locked.
            if ((gameInfo.FinishReason == SyrovioSetupInfo.GameFinishReason.PlayerWins) && (gameInfo.GameType == SyrovioSetupInfo.GameType.NormalGame))
            {
                Achieved();
            }
        }
    }

    #endregion

    #region ScreenClearedTimeTrial

    /// <summary>
    /// Same check as ScreenCleared, but only a win in a TimeTrial game unlocks it.
    /// </summary>
    public class ScreenClearedTimeTrial : BaseAchievement
    {
        public ScreenClearedTimeTrial(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.ScreenClearedTimeTrial; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.GameFinishedInfo gameInfo = manager.Game.SetupInfo.GameFinishedInfo;
            if ((gameInfo.FinishReason == SyrovioSetupInfo.GameFinishReason.PlayerWins) && (gameInfo.GameType == SyrovioSetupInfo.GameType.TimeTrial))
            {
                Achieved();
            }
        }
    }

    #endregion

    #region AllStarsInScreen

    /// <summary>
    /// Unlocks on any win rated A. The game type is not checked, so normal and time-trial wins both
    /// count.
    /// </summary>
    public class AllStarsInScreen : BaseAchievement
    {
        public AllStarsInScreen(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.AllStarsInScreen; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.GameFinishedInfo gameInfo = manager.Game.SetupInfo.GameFinishedInfo;
            if ((gameInfo.FinishReason == SyrovioSetupInfo.GameFinishReason.PlayerWins) && (gameInfo.Rating == SyrovioSetupInfo.GameRating.A))
            {
                Achieved();
            }
        }

    }

    #endregion

    #region EnemyKilled

    /// <summary>
    /// Unlocks the first time player 0 kills an enemy. It listens only between a game's start and
    /// finish.
    /// </summary>
    public class EnemyKilled : BaseAchievement
    {
        /// <summary>
        /// Player 0 of the current game while subscribed, otherwise null. It is kept so
        /// OnGameFinished can detach from the same object it attached to.
        /// </summary>
        private Logic.Player player = null;

        public EnemyKilled(AchievementsManager manager) :
            base(manager)
        {
            manager.GameStarted += OnGameStarted;
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.EnemyKilled; }
        }

        public void OnGameStarted()
        {
            // Once unlocked there is nothing left to listen for, so player stays null and
            // OnGameFinished has nothing to detach.
            if ((IsAchieved == true) || (manager.Game == null)) 
            { 
                player = null;
                return; 
            }

            // Only player 0 is watched; kills by any other player do not count.
            player = manager.Game.PlayerManager.GetPlayer(0);
            player.PlayerKillsEnemyEvent += OnPlayerKillsEnemy;
        }

        public void OnGameFinished()
        {
            if (player != null)
            {
                // Detaching stops the finished game's player from calling this achievement and
                // from keeping a reference to it.
                player.PlayerKillsEnemyEvent -= OnPlayerKillsEnemy;
            }
            player = null;
        }

        public void OnPlayerKillsEnemy(object sender)
        {
            if (IsAchieved == true) return;
            Achieved();
        }
    }

    #endregion

    #region AcquirePowerUp

    /// <summary>
    /// Same start/finish lifecycle as EnemyKilled, but unlocks when player 0 acquires a power-up.
    /// </summary>
    public class AcquirePowerUp : BaseAchievement
    {
        private Logic.Player player = null;

        public AcquirePowerUp(AchievementsManager manager) :
            base(manager)
        {
            manager.GameStarted += OnGameStarted;
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.AcquirePowerUp; }
        }

        public void OnGameStarted()
        {
            if ((IsAchieved == true) || (manager.Game == null))
            {
                player = null;
                return;
            }

            player = manager.Game.PlayerManager.GetPlayer(0);
            player.PlayerAcquiredPowerUpEvent += OnPlayerAcquiredPowerUp;
        }

        public void OnGameFinished()
        {
            if (player != null)
            {
                player.PlayerAcquiredPowerUpEvent -= OnPlayerAcquiredPowerUp;
            }
            player = null;
        }

        public void OnPlayerAcquiredPowerUp(object sender)
        {
            if (IsAchieved == true) return;
            Achieved();
        }
    }

    #endregion

    #region NoLivesLost

    /// <summary>
    /// Unlocks when a game is won without player 0 being killed even once during it.
    /// </summary>
    public class NoLivesLost : BaseAchievement
    {
        private Logic.Player player = null;
        /// <summary>
        /// Set by any PlayerKilledEvent in the current game and cleared at each game start.
        /// </summary>
        bool playerKilled = false;

        public NoLivesLost(AchievementsManager manager) :
            base(manager)
        {
            manager.GameStarted += OnGameStarted;
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.NoLivesLost; }
        }

        public void OnGameStarted()
        {
            // Cleared before the early return so a death from an earlier game never carries over,
            // even when nothing gets subscribed.
            playerKilled = false;

            if ((IsAchieved == true) || (manager.Game == null))
            {
                player = null;
                return;
            }

            player = manager.Game.PlayerManager.GetPlayer(0);
            player.PlayerKilledEvent += OnPlayerKilled;
        }

        public void OnGameFinished()
        {
            if (player != null)
            {
                player.PlayerKilledEvent -= OnPlayerKilled;
            }
            player = null;

            // manager.Game is still set here because NotifyGameFinished clears it only after
            // raising GameFinished.
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.GameFinishedInfo gameInfo = manager.Game.SetupInfo.GameFinishedInfo;
            // Example: a win with one death along the way leaves playerKilled true, so nothing
            // unlocks. A loss never unlocks, even with no deaths.
            if ((gameInfo.FinishReason == SyrovioSetupInfo.GameFinishReason.PlayerWins) && (playerKilled == false))
            {
                Achieved();
            }

        }

        public void OnPlayerKilled(object sender)
        {
            playerKilled = true;
        }
    }
    #endregion

    #region Chapter1Completed

    /// <summary>
    /// Unlocks once the first nine level records, indices 0 to 8, all have a normal-mode best score
    /// above zero.
    /// </summary>
    public class Chapter1Completed : BaseAchievement
    {
        public Chapter1Completed(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.Chapter1Completed; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            // Reads the saved per-level records, not just the finished game. So finishing a game
            // in any level unlocks it once all nine levels are done.
            SyrovioSetupInfo.UserInfo userInfo = manager.Game.UserInfo;
            bool chapter1Completed = true;

            // Stops at the first level with no score. Example: if record 4 has BestScoreNormal 0,
            // the loop exits after i=4 with the flag false. LevelRecords must hold at least nine
            // entries.
            for (int i = 0; (i < 9) && (chapter1Completed != false); i++)
            {
                chapter1Completed = userInfo.LevelRecords[i].BestScoreNormal > 0;
            }

            if (chapter1Completed == true)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region Chapter2Completed

    /// <summary>
    /// Same rule as Chapter1Completed, applied to level records 9 to 17.
    /// </summary>
    public class Chapter2Completed : BaseAchievement
    {
        public Chapter2Completed(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.Chapter2Completed; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.UserInfo userInfo = manager.Game.UserInfo;
            bool chapter2Completed = true;

            // The bounds 9 and 9 + 9 cover records 9 through 17, so at least 18 records are
            // needed.
            for (int i = 9; (i < 9 + 9) && (chapter2Completed != false); i++)
            {
                chapter2Completed = userInfo.LevelRecords[i].BestScoreNormal > 0;
            }

            if (chapter2Completed == true)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region Chapter3Completed

    /// <summary>
    /// Same rule as Chapter1Completed, applied to level records 18 to 26.
    /// </summary>
    public class Chapter3Completed : BaseAchievement
    {
        public Chapter3Completed(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.Chapter3Completed; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.UserInfo userInfo = manager.Game.UserInfo;
            bool chapter3Completed = true;

            // The bounds 18 and 18 + 9 cover records 18 through 26, so at least 27 records are
            // needed.
            for (int i = 18; (i < 18 + 9) && (chapter3Completed != false); i++)
            {
                chapter3Completed = userInfo.LevelRecords[i].BestScoreNormal > 0;
            }

            if (chapter3Completed == true)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region Chapter4Completed

    /// <summary>
    /// Same rule as Chapter1Completed, applied to level records 27 to 35.
    /// </summary>
    public class Chapter4Completed : BaseAchievement
    {
        public Chapter4Completed(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.Chapter4Completed; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.UserInfo userInfo = manager.Game.UserInfo;
            bool chapter4Completed = true;

            // Covers records 27 through 35, so at least 36 records are needed.
            for (int i = 27; (i < 36) && (chapter4Completed != false); i++)
            {
                chapter4Completed = userInfo.LevelRecords[i].BestScoreNormal > 0;
            }

            if (chapter4Completed == true)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region GameCompletedNormal

    /// <summary>
    /// Unlocks when every level record has a normal-mode best score above zero.
    /// </summary>
    public class GameCompletedNormal : BaseAchievement
    {
        public GameCompletedNormal(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.GameCompletedNormal; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.UserInfo userInfo = manager.Game.UserInfo;
            bool gameCompleted = true;

            // Bounded by LevelRecords.Count instead of a fixed range. With zero records the loop
            // never runs and the flag stays true, so the achievement unlocks.
            for (int i = 0; (i < userInfo.LevelRecords.Count) && (gameCompleted != false); i++)
            {
                gameCompleted = userInfo.LevelRecords[i].BestScoreNormal > 0;
            }

            if (gameCompleted == true)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region GameCompletedTimeTrial

    /// <summary>
    /// Time-trial counterpart of GameCompletedNormal: every level needs a time-trial best score
    /// above zero.
    /// </summary>
    public class GameCompletedTimeTrial : BaseAchievement
    {
        public GameCompletedTimeTrial(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.GameCompletedTimeTrial; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.UserInfo userInfo = manager.Game.UserInfo;
            bool gameCompleted = true;

            for (int i = 0; (i < userInfo.LevelRecords.Count) && (gameCompleted != false); i++)
            {
                gameCompleted = userInfo.LevelRecords[i].BestScoreTimeTrial > 0;
            }

            if (gameCompleted == true)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region AllStarsGameNormal

    /// <summary>
    /// Every level needs both a normal-mode score above zero and an A normal-mode rating.
    /// </summary>
    public class AllStarsGameNormal : BaseAchievement
    {
        public AllStarsGameNormal(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.AllStarsGameNormal; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.UserInfo userInfo = manager.Game.UserInfo;
            bool gameCompleted = true;

            for (int i = 0; (i < userInfo.LevelRecords.Count) && (gameCompleted != false); i++)
            {
                // The score is checked first, so a level rated A but with no score still fails.
                gameCompleted = (userInfo.LevelRecords[i].BestScoreNormal > 0) && 
                    (userInfo.LevelRecords[i].RatingNormal == SyrovioSetupInfo.GameRating.A);
            }

            if (gameCompleted == true)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region AllStarsGameTimeTrial

    /// <summary>
    /// Time-trial counterpart of AllStarsGameNormal, using the time-trial score and rating.
    /// </summary>
    public class AllStarsGameTimeTrial : BaseAchievement
    {
        public AllStarsGameTimeTrial(AchievementsManager manager) :
            base(manager)
        {
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.AllStarsGameTimeTrial; }
        }

        public void OnGameFinished()
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            SyrovioSetupInfo.UserInfo userInfo = manager.Game.UserInfo;
            bool gameCompleted = true;

            for (int i = 0; (i < userInfo.LevelRecords.Count) && (gameCompleted != false); i++)
            {
                gameCompleted = (userInfo.LevelRecords[i].BestScoreTimeTrial > 0) && 
                    (userInfo.LevelRecords[i].RatingTimeTrial == SyrovioSetupInfo.GameRating.A);
            }

            if (gameCompleted == true)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region FinishWith5Enemies

    /// <summary>
    /// Unlocks when a game is won with at least five ordinary enemies still active. Walls, mines,
    /// power-ups and background actors are not counted.
    /// </summary>
    public class FinishWith5Enemies : BaseAchievement
    {
        /// <summary>
        /// The current game's InGameUI while subscribed; its WinGameEvent marks the win.
        /// </summary>
        private InGameUI inGameUI = null;

        public FinishWith5Enemies(AchievementsManager manager) :
            base(manager)
        {
            manager.GameStarted += OnGameStarted;
            manager.GameFinished += OnGameFinished;
        }

       public override AchievementType Type
        {
            get { return AchievementType.FinishWith5Enemies; }
        }

       public void OnGameStarted()
       {
           if ((IsAchieved == true) || (manager.Game == null))
           {
               inGameUI = null;
               return;
           }

           inGameUI = manager.Game.InGameUI;
           // Counting runs when the UI raises its win event, so the enemies are counted at the
           // moment of winning.
           inGameUI.WinGameEvent += OnWinGame;
       }

       public void OnGameFinished()
       {
           if (inGameUI != null)
           {
               inGameUI.WinGameEvent -= OnWinGame;
           }
           inGameUI = null;
       }

       public void OnWinGame(object sender)
       {
           if (manager.Game == null) return;
           int numEnemiesLeft = 0;

           Logic.EnemiesManager enemiesManager = manager.Game.EnemiesManager;

           // Example: 8 active enemies, of which 2 are walls and 1 is a background actor, count as
           // 5 and unlock. One more background actor would make it 4 and not unlock.
           for (int i = 0; i < enemiesManager.NumEnemies; i++)
           {
               Logic.BaseEnemy enemy = enemiesManager.GetEnemy(i);

               Boolean isValid = (!(enemy is Logic.Enemies.WallEnemy)) &&
                   (!(enemy is Logic.Enemies.MineEnemy)) &&
                   (!(enemy is Logic.Enemies.PowerUp)) &&
                   (enemy.IsBackgroundActor == false);

               if ((isValid == true) && (enemy.Active == true))
               {
                   numEnemiesLeft++;
               }
           }

           if (numEnemiesLeft >= 5)
           {
               Achieved();
           }

       }
    }

    #endregion

    #region FinishWitn1SecLeft

    /// <summary>
    /// Unlocks when a time-trial game is won with under 1.5 seconds left on the clock.
    /// </summary>
    public class FinishWitn1SecLeft : BaseAchievement
    {
        private InGameUI inGameUI = null;

        public FinishWitn1SecLeft(AchievementsManager manager) :
            base(manager)
        {
            manager.GameStarted += OnGameStarted;
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.FinishWitn1SecLeft; }
        }

        public void OnGameStarted()
        {
            if ((IsAchieved == true) || (manager.Game == null))
            {
                inGameUI = null;
                return;
            }

            inGameUI = manager.Game.InGameUI;
            inGameUI.WinGameEvent += OnWinGame; 
        }

        public void OnGameFinished()
        {
            if (inGameUI != null)
            {
                inGameUI.WinGameEvent -= OnWinGame;
            }
            inGameUI = null;
        }

        public void OnWinGame(object sender)
        {
            if ((IsAchieved == true) || (manager.Game == null)) return;

            // Example: a TimeLeft of 1.2 unlocks and 1.5 does not. A normal game never unlocks,
            // however much time is left.
            if ((manager.Game.GameType == SyrovioSetupInfo.GameType.TimeTrial) && (manager.Game.TimeLeft < 1.5f))
            {
                Achieved();
            }
        }
    }

    #endregion

    #region KillEnemyInIce

    /// <summary>
    /// Unlocks when player 0 kills an enemy while standing where the canvas slows movement.
    /// </summary>
    public class KillEnemyInIce : BaseAchievement
    {
        private Logic.Player player = null;

        public KillEnemyInIce(AchievementsManager manager) :
            base(manager)
        {
            manager.GameStarted += OnGameStarted;
            manager.GameFinished += OnGameFinished;            
        }

        public override AchievementType Type
        {
            get { return AchievementType.KillEnemyInIce; }
        }

        public void OnGameStarted()
        {
            if ((IsAchieved == true) || (manager.Game == null))
            {
                player = null;
                return;
            }

            player = manager.Game.PlayerManager.GetPlayer(0);
            player.PlayerKillsEnemyEvent += OnPlayerKillsEnemy;
        }

        public void OnGameFinished()
        {
            if (player != null)
            {
                player.PlayerKillsEnemyEvent -= OnPlayerKillsEnemy;
            }
            player = null;
        }

        /// <summary>
        /// Relies on player being set. That holds while subscribed, because OnGameStarted assigns
        /// player before attaching this handler.
        /// </summary>
        public void OnPlayerKillsEnemy(object sender)
        {
            if (IsAchieved == true) return;

            // Check if the player is in ice
            float slowdown = manager.Game.Canvas.GetSlowdownFactorForPosition(player.CollisionCircleRadius, player.ActorPos, true);
            // A factor of 1 means no slowdown, and any value below it counts. The sample uses the
            // player's radius and position at the moment of the kill, not the enemy's.
            if ( slowdown < 1.0f)
            {
                Achieved();
            }
        }
    }

    #endregion

    #region FinishWith2Crabs

    /// <summary>
    /// Unlocks when a game is won with at least two crabs still active.
    /// </summary>
    public class FinishWith2Crabs : BaseAchievement
    {
        private InGameUI inGameUI = null;

        public FinishWith2Crabs(AchievementsManager manager) :
            base(manager)
        {
            manager.GameStarted += OnGameStarted;
            manager.GameFinished += OnGameFinished;
        }

        public override AchievementType Type
        {
            get { return AchievementType.FinishWith2Crabs; }
        }

        public void OnGameStarted()
        {
            if ((IsAchieved == true) || (manager.Game == null))
            {
                inGameUI = null;
                return;
            }

            inGameUI = manager.Game.InGameUI;
            inGameUI.WinGameEvent += OnWinGame; 
        }

        public void OnGameFinished()
        {
            if (inGameUI != null)
            {
                inGameUI.WinGameEvent -= OnWinGame;
            }
            inGameUI = null;
        }

        public void OnWinGame(object sender)
        {
            if (manager.Game == null) return;
            int numCrabsLeft = 0;

            Logic.EnemiesManager enemiesManager = manager.Game.EnemiesManager;

            for (int i = 0; i < enemiesManager.NumEnemies; i++)
            {
                Logic.BaseEnemy enemy = enemiesManager.GetEnemy(i);

                // Only crabs that are still active count as remaining.
                Boolean isValid = (enemy.Type == SyrovioSetupInfo.EnemyType.Crab);

                if ((isValid == true) && (enemy.Active == true))
                {
                    numCrabsLeft++;
                }
            }

            // Example: three crabs with one inactive count as 2 and unlock.
            if (numCrabsLeft >= 2)
            {
                Achieved();
            }

        }
    }

    #endregion

    #endregion

}
