/*
 * Owns every enemy and power-up of a level in one array and drives them through a small state
 * machine. The constructor sizes that array from the level description, fills it through
 * CreateEnemy and CreatePowerUps, counts the enemies that matter for respawning and queues the
 * rest for staggered appearance. Update first releases queued enemies one by one
 * (CreatingCharacters), then processes pending respawns (Playing), and after the canvas raises its
 * game-finished event kills one enemy per interval (KillAllEnemies). Respawns are retried every
 * frame at random positions until a collision-free spot appears, and a slow-down power-up exposes
 * a time multiplier that fades in. LoadContent must run before Update, AsyncUpdate or Render,
 * because it strips null entries that those loops would dereference.
 */
namespace Logic
{
    using System;
    using System.Collections.Generic;
   
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    using Shared.Utils;
    using Shared.Graphics;
    using Shared.GameStateMachine;

    using SyrovioSetupInfo;

    using Logic.Enemies;
    using Graphics;

    /// <summary>
    /// This class is in charge of handling all the aspects regarding the body of the game:
    /// - Creating the enemies
    /// - Updating them
    /// - Requesting rendering
    /// </summary>
    public class EnemiesManager
    {
        #region State
        #region Constants: State
        /// <summary>
        /// Used by the CreatePowerUps loop; the constructor reserves a literal 4 slots, so both
        /// numbers must change together or the array overflows or keeps null slots.
        /// </summary>
        public const int MaxNumPowerUpsPerLevel             = 4;
        public const float TimeBetweenCreations             = 0.15f;
        public const float TimeBetweenEnemyKillings         = 0.15f;
        public const float SlowDownFadeInOutTime            = 0.5f;
        /// <summary>
        /// Multiplier reached once the slow-down has fully faded in: enemies then run at half
        /// speed.
        /// </summary>
        private const float SlowDownTimeFactor              = 0.5f;
        #endregion
        #region Variables: State
        protected GameSetupInfo setupInfo;
        protected Canvas canvas;
        protected BaseCamera camera;
        protected ParticleSystemManager particleSystemManager;
        private SpriteBatch   spriteBatch = null;
        protected MegaTexture megaTexture;
        protected MegaTextureBatch batchRender;
        /// <summary>
        /// Level enemies first, in level order, followed by the power-up slots; LoadContent may
        /// shrink and reorder it by removing nulls.
        /// </summary>
        protected BaseEnemy [] enemies;
        /// <summary>
        /// Power-ups created up front but not yet placed; SpawnPowerUp pops from the end, so each
        /// one appears at most once per level.
        /// </summary>
        protected List<PowerUp> unusedPowerUps;

        /// <summary>
        /// Enemies waiting for their staggered first appearance, consumed from the front by
        /// UpdateCreatingPlayers.
        /// </summary>
        protected List<BaseEnemy> enemiesNotYetCreated = new List<BaseEnemy>();
        protected float timeSinceLastCreation = 0;
        protected float timeSinceLastKilledEnemy = 0;
        protected Random rand;
        protected State state = State.CreatingCharacters;

        protected int numEnemiesAtStart = 0;
        protected int numActiveEnemies = 0;

        /// <summary>
        /// Enemies waiting for a free spot; an entry leaves only when DoRespawnEnemy manages to
        /// place it.
        /// </summary>
        protected List<BaseEnemy> listEnemiesPendingRespawn = new List<BaseEnemy>();

        private bool slowDownActive = false;            // True for the time of the power-up.
        private float elapsedSlowDownTime = 0;          // Counts the time since we've slowed down the game due to a power-up.
        private float targetSlowDownTime = 0;           // The amount of time we're going to slow-down the game as a response to a power-up.

        /// <summary>
        /// Multiplies the respawn time requested by each enemy.
        /// </summary>
        public static float RespawnTimeFactor = 1; //To use for updating the requested respawn time.
        #endregion
        #region Constructor: State
        public EnemiesManager(GameSetupInfo setupInfo, Canvas canvas, BaseCamera camera, ParticleSystemManager particleSystemManager, ILoadingProgressMgr progressMgr)
        {
            this.setupInfo = setupInfo;
            this.canvas = canvas;
            this.camera = camera;
            this.particleSystemManager = particleSystemManager;
            this.spriteBatch = new SpriteBatch(this.setupInfo.Graphics);
            this.megaTexture = SharedMegaTextures.EnemiesMegaTexture;
            this.batchRender = new MegaTextureBatch(this.setupInfo.Graphics, null, this.megaTexture);

            NestedLoadingProgressMgr.ReportPercentage(progressMgr, 40);

            LevelDesc level = setupInfo.Level;
            System.Diagnostics.Debug.Assert(level != null, "Are we loading a level that doesn't exist?!");

            // Find out how many enemies we must create.
            int numEnemies = level.Enemies.Count;
            // Bombers also get room for their maximum number of mines, e.g. three level enemies,
            // one a bomber with 5 mines, give 3 + 5 = 8 slots before power-ups.
            for (int i = 0; i < level.Enemies.Count; ++i)
            {
                System.Diagnostics.Debug.Assert(level.Enemies[i].EnemyDesc != null, "There's an invalid enemy!");
                if (level.Enemies[i].EnemyDesc != null && level.Enemies[i].EnemyDesc.Type == EnemyType.Bomber)
                {
                    numEnemies += level.Enemies[i].EnemyDesc.BomberMaxNumMines;
                }
            }

            // We make room for the power-ups too (which is always the same number).
            int numPowerUps = 4;
            this.enemies = new BaseEnemy[numEnemies + numPowerUps];

            // Create the enemies of the level.
            int enemyCount = 0;
            // Only level enemies are created here; enemyCount ends at level.Enemies.Count and
            // CreatePowerUps continues from there.
            for (int i = 0; i < level.Enemies.Count; ++i, ++enemyCount)
            {
                this.enemies[enemyCount] = this.CreateEnemy(level.Enemies[i]);
            }
            System.Diagnostics.Debug.Assert(enemyCount + numPowerUps == this.enemies.Length, "Error counting the number of enemies!");

            // Create power-ups.
            this.CreatePowerUps(ref enemyCount);

            // The number of active (alive) enemies starts as the number of enemies at the start.
            // Counted as Update counts the active ones.
            for (int i = 0; i < level.Enemies.Count; ++i)
            {
                BaseEnemy e = this.enemies[i];
                // Only the level-enemy indices are scanned, so power-ups never count towards the
                // starting number.
                if (e != null && CountsForRespawns(e)) ++this.numEnemiesAtStart;
            }
            this.numActiveEnemies = this.numEnemiesAtStart;
            this.GenerateListOfEnemiesToCreate();

            // Seeded with the enemy count, so respawn positions and directions follow the same
            // sequence for levels of the same size.
            this.rand = new Random(numEnemies);

            NestedLoadingProgressMgr.ReportPercentage(progressMgr, 100);
        }
        #endregion
        #region Properties: State
        public GraphicsDevice Graphics
        {
            get { return this.setupInfo.Graphics; }
        }
        public Microsoft.Xna.Framework.Content.ContentManager Content
        {
            get { return this.setupInfo.Content; }
        }
        public DrawHelper Drawer
        {
            get { return this.setupInfo.Drawer; }
        }
        public Canvas Canvas
        {
            get { return this.canvas; }
        }
        public BaseCamera Camera
        {
            get { return this.camera; }
            set { this.camera = value; }
        }
        public MegaTexture MegaTexture
        {
            get { return this.megaTexture; }
        }
        public MegaTextureBatch BatchRender
        {
            get { return this.batchRender; }
        }
        public State CurrState
        {
            get { return this.state; }
        }
        public int NumEnemies
        {
            get { return this.enemies.Length; }
        }
        public int NumEnemiesAtStart
        {
            get { return this.numEnemiesAtStart; }
        }
        public int NumActiveEnemies
        {
            get { return this.numActiveEnemies; }
        }
        public ParticleSystemManager ParticleSystemManager
        {
            get { return this.particleSystemManager; }
        }
        public Random Rand
        {
            get { return this.rand; }
        }
        public float SlowDownPowerUpTimeMultiplier
        {
            get
            {
                // Returns 1 when no slow-down is running, so callers can multiply by it
                // unconditionally.
                if (!this.slowDownActive) return 1;

                float factor = EnemiesManager.SlowDownTimeFactor;
                if (this.elapsedSlowDownTime < EnemiesManager.SlowDownFadeInOutTime)
                {
                    // Linear fade from 1 towards 0.5 during the first half second; at 0.25 seconds
                    // f is 0.5 and the factor is 1 - 0.5 + 0.25 = 0.75.
                    float f = this.elapsedSlowDownTime / EnemiesManager.SlowDownFadeInOutTime;
                    factor = 1 - f + f * EnemiesManager.SlowDownTimeFactor;
                }
                else if (this.elapsedSlowDownTime > this.targetSlowDownTime)
                {
                    float f = (float)System.Math.Min(1, (this.elapsedSlowDownTime - this.targetSlowDownTime) / EnemiesManager.SlowDownFadeInOutTime);
                    factor = (1 - f) * EnemiesManager.SlowDownTimeFactor + f;
                }

                return factor;
            }
        }
        public float ElapsedSlowDownPowerUpTime
        {
            get { return this.elapsedSlowDownTime; }
        }
        public float RemainingSlowDowndPowerUpTime
        {
            get { return this.targetSlowDownTime - this.elapsedSlowDownTime; }
        }
        #endregion
        #endregion

        #region Public Methods: State
        public void LoadContent()
        {
            int count = 0;
            // Every enemy loads its content, and any null slot left by CreateEnemy or
            // CreatePowerUps is counted out.
            foreach (BaseEnemy e in enemies)
            {
                System.Diagnostics.Debug.Assert(e != null, "A null enemy?!");
                if (e != null)
                {
                    ++count;
                    e.LoadContent();
                }
            }
            if (count != this.enemies.Length)
            {
                // Rebuilds the array without nulls so later loops can call into each element
                // without checks; indices returned by GetEnemy shift accordingly.
                List<BaseEnemy> list = new List<BaseEnemy>(count);
                foreach (BaseEnemy e in enemies)
                {
                    if (e != null) list.Add(e);
                }
                this.enemies = list.ToArray();
            }

            this.megaTexture.AddTexture(null);  // Put the white texture first.

            this.RegisterCallbacks(true);
        }
        public void UnloadContent()
        {
            // Unregisters before canvas is cleared, since RegisterCallbacks dereferences it; after
            // this call the manager cannot be used again.
            this.RegisterCallbacks(false);

            foreach (BaseEnemy e in this.enemies)
            {
                if (e != null) e.UnloadContent();
            }
            this.enemies = null;
            this.canvas = null;
            this.setupInfo = null;
        }

        public virtual BaseEnemy CreateEnemy(EnemyInstance info)
        {
            // Returns null for a missing description or, below, for an unknown type; the
            // constructor stores those nulls and LoadContent removes them.
            if (info == null || info.EnemyDesc == null) return null;

            BaseEnemy enemy = null;
            switch(info.EnemyDesc.Type)
            {
                // Normal enemies.
                case EnemyType.PingPong:           enemy = new BasicEnemy(this, info); break;
                case EnemyType.Jellyfish:       enemy = new JellyfishEnemy(this, info); break;
                case EnemyType.Worm:            enemy = new WormEnemy(this, info); break;
                case EnemyType.Hunter:          enemy = new HunterEnemy(this, info); break;
                case EnemyType.Kamikaze:        enemy = new KamikazeEnemy(this, info); break;
                case EnemyType.Mine:            enemy = new MineEnemy(this, info); break;
                case EnemyType.Bomber:          enemy = new BomberEnemy(this, info); break;
                case EnemyType.Wall:            enemy = new WallEnemy(this, info); break;
                case EnemyType.Lava:            enemy = new LavaEnemy(this, info); break;
                case EnemyType.SlowDownArea:        enemy = new SlowDownAreaEnemy(this, info); break;
                case EnemyType.BackgroundMonster: enemy = new BackgroundMonster(this, info); break;
                case EnemyType.BackgroundFishBank: enemy = new BackgroundFishBank(this, info); break;

                // Power-ups.
                case EnemyType.PowerUp:         enemy = new PowerUp(this, info); break;

                default:
                    System.Diagnostics.Debug.Assert(false, "Unknown type of enemy! Is it a new enemy and you just "
                        + "need to update this function or is it an error?");
                    break;
            }
            return enemy;
        }

        /// <summary>
        /// Creates power-ups, but doesn't add them to the level, so they won't appear until we request it.
        /// </summary>
        private void CreatePowerUps(ref int enemyCount)
        {
            // A fresh, unseeded generator, so the chosen power-ups differ from run to run, unlike
            // the seeded rand used for respawns.
            Random rand = new Random();
            GameType type = setupInfo.GameType;

            List<EnemyDesc> powerUps = new List<EnemyDesc>();
            EnemyDescManager em = EnemyDescManager.Instance;
            for(int e = 0; e < em.NumEnemies; ++e)
            {
                EnemyDesc desc = em.GetEnemy(e);
                // Only power-up descriptions are candidates, and invulnerability is offered only
                // in the one-life game type.
                if (desc.Type != EnemyType.PowerUp) continue;

                // Check whether we must add it to the list of enemies or not
                PowerUpType pu = desc.PowerUpType;
                if (pu == PowerUpType.Invulnerability && type != GameType.OneLife) continue;

                powerUps.Add(desc);
            }

            System.Diagnostics.Debug.Assert(powerUps.Count > 0, "Are there no valid power-ups for this game mode: " + type + "?!");

            this.unusedPowerUps = new List<PowerUp>();

            // We must create 4 power-ups, by repeating them as necessary.
            for (int i = 0; i < EnemiesManager.MaxNumPowerUpsPerLevel; ++i, ++enemyCount)
            {
                // With no valid power-ups the slot stays null but enemyCount still advances,
                // keeping the array layout fixed.
                if (powerUps.Count <= 0) continue;

                // Picks with repetition, so the same power-up can fill several of the four slots.
                EnemyDesc desc = powerUps[rand.Next(powerUps.Count)];
                EnemyInstance info = new EnemyInstance();
                info.EnemyName = desc.Name;
                info.InitialPos = new Vector2(0, 0);
                info.InitialDir = new Vector2(1, 1);
                this.enemies[enemyCount] = this.CreateEnemy(info);

                // We want to respawn it at an arbitrary moment of the level. For the time being, we keep it unused.
                this.unusedPowerUps.Add(this.enemies[enemyCount] as PowerUp);
            }
        }

        private void GenerateListOfEnemiesToCreate()
        {
            for (int i = 0; i < this.enemies.Length; ++i)
            {
                BaseEnemy enemy = (this.enemies[i]);
                // Walls, background monsters, power-ups and mines are excluded here, so they do
                // not go through the staggered appearance; power-ups appear only through
                // SpawnPowerUp.
                if (enemy == null || enemy is WallEnemy
                    || enemy is BackgroundMonster || enemy is PowerUp || enemy is MineEnemy) continue;

                this.enemiesNotYetCreated.Add(enemy);

                // Marked dead so the enemy stays hidden until UpdateCreatingPlayers switches it to
                // Spawning.
                enemy.CurrState = BaseEnemy.State.Dead;
            }
        }

        /// <summary>
        /// Makes us receive events when the GameFinished method in canvas happens,
        /// so we will know when to stop boss enemies from moving.
        /// </summary>
        private void RegisterCallbacks(bool register)
        {
            if (register)
            {
                this.canvas.GameFinishedEvent += this.OnGameFinished;
            }
            else
            {
                this.canvas.GameFinishedEvent -= this.OnGameFinished;
            }
        }

        // All enemies except for these count to be able to respawn additional enemies.
        private static bool CountsForRespawns(BaseEnemy e)
        {
            // Walls, mines and background actors never count towards the starting or active enemy
            // totals.
            return !(e is WallEnemy) && !(e is MineEnemy) && !e.IsBackgroundActor;
        }

        public void Update(float deltaTime)
        {
            Profiler.Instance.StartProfiling("Enemies Update");

            // All enemies remain still while we are creating them.
            if (this.state == State.CreatingCharacters)
            {
                // Releases the next queued enemy when the interval elapses, and switches to
                // Playing once the queue is empty.
                this.UpdateCreatingPlayers(deltaTime);
            }

            // Update all enemies.
            this.numActiveEnemies = 0;
            foreach (BaseEnemy e in this.enemies)
            {
                // While enemies are still appearing, those already Playing get zero time and stay
                // frozen, whereas spawning, dead and background actors keep receiving real time.
                float elapsed = (this.state == State.CreatingCharacters && !e.IsBackgroundActor && e.CurrState == BaseEnemy.State.Playing) ? 0 : deltaTime;
                e.Update(elapsed);

                float requestedRespawnTime = RespawnTimeFactor * e.RespawnTimer;
                // The condition holds on every frame the enemy stays dead past its time; a
                // non-positive requested time never triggers the canvas queue.
                if (e.Dead && requestedRespawnTime > 0 && e.TimeDead >= requestedRespawnTime)
                {
                   this.canvas.AddEnemyToRespawnQueue(e);
                }

                if (CountsForRespawns(e) && e.Active) ++this.numActiveEnemies;
            }

            // Ask to respawn enemies that we previously asked to be respawned.
            if (this.state != State.KillAllEnemies)
            {
                // Respawns are processed only while not killing everything, so nothing comes back
                // once the game has finished.
                this.UpdatePendingRespawns();
            }
            else
            {
                this.UpdateKillAllEnemies(deltaTime);
            }

            // Power-ups need some updating.
            this.UpdatePowerUps(deltaTime);

            Profiler.Instance.EndProfiling("Enemies Update");
        }

        public void AsyncUpdate(float deltaTime)
        {
            Profiler.Instance.StartProfiling("EnemiesManager.AsyncUpdate");
            foreach (BaseEnemy e in enemies)
            {
                e.AsyncUpdate(deltaTime);
            }
            Profiler.Instance.EndProfiling("EnemiesManager.AsyncUpdate");
        }

        public void Render(float deltaTime, bool waitingToStart)
        {
            Profiler.Instance.StartProfiling("Enemies Render");

            // Prepare for rendering a 3D model.
            BlendState prevBlend = this.Graphics.BlendState;
            // The device states are saved here and restored after the flush, so the additive,
            // no-cull, no-depth settings never leak into later drawing.
            RasterizerState prevRaster = this.Graphics.RasterizerState;
            DepthStencilState prevDepth = this.Graphics.DepthStencilState;
            this.Graphics.BlendState = BlendState.Additive;
            this.Graphics.RasterizerState = RasterizerState.CullNone;
            this.Graphics.DepthStencilState = DepthStencilState.None;

            // Set camera matrices.
            BasicEffect basic = (this.BatchRender.Effect as BasicEffect);
            this.camera.SetBasicEffect(basic);

            // Send request to draw all enemies.
            foreach (BaseEnemy e in this.enemies)
            {
                // Before the game starts only walls are drawn.
                if (waitingToStart && !(e is WallEnemy)) continue;

                e.Render(deltaTime);
            }
            // Flushed once after every enemy's Render, while the additive settings are still
            // active.
            this.batchRender.Flush();

            // Restore previous state.
            this.Graphics.BlendState = prevBlend;
            this.Graphics.RasterizerState = prevRaster;
            this.Graphics.DepthStencilState = prevDepth;

            Profiler.Instance.EndProfiling("Enemies Render");
        }

        public void DebugRender()
        {
            foreach (BaseEnemy e in this.enemies)
            {
                e.DebugRender();
            }
        }

        public BaseEnemy GetEnemy(int index)
        {
            // Out-of-range indices give null rather than throwing.
            if (index >= 0 && index < this.enemies.Length)
                return this.enemies[index];
            return null;
        }
        #endregion

        #region Private Methods: State
        public void RespawnEnemy(BaseEnemy enemy)
        {
            this.listEnemiesPendingRespawn.Add(enemy);
        }

        /// <summary>
        /// We pick random positions from the set of enemies that are pending respawn. We check whether we can do it by
        /// requesting a new position to canvas. If it cannot, we'll have to wait.
        /// </summary>
        protected void UpdatePendingRespawns()
        {
            int i = 0;
            // The index only advances on failure, because RemoveAt shifts the next entry into the
            // current position.
            while(i < this.listEnemiesPendingRespawn.Count)
            {
                if (this.DoRespawnEnemy(this.listEnemiesPendingRespawn[i]))
                {
                    this.listEnemiesPendingRespawn.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
        }

        protected bool DoRespawnEnemy(BaseEnemy enemy)
        {
            // Randomize a position inside the level bounds
            float x = (float)(this.rand.NextDouble() - 0.5) * this.canvas.Width;
            // Values fall in the range from minus half to plus half of the canvas size, so the
            // canvas is taken as centred on the origin.
            float y = (float)(this.rand.NextDouble() - 0.5) * this.canvas.Height;
            Vector2 pos = new Vector2(x, y);
            pos = this.canvas.Web.FindNearestPointInsideUncoveredArea(pos);

            // Randomize a direction.
            Vector2 dir = new Vector2(
                this.rand.Next(2) != 0 ? 1 : -1,
                this.rand.Next(2) != 0 ? 1 : -1);

            // Check whether the enemy would collide against the web or the walls.
            // If so, we'll have to wait until we have a free space for respawning the enemy.
            Thread thread;
            Vector2 nearestPoint = pos;
            float radius = enemy.CollisionCircleRadius;
            bool collides = this.canvas.CollideAgainstWalls(radius, pos, /*collideAgainstLava=*/true, ref nearestPoint);
            // The web is checked only if the walls did not already collide, because of the
            // short-circuit.
            collides = collides || this.canvas.Web.DoesCircleIntersectWeb(pos, radius, out nearestPoint, out thread);

            bool ret = false;
            if (!collides)
            {
                enemy.Reset(pos, dir);
                ret = true;
            }
            else
            {
                // On failure the enemy is kept dead and stays pending; the next frame tries a new
                // random position.
                enemy.CurrState = BaseEnemy.State.Dead;
            }
            return ret;
        }

        protected void UpdateCreatingPlayers(float deltaTime)
        {
            this.timeSinceLastCreation += deltaTime;
            // With 0.15 seconds between creations, ten queued enemies take about 1.5 seconds to
            // all start spawning; the timer resets to zero, dropping any leftover time.
            if (this.timeSinceLastCreation >= TimeBetweenCreations)
            {
                this.timeSinceLastCreation = 0;

                // Enemies are released in array order, which is the level's order.
                this.enemiesNotYetCreated[0].CurrState = BaseEnemy.State.Spawning;
                this.enemiesNotYetCreated.RemoveAt(0);
            }

            if (this.enemiesNotYetCreated.Count == 0)
            {
                // Once the queue is empty, Update stops calling this method, and frozen Playing
                // enemies start receiving real time.
                this.state = State.Playing;
            }
        }

        protected void UpdateKillAllEnemies(float deltaTime)
        {
            this.timeSinceLastKilledEnemy += deltaTime;
            if (this.timeSinceLastKilledEnemy >= TimeBetweenEnemyKillings)
            {
                this.timeSinceLastKilledEnemy = 0;

                // Find an alive enemy and kill it.
                BaseEnemy enemy = null;
                // The loop does not stop at the first match, so the last alive non-background
                // enemy in array order is killed each interval.
                for (int i = 0; i < enemies.Length; ++i)
                {
                    if (enemies[i].Dead || enemies[i].IsBackgroundActor) continue;

                    enemy = enemies[i];
                }

                // Kill it!
                if(enemy != null) enemy.KillEnemy();
            }
        }

        public void SpawnPowerUp()
        {
            if (this.unusedPowerUps.Count == 0) return;

            // Remove it from the list.
            PowerUp powerup = this.unusedPowerUps[this.unusedPowerUps.Count - 1];
            this.unusedPowerUps.RemoveAt(this.unusedPowerUps.Count - 1);

            // Respawn it though, so it appears around the stage, but is inactive (not visible).
            this.RespawnEnemy(powerup);
            return;
        }

        public void StartPowerUp(PowerUp powerUp)
        {
            switch (powerUp.PowerUpType)
            {
                case PowerUpType.SlowDownEnemies:
                    // We must slow-down all enemies here.
                    this.slowDownActive = true;
                    // A new slow-down restarts from zero, replaying the fade-in even if one was
                    // already running.
                    this.elapsedSlowDownTime = 0;
                    this.targetSlowDownTime = powerUp.PowerUpSlowDownDuration;
                break;

                default: System.Diagnostics.Debug.Assert(false, "We shouldn't receive notifications for this type of power-up: " + powerUp.PowerUpType); break;
            }
        }

        public void UpdatePowerUps(float deltaTime)
        {
            if (this.slowDownActive)
            {
                this.elapsedSlowDownTime += deltaTime;
                // When elapsed time reaches the target the slow-down ends and both timers return
                // to zero, so RemainingSlowDowndPowerUpTime then reads zero.
                this.slowDownActive = (this.elapsedSlowDownTime < this.targetSlowDownTime);
                if (!this.slowDownActive)
                {
                    this.elapsedSlowDownTime = this.targetSlowDownTime = 0;
                }
            }
        }

        public void OnGameFinished(object canvas)
        {
            // From now on Update kills enemies one per interval instead of processing respawns.
            this.state = State.KillAllEnemies;
        }
        #endregion

        public enum State
        {
            CreatingCharacters = 0,
            Playing = 1,
            KillAllEnemies = 2,
        }
    }
}
