/*
 * Drives an enemy that chases the nearest playing player once that player is within
 * DetectionRadius, using a separate chase speed, and otherwise uses the base speed. It subscribes
 * to its own ReboundEvent, whose handler starts a timer that suspends chasing for one second.
 * Update sets dir and speed before calling base.Update, so the base update sees the direction and
 * speed chosen this frame.
 */
using SyrovioSetupInfo;
using Microsoft.Xna.Framework;

namespace Logic.Enemies
{
    public class HunterEnemy : BasicEnemy
    {
        public const float TimeNotToFollowPlayerAfterThreadRebound = 1.0f;

        protected float timerNotToFollowPlayer = 0.0f;
        public HunterEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
        }

        public override EnemyType Type
        {
            get { return EnemyType.Hunter; }
        }

        #region Setup Getters

        public float DetectionRadius
        {
            get { return setupInfo.HunterDetectionRadius; }
        }

        public float SpeedInsideDetectionRadius
        {
            get { return setupInfo.HunterSpeedInsideDetectionRadius; }
        }
        #endregion

        public override void LoadContent()
        {
            // The handler is attached before the base loads and detached after it unloads, so the
            // two calls mirror each other.
            RegisterCallbacks(true);
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
            RegisterCallbacks(false);
        }

        protected override void RegisterCallbacks(bool register)
        {
            base.RegisterCallbacks(register);
            if (register)
            {
                this.ReboundEvent += OnThreadReboundEvent;
            }
            else
            {
                this.ReboundEvent -= OnThreadReboundEvent;
            }
        }

        public override void Reset(Vector2 pos, Vector2 dir)
        {
            base.Reset(pos, dir);
            timerNotToFollowPlayer = 0.0f;
        }

        public override void Update(float deltaTime)
        {
            // While the timer is positive, pursuit is skipped; with the 1.0 second value at 60
            // updates per second that lasts about 60 frames.
            if (timerNotToFollowPlayer <= 0.0f)
            {
                float nearestPlayerDistSq;
                Player nearestPlayer;
                FindNearestPlayer(out nearestPlayer, out nearestPlayerDistSq);

                // Squared distances avoid a square root; with no playing player the distance stays
                // float.MaxValue and the else branch keeps the base speed.
                float realDetectionRadiusSq = DetectionRadius * DetectionRadius;
                if (nearestPlayerDistSq <= realDetectionRadiusSq)
                {
                    // The direction is recomputed from scratch each frame, so the hunter turns
                    // straight toward the player with no gradual steering.
                    dir = nearestPlayer.ActorPos - pos;
                    dir.Normalize();
                    speed = setupInfo.HunterSpeedInsideDetectionRadius;
                }
                else
                    speed = setupInfo.Speed;
            }
            else
            {
                speed = setupInfo.Speed;
                timerNotToFollowPlayer -= deltaTime;
            }
            base.Update(deltaTime);
        }

        public override void DebugRender()
        {
            if (Dead)
                return;
            base.DebugRender();
            var posVector3 = new Vector3(pos.X, pos.Y, 0.0f);
            manager.Drawer.DrawCircle(posVector3, Vector3.UnitZ, DetectionRadius, 13, Color.Yellow);
        }

        /// <summary>
        /// Players that are null or not in the Playing state are skipped, so nearestPlayer stays
        /// null and the distance stays float.MaxValue when nobody is playing.
        /// </summary>
        protected void FindNearestPlayer(out Player nearestPlayer, out float nearestPlayerDistSq) 
        {
            // find the nearest player
            nearestPlayerDistSq = float.MaxValue;
            nearestPlayer = null;
            for (int i = 0; i < manager.Canvas.PlayerManager.NumPlayers; i++)
            {
                Player p = manager.Canvas.PlayerManager.GetPlayer(i);
                if (p == null || p.CurrentState != Player.State.Playing)
                    continue;
				
                float distSq = Vector2.DistanceSquared(pos, p.ActorPos);
                if (distSq < nearestPlayerDistSq)
                {
                    nearestPlayer = p;
                    nearestPlayerDistSq = distSq;
                }
            }
        }
        ///////////////////////
        // EVENT DELEGATES   //
        ///////////////////////
        public void OnThreadReboundEvent(object sender, Vector2 pos, Vector2 insideDir)
        {
            // Every rebound restarts the full delay, even if one is already running.
            timerNotToFollowPlayer = TimeNotToFollowPlayerAfterThreadRebound;
        }
    }
}
