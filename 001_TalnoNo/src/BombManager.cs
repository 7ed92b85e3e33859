/*
 * BombManager runs the player's artillery charges. It keeps a pool of 64 Bombs plus a
 * DisplayBombManager for the falling-shell visuals. In placing mode each PlayerBombRequest spawns
 * bombs at the cursor and uses up one of maxBombs charges. When the charges run out it switches to
 * reloading. reloadTimer then counts down from 1 using statReloadTime; at 0 the charges refill, a
 * RELOAD COMPLETE message appears at the building and placing resumes. Every Update also updates
 * each bomb. Bombs call BombDetonated, and both placing and detonation ask the optional cannon to
 * re-aim. SuperBombMode sets up these stats for the upgraded cannon.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    class BombManager
    {
        private const int TOTALMAXBOMBS = 64;
        enum BombManagerState
        {
            placing,
            reloading
        }

        DisplayBombManager displayBombManager;
        BombManagerState bombManagerState = BombManagerState.placing;
        Bomb[] bombs;
        /// <summary>
        /// Counts requests used since the last reload, not bombs. Available charges are maxBombs −
        /// bombIndex.
        /// </summary>
        int bombIndex;
        BombCannon bombCannon;
        
        /// <summary>
        /// These defaults apply until SetStats and SetMaxBombs are called.
        /// </summary>
        float statFuseTime = 5f;
        float statReloadTime = 6f;
        int statBarrageAmount = 1;
        int deviation = 2;
        int maxBombs = 1;
        
        /// <summary>
        /// Only meaningful while reloading. It runs from 1 down to 0.
        /// </summary>
        float reloadTimer = 0f;
        
        public BombManager(EventHandler<GenericArgs> killEvent, BombCannon cannon)
        {
            displayBombManager = new DisplayBombManager();
                
            bombCannon = cannon;
            
            bombs = new Bomb[TOTALMAXBOMBS];
            
            for(int i = 0; i < bombs.Length; i++)
            {
                bombs[i] = new Bomb(killEvent);
            }
            
            SetMaxBombs(maxBombs);
        }
        
        public bool isReloading
        {
            get { return bombManagerState == BombManagerState.reloading; }
        }
        
        public int MaxBombs
        {
            get { return maxBombs; }
        }
        
        public Bomb[] allbombs
        {
            get { return bombs; }
        }
        
        public float ReloadTimer
        {
            get { return reloadTimer; }
        }
        
        public void Reset()
        {
            for(int i = 0; i < bombs.Length; i++)
            {
                bombs[i].Reset();
            }
            bombIndex = 0;
            
            bombManagerState = BombManagerState.placing;

            displayBombManager.Reset();
        }
        
        public void SetStats(float reload, float fuse, int barrageLevel, int Deviation)
        {
            statFuseTime = fuse;
            statReloadTime = reload;
            // The barrage level is clamped to a valid index. For example, -1 uses
            // BARRAGEAMOUNTS[0] and too large a level uses the last entry.
            int level = Helpers.Clamp(barrageLevel, 0, Constants.BARRAGEAMOUNTS.Length-1);
            statBarrageAmount = Constants.BARRAGEAMOUNTS[level];
            deviation = Deviation;
        }

        public void SetMaxBombs(int amount)
        {
            maxBombs = amount;
        }
        
        public void Update(float elapsedTime, float gameTime, World world, GameMessageManager gameMessageManager, Point bldCenter)
        {
            displayBombManager.Update(gameTime);
            
            if(bombManagerState == BombManagerState.reloading)
            {
                // When the timer reaches 0, the charges refill and placing mode returns.
                reloadTimer = Helpers.Clamp(reloadTimer - Helpers.GetDelta(gameTime, statReloadTime), 0f, 1f);
                
                if(reloadTimer <= 0f)
                {
                    Assets.screenManager.audiomanager.PlaySound("reloaddone", Helpers.RandFloat(0.95f, 1.05f));
                    bombIndex = 0;
                    ActivatePlacingMode();
                    
                    if(bldCenter != null)
                    {
                        gameMessageManager.AddMessage(new string[2] { "RELOAD", "COMPLETE" }, bldCenter.X / Constants.TILESIZE, bldCenter.Y / Constants.TILESIZE, Color.White);
                    }
                }
            }
            
            // Bombs are updated in both modes, so bombs placed before a reload still tick and
            // barrage during it.
            for(int i = 0; i < bombs.Length; i++)
            {
                bombs[i].Update(elapsedTime, gameTime, world, this);
            }
        }
        
        public void BombDetonated()
        {
            if(bombCannon == null)
            {
                return;
            }
            
            bombCannon.ShouldUpdateAimData();
        }
        
        int GetActiveBombs
        {
            get { return bombIndex; }
        }
        
        public int GetAvailableBombs
        {
            get { return maxBombs - bombIndex; }
        }
        
        public bool PlayerBombRequest(int cursorX, int cursorY)
        {
            return PlayerBombRequest(cursorX, cursorY, 1);
        }
        
        /// <summary>
        /// With amount above 1, several bombs spawn at the same cursor but only one charge is used.
        /// </summary>
        public bool PlayerBombRequest(int cursorX, int cursorY, int amount)
        {
            if(bombManagerState == BombManagerState.placing && GetActiveBombs < maxBombs)
            {
                for(int i = 0; i < amount; i++)
                {
                    SpawnBomb(cursorX, cursorY);
                }
                
                bombIndex++;

                // The last charge switches straight to reloading, so further requests return false
                // until the reload finishes.
                if(GetActiveBombs >= maxBombs)
                {
                    ActivateReloadMode();
                }
                
                return true;
            }
            return false;
        }
        
        public void ActivateReloadMode()
        {
            Assets.screenManager.audiomanager.PlaySound("artyreload");
            bombManagerState = BombManagerState.reloading;
            reloadTimer = 1f;
        }

        void ActivatePlacingMode()
        {
            bombManagerState = BombManagerState.placing;
        }
        
        bool SpawnBomb(int cursorX, int cursorY)
        {
            // This local shadows the field bombIndex; the charge counter is not changed here.
            int bombIndex = findAvailableBomb();
            
            if(bombIndex < 0)
            {
                return false;
            }
            
            Point[] ImpactPoints = GenerateImpactPoints(statBarrageAmount, cursorX, cursorY);

            bombs[bombIndex].PlaceBomb(cursorX, cursorY, statFuseTime, ImpactPoints);
            
            // Only the first Length − 1 points are struck, so only those get a display shell.
            // Point i's lifespan is its strike time, fuse + i × GAME_BARRAGEGAP, minus
            // GAME_DISPLAYBOMB_FALLTIME.
            for(int i = 0; i < ImpactPoints.Length-1; i++)
            {
                float lifespan = statFuseTime + (i * Constants.GAME_BARRAGEGAP) - Constants.GAME_DISPLAYBOMB_FALLTIME;
                displayBombManager.AddDisplayBomb(ImpactPoints[i].X, ImpactPoints[i].Y, lifespan);
            }
            
            if(bombCannon != null)
            {
                bombCannon.ShouldUpdateAimData();
            }
            
            return true;
        }
        
        Point[] GenerateImpactPoints(int amount, int cursorX, int cursorY)
        {
            // One point more than amount, since the bomb skips the last entry; each is within
            // ±deviation tiles of the cursor.
            Point[] ImpactPoints = new Point[amount+1];
            
            for(int i = 0; i < ImpactPoints.Length; i++)
            {
                ImpactPoints[i] = new Point(cursorX + Helpers.RandInt(-deviation, deviation), cursorY + Helpers.RandInt(-deviation, deviation));
            }
            
            return ImpactPoints;
        }
        
        /// <summary>
        /// Returns the first bomb in the ready state, or -1 when all 64 are busy.
        /// </summary>
        int findAvailableBomb()
        {
            for(int i = 0; i < bombs.Length; i++)
            {
                if(bombs[i].isReady)
                {
                    return i;
                }
            }
            return -1;
        }
        
        public void Draw() 
        {
            for(int i = 0; i < bombs.Length; i++)
            {
                bombs[i].Draw();
            }
        }
        
        public void Draw3D() 
        {
            displayBombManager.Draw3D();
        }
    }
    
    /// <summary>
    /// A BombMode set up from the player's elephantbirdLevel upgrade: a charge count from
    /// ELEPHANTBIRDAMOUNTS and fixed forced stats.
    /// </summary>
    class SuperBombMode : BombMode
    {
        public SuperBombMode()
        {

        }
        
        public override void Reset()
        {
            // The base reset runs first; the stats set after it then apply.
            base.Reset();
            
            int level = OwnerGeoscape.player1.UpgradeArray(UpgradeType.elephantbirdLevel);
            // Without the upgrade the barrage is capped at BARRAGEAMOUNTS[1]; with any level it
            // uses Length - 1; both are passed as a level index.
            int maxBarrage = level <= 0 ? 1 : Constants.BARRAGEAMOUNTS.Length - 1;
            // The upgrade level is used directly as the index into ELEPHANTBIRDAMOUNTS.
            int amount = Constants.ELEPHANTBIRDAMOUNTS[level];
            
            SetMaxBombs(amount);
            ForceStats(2.5f, 2f, maxBarrage);
            
            SetHovertip("ELEPHANTBIRD Cannon", "MOCO Bombard", "Planetkiller cannon array.");
        }
        
        /// <summary>
        /// Returns a label only when the mode is available and bldIndex is negative. Otherwise it
        /// returns null.
        /// </summary>
        public override string ReadyForAction()
        {
            if(!isAvailable)
            {
                return null;
            }
            
            if(bldIndex < 0)
            {
                return "Elephantbird crew";
            }
            
            return null;
        }
    }
}
