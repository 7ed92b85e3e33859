/*
 * Runs an enemy that carries a fixed pool of mine enemies and drops one at a time at its current
 * position and heading. The constructor has the manager create MaxNumMines mines up front, and
 * Reset parks them all as Dead, so a Dead mine means one still held by the bomber. Update adds up
 * elapsed time and, once the jittered period has passed and a held mine exists, DropMine takes the
 * first Dead mine and resets it in place. NumMinesLeft and FirstMineUnused both scan the same
 * array for Dead entries.
 */
using SyrovioSetupInfo;
using Microsoft.Xna.Framework;

namespace Logic.Enemies
{
    public class BomberEnemy : BasicEnemy
    {
        /// <summary>
        /// Pool built once in the constructor; when the mine description is missing it is an empty
        /// array rather than null, so every loop over it simply does nothing.
        /// </summary>
        protected MineEnemy[] mines;
        protected float timeSinceLastBombDrop = 0.0f;
        /// <summary>
        /// Starts at 5 seconds whatever the setup says; only after the first drop is it derived
        /// from MineDropPeriod.
        /// </summary>
        protected float nextMineDropPeriod = 5.0f;

        public BomberEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
            System.Diagnostics.Debug.Assert(MaxNumMines <= 10,
                "Do you really need more than 10 mines?! They are expensive to have, you know?");
            EnemyDesc mineDesc = EnemyDescManager.Instance.GetEnemy(setupInfo.BomberMineName);
            if (mineDesc != null)
            {
                mines = new MineEnemy[MaxNumMines];
                for (int i = 0; i < MaxNumMines; i++)
                {
                    var mineInstance = new EnemyInstance();
                    mineInstance.EnemyName = setupInfo.BomberMineName;
                    mineInstance.InitialPos = instanceInfo.InitialPos;
                    mineInstance.InitialDir = instanceInfo.InitialDir;

                    mines[i] = manager.CreateEnemy(mineInstance) as MineEnemy;
                    System.Diagnostics.Debug.Assert(mines[i] != null,
                        "Error! The given mine name (" + setupInfo.BomberMineName + ") is not a valid Mine enemy!");
                }
            }
            else
                mines = new MineEnemy[0];
            // Parks every freshly created mine as Dead, so none is in play until it is dropped.
            Reset(instanceInfo.InitialPos, instanceInfo.InitialDir);
        }

        public override EnemyType Type
        {
            get { return EnemyType.Bomber; }
        }

        internal MineEnemy[] Mines
        {
            get { return mines; }
        }

        public float TimeSinceLastBombDrop
        {
            get { return timeSinceLastBombDrop; }
        }

        public int MaxNumMines
        {
            get { return setupInfo.BomberMaxNumMines; }
        }

        public float MineDropPeriod
        {
            get { return setupInfo.BomberMineDropPeriod; }
        }

        public int NumMinesLeft
        {
            get
            {
                int count = 0;
                for (int i = 0; i < mines.Length; i++)
                {
                    if (mines[i].Dead)
                        ++count; // we count the mines that are still available.
                }
                return count;
            }
        }

        public MineEnemy FirstMineUnused
        {
            get
            {
                for (int i = 0; i < mines.Length; i++)
                {
                    if (mines[i].Dead)
                        return mines[i];
                }
                return null;
            }
        }

        public override void Reset(Vector2 pos, Vector2 dir)
        {
            base.Reset(pos, dir);
            timeSinceLastBombDrop = 0.0f;
            // Lets Reset run safely before the constructor has assigned the mines array.
            if (mines != null)
            {
                foreach (var mine in mines)
                {
                    mine.Reset(pos, dir);
                    mine.Dead = true; // mark as not initialized as a mine, otherwise they would start spawning from the beginning level b0y!
                }
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            if (!Dead)
            {
                // Used to drop bombs.
                timeSinceLastBombDrop += deltaTime;
                // The timer resets only on a drop, so with every mine in play it keeps growing,
                // and a mine that becomes Dead again is dropped on the next update.
                if (timeSinceLastBombDrop > nextMineDropPeriod && NumMinesLeft > 0)
                {
                    DropMine();
                    timeSinceLastBombDrop = 0.0f;
                    // Randomly alter the period to add a bit of randomness to the time of drop.
                    nextMineDropPeriod = MineDropPeriod * (1.0f + 0.2f*(float)manager.Rand.NextDouble() - 0.1f);
                }
            }
        }

        public override void DebugRender()
        {
            base.DebugRender();
        }

        ///////////////////////
        // PROTECTED METHODS //
        ///////////////////////

        protected void DropMine()
        {
            var mine = FirstMineUnused;
            if (mine == null)
                return;

            // Resetting moves the parked mine to the bomber's current pose; unlike the bomber's
            // Reset, Dead is not set back to true afterwards.
            mine.Reset(ActorPos, ActorDir);
        }

    }

}
