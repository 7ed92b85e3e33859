namespace Logic.Enemies
{
    using System;
    using Microsoft.Xna.Framework;
    using Shared.Graphics;
    using Shared.Utils;
    using SyrovioSetupInfo;

    public class BasicEnemy : BaseEnemy
    {
        public event ThreadReboundDelegate ReboundEvent;   // This event must have (Object sender, Vector2 pos, Vector2 insideDir) parameters

        protected float maxAngleChange = 0;
        protected Random rand = new Random();


        public BasicEnemy(EnemiesManager manager, EnemyInstance setupInfo) : base(manager, setupInfo)
        {
            // Places the enemy at its initial position, and AsyncUpdate with zero time brings the
            // rest of its state in line before the first frame.
            this.Reset(setupInfo.InitialPos, setupInfo.InitialDir);
            this.AsyncUpdate(0);
        }

        public override EnemyType Type
        {
            get { return EnemyType.PingPong; }
        }

        protected virtual void RegisterCallbacks(bool register)
        {
            if (register)
            {
                this.ReboundEvent += this.OnReboundEvent;
            }
            else
            {
                this.ReboundEvent -= this.OnReboundEvent;
            }
        }

        #region State
        public override void LoadContent()
        {
            base.LoadContent();     // This will load the texture, if available

            this.RegisterCallbacks(true);
        }

        public override void UnloadContent()
        {
            // Remove callbacks
            this.RegisterCallbacks(false);

            base.UnloadContent();
        }

        public override void Reset(Vector2 pos, Vector2 dir)
        {
            base.Reset(pos, dir);

            // Check whether pos is inside the web, because if it isn't, our algorithm won't work.
            pos = this.Canvas.Web.FindNearestPointInsideUncoveredArea(pos);

            this.maxAngleChange = MathHelper.ToRadians(this.setupInfo.MaxAngleChangeOnCollision);
        }

        public override void Update(float deltaTime)
        {
            if (this.state != State.Playing)
            {
                base.Update(deltaTime);
                return;
            }

            System.Diagnostics.Debug.Assert(!float.IsNaN(this.pos.X) && !float.IsNaN(this.pos.Y), "Wrong position: " + this.pos + "!");

            Vector2 oldPos = this.pos;

            // Advance according to our direction and speed.
            Vector2 expandedPos = this.pos + this.dir * this.Speed * deltaTime;
            Segment2D segment = new Segment2D(this.pos, expandedPos);

            // We must check collisions against the web.
            Vector2 crossingPos;
            Thread thread;
            if (this.Canvas.Web.DoesSegmentCrossWeb(segment, out crossingPos, out thread))
            {
                // The crossing point is turned into a fraction t along the move, so the enemy can
                // be pulled back short of the web.
                float t = segment.GetTFromPoint(crossingPos);
                // Let's normalize
                float dist = t * segment.Length;
                // Moves back only when the crossing is more than one unit along the segment,
                // otherwise the position stays where it was.
                if (dist > 1)
                {
                    dist--;
                    t /= segment.Length;
                    this.pos = segment.GetPoint(t);
                }

                this.dir = this.GenerateNewDirection(this.dir, thread.IsHorizontal);

                if (this.ReboundEvent != null) this.ReboundEvent(this, crossingPos, new Vector2(thread.InsideDirNorm.X, thread.InsideDirNorm.Y));
            }
            else if (this.Canvas.Web.DoesCircleIntersectWeb(expandedPos, this.setupInfo.CollisionCircleRadius, out crossingPos, out thread))
            {
                // We show here that we have crossed the line, since it'd look weird, and then bounce back.
                this.pos = crossingPos;

                this.dir = this.GenerateNewDirection(dir, thread.IsHorizontal);

                Vector2 insideDir = new Vector2(thread.InsideDirNorm.X, thread.InsideDirNorm.Y);
                // The rebound effect is placed one collision radius back from the thread, at the
                // edge of the enemy.
                crossingPos -= insideDir * this.setupInfo.CollisionCircleRadius;

                if (this.ReboundEvent != null) this.ReboundEvent(this, crossingPos, insideDir);
            }
            else
            {
                // DoesCircleIntersectWeb() won't return walls, so we must check for them separatedly.
                Vector2 walls = expandedPos;
                if (this.Canvas.CollideAgainstWalls(this.CollisionCircleRadius, this.pos, /*collideAgainstLava=*/true, ref walls))
                {
                    this.pos = walls;

                    float diffX = System.Math.Abs(walls.X - expandedPos.X);
                    float diffY = System.Math.Abs(walls.Y - expandedPos.Y);
                    // Whichever axis was corrected more tells which wall was hit, e.g. a push of 3
                    // in Y and 0 in X means a horizontal wall.
                    bool isThreadHorizontal = diffY > diffX;
                    this.dir = this.GenerateNewDirection(dir, isThreadHorizontal);

                    // Dividing the correction by its own size gives a unit axis vector of plus or
                    // minus one pointing back inside.
                    Vector2 insideDir = isThreadHorizontal
                        ? new Vector2(0, (walls.Y - expandedPos.Y) / diffY)
                        : new Vector2((walls.X - expandedPos.X) / diffX, 0);
                    crossingPos = this.pos - insideDir * this.setupInfo.CollisionCircleRadius;

                    if (this.ReboundEvent != null) this.ReboundEvent(this, crossingPos, insideDir);
                }
                else
                {
                    this.pos = expandedPos;
                }
            }

            // Check whether we have to kill / are killing players.
            Player.KillReason reason;
            Vector2 killPos;
            Thread threadIntersected;
            Player collidePlayer = this.CheckKillingPlayers(oldPos, this.pos, out reason, out killPos, out threadIntersected);
            // Only the first player found is killed per frame, since CheckKillingPlayers returns
            // on the first hit.
            if (collidePlayer != null)
            {
                // We can kill him right away.
                Point invPlayerDir = new Point((int)System.Math.Round(killPos.X), (int)System.Math.Round(killPos.Y));
                collidePlayer.KillPlayer(reason, invPlayerDir, this);

                // But we need to kill the player and keep moving. To do that, we simulate a
                // kind of rebound.
                if (threadIntersected != null)
                {
                    // Takes the thread's inside axis and gives it the signs of the current
                    // direction, so the enemy is pushed back along its own travel.
                    Vector2 insideDir = new Vector2(System.Math.Abs(threadIntersected.InsideDirNorm.X), System.Math.Abs(threadIntersected.InsideDirNorm.Y));
                    insideDir.X *= this.dir.X;
                    insideDir.Y *= this.dir.Y;
                    insideDir.Normalize();
                    killPos -= insideDir * this.setupInfo.CollisionCircleRadius;

                    this.pos = killPos;

                    this.dir = this.GenerateNewDirection(this.dir, threadIntersected.IsHorizontal);

                    if (this.ReboundEvent != null) this.ReboundEvent(this, killPos, insideDir);
                }
            }

            base.Update(deltaTime);
        }

        /// <summary>
        /// Skips rendering while the enemy is dead.
        /// </summary>
        public override void Render(float deltaTime)
        {
            if (this.Dead) return;
            base.Render(deltaTime);
        }

        /// <summary>
        /// We do debug rendering here if needed.
        /// </summary>
        public override void DebugRender()
        {
            if (this.Dead) return;

            base.DebugRender();

            Vector3 DEBUG_pos = new Vector3(this.pos.X, this.pos.Y, 0);
            this.manager.Drawer.DrawCircle(DEBUG_pos, new Vector3(0, 0, 1), this.setupInfo.CollisionCircleRadius, 8, Color.LightBlue);
        }
        #endregion

        /// <summary>
        /// Checks each player and returns which one must be killed with what method, or null if none.
        /// </summary>
        protected virtual Player CheckKillingPlayers(Vector2 oldPos, Vector2 newPos, out Player.KillReason killMethod, 
            out Vector2 killPos, out Thread threadIntersected)
        {
            threadIntersected = null;
            killMethod = Player.KillReason.NotKilled;
            killPos = Vector2.Zero;

            // Only a playing enemy can kill players.
            if (this.state != State.Playing) return null;

            PlayerManager pm = this.manager.Canvas.PlayerManager;
            int numPlayers = pm.NumPlayers;
            // Players are checked in index order, so with several hits the lowest index is the one
            // killed.
            for (int i = 0; i < numPlayers; ++i)
            {
                Player player = pm.GetPlayer(i);
                killMethod = this.MustKillPlayer(oldPos, newPos, player, ref killPos, out threadIntersected);
                if (killMethod != Player.KillReason.NotKilled)
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Whether moving from oldPos to newPos kills the player: crossing one of the threads the
        /// player is drawing (killPos is the crossing point), or touching the player.
        /// </summary>
        protected virtual Player.KillReason MustKillPlayer(Vector2 oldPos, Vector2 newPos, Player player, ref Vector2 killPos,
            out Thread threadIntersected)
        {
            Segment2D segment = new Segment2D(oldPos, newPos);
            if (player.SegmentIntersectsThreads(segment, ref killPos, out threadIntersected))
            {
                return Player.KillReason.EnemyHitThread;
            }

            if (Vector2.Distance(player.ActorPos, newPos) <= this.CollisionCircleRadius + player.CollisionCircleRadius)
            {
                killPos = player.ActorPos;
                return Player.KillReason.EnemyHitPlayer;
            }

            return Player.KillReason.NotKilled;
        }

        protected virtual Vector2 GenerateNewDirection(Vector2 dir, bool isColliderThreadHorizontal)
        {
            // Invert it
            if (isColliderThreadHorizontal)
            {
                dir.Y = -dir.Y;
            }
            else
            {
                dir.X = -dir.X;
            }

            // With a limit set, the mirrored direction is turned by a random angle within plus or
            // minus maxAngleChange, e.g. a limit of 10 degrees gives up to 10 degrees either way,
            // and the result stays a unit vector.
            if (this.maxAngleChange > 0)
            {
                // Calculate a random factor
                float factor = 2 * ((float)this.rand.NextDouble() - 0.5f) * this.maxAngleChange;

                // Calculate current angle.
                float angle = (float)System.Math.Atan2(dir.Y, dir.X);
                angle += factor;

                dir.X = (float)System.Math.Cos(angle);
                dir.Y = (float)System.Math.Sin(angle);
            }

            return dir;
        }

        protected void RaiseReboundEvent(Vector2 crossingPos, Vector2 insideDir)
        {
            if (this.ReboundEvent != null) this.ReboundEvent(this, crossingPos, insideDir);
        }

        #region Callbacks
        public void OnReboundEvent(object sender, Vector2 pos, Vector2 insideDir)
        {
            Matrix matrix = Matrix.CreateTranslation(new Vector3(pos.X, pos.Y, 0));

            // Calculate the second and third row from the thread's inside direction which is orthogonal to its normal.
            matrix.Right = new Vector3(insideDir.X, insideDir.Y, 0);
            matrix.Up = new Vector3(-insideDir.Y, insideDir.X, 0);

            this.AddNewEventResponse(setupInfo.WallReboundResponse, new GetFreeResponseAssetsDelegate(this.GetFreeReboundAssets), matrix);
        }
        #endregion
    }
}
