/*
 * Enemy that crawls along the threads of the canvas web, moving on the thread held in
 * point.threads[0]. Construction and Reset snap it to the closest web point and align its
 * direction with that thread. Each live Update advances it by speed times deltaTime, carries any
 * overshoot onto neighbouring threads, then kills players whose collision circles touch its own.
 * It subscribes to the canvas ThreadsAddedEvent in the constructor so it can re-snap when the web
 * changes, and UnloadContent unsubscribes.
 */
using System;
using System.Diagnostics;
using Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared.Graphics;
using Shared.Utils;
using SyrovioSetupInfo;

namespace Logic.Enemies
{
    public class WormEnemy : BaseEnemy
    {
        /// <summary>
        /// Holds the integer web position and the thread list; threads[0] is the thread the worm
        /// moves on.
        /// </summary>
        protected CanvasPoint point;
        #region Trivial Accessors

        public CanvasPoint Point { get { return point; } }

        #endregion

        public WormEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
            InitPosition();
            RegisterCallbacks(true);
        }

        public override EnemyType Type { get { return EnemyType.Worm; } }

        #region Utilities Methods
        /// <summary>
        /// Snaps pos to the web point closest to its current position and keeps only the first
        /// thread there. dir becomes that thread's direction or its reverse, whichever has a
        /// non-negative dot with the old dir; a perpendicular old dir gives the thread's own
        /// direction.
        /// </summary>
        protected void InitPosition()
        {

            Point closestPoint = manager.Canvas.Web.FindClosestPointOnWeb(new Point((int)pos.X, (int)pos.Y));

            this.point = new CanvasPoint(manager.Canvas, closestPoint);

            if (this.point.threads.Count > 1)
 				this.point.threads.RemoveRange(1, this.point.threads.Count - 1);

            Debug.Assert(this.point.threads.Count == 1, "How is it that there are " + this.point.threads.Count + " threads when there should be ONLY ONE!");

            pos = new Vector2(closestPoint.X, closestPoint.Y);
            var _tempDir = new Vector2(point.threads[0].DirNorm.X, point.threads[0].DirNorm.Y);

            float dot = Vector2.Dot(dir, _tempDir);

            if (dot >= 0)
                dir = _tempDir;
            else
                dir = -_tempDir;
        }

        /// <summary>
        /// Passing false removes the same handler, which UnloadContent does before the base unload.
        /// </summary>
        protected virtual void RegisterCallbacks(bool register)
        {
            if (register)
            {
                this.Canvas.ThreadsAddedEvent += OnThreadsAddedToCanvas;
            }
            else
            {
                this.Canvas.ThreadsAddedEvent -= OnThreadsAddedToCanvas;
            }
        }
        #endregion

        #region Overrides

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            RegisterCallbacks(false);
            base.UnloadContent();
        }

        public override void Reset(Vector2 pos, Vector2 dir)
        {
            base.Reset(pos, dir);
            InitPosition();
        }

        /// <summary>
        /// A dead worm runs only the base update. Otherwise movement comes first, so the collision
        /// test uses this frame's position.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (Dead)
            {
                base.Update(deltaTime);
                return;
            }

            UpdateMovement(deltaTime);

            for (int i = 0; i < manager.Canvas.PlayerManager.NumPlayers; ++i)
            {
                Player player = manager.Canvas.PlayerManager.GetPlayer(i);
                Player.KillReason killReason = CheckKillPlayer(player);

                if (killReason != Player.KillReason.NotKilled)
                    player.KillPlayer(killReason, player.Pos, this);
            }

            base.Update(deltaTime);
        }

        public override void Render(float deltaTime)
        {
            if (!Dead)
                base.Render(deltaTime);
        }

        public override void DebugRender()
        {
            if (Dead)
                return;
            Vector3 pos = new Vector3(this.pos.X, this.pos.Y, 0.0f);
            manager.Drawer.DrawCircle(pos, new Vector3(0f, 0f, 1f), this.setupInfo.CollisionCircleRadius, 8, Color.Orange);
        }

        /// <summary>
        /// Moves along threads[0] by its parameter t in 0..1, with orientation +1 when dir agrees
        /// with the thread. Overshoot carries over: for a thread 50 long at t 0.9, a 10-unit step
        /// gives newT 1.1, and the leftover 5 units move onto Next, giving newT 0.25 if that thread
        /// is 20 long. Going backwards enters Prev at its end with dir reversed, so orientation
        /// stays -1 next frame. The loop repeats when one step crosses several short threads.
        /// </summary>
        protected virtual void UpdateMovement(float deltaTime)
        {
            float speed = setupInfo.Speed * BaseEnemy.SpeedFactor * deltaTime;
            float prod = point.threads[0].DirNorm.X * dir.X + point.threads[0].DirNorm.Y * dir.Y;
            int orientation = prod >= 0 ? 1 : -1;
            float t = point.threads[0].GetTFromPoint(pos);
            float tdelta = speed / point.threads[0].Length;

            float newT = t + orientation * tdelta;

            while (newT < 0 || newT > 1)
            {
                if (newT < 0)
                {
                    speed = -newT * point.threads[0].Length;
                    point.threads[0] = point.threads[0].Prev;
                    dir = new Vector2(-point.threads[0].DirNorm.X, -point.threads[0].DirNorm.Y);
                    tdelta = speed / point.threads[0].Length;
                    newT = 1 - tdelta;
                }
                else
                {
                    speed = (newT - 1) * point.threads[0].Length;
                    point.threads[0] = point.threads[0].Next;
                    dir = new Vector2(point.threads[0].DirNorm.X, point.threads[0].DirNorm.Y);
                    tdelta = speed / point.threads[0].Length;
                    newT = tdelta;
                }
            }

            Vector2 start = new Vector2(point.threads[0].StartPoint.X, point.threads[0].StartPoint.Y),
                end = new Vector2(point.threads[0].EndPoint.X, point.threads[0].EndPoint.Y);

            pos = (1 - newT) * start + newT * end;
            // point.pos is truncated to whole units, while pos keeps the exact position.
            point.pos = new Point((int)pos.X, (int)pos.Y);
        }

        /// <summary>
        /// A hit needs the centre distance to be at most the sum of both radii, so touching counts.
        /// </summary>
        public virtual Player.KillReason CheckKillPlayer(Player player)
        {
            float dist = Vector2.Distance(player.ActorPos, pos);
            bool colide = dist <= this.CollisionCircleRadius + player.CollisionCircleRadius;

            if (colide)
			    return Player.KillReason.EnemyHitPlayer;

			return Player.KillReason.NotKilled;
        }

        /// <summary>
        /// Added threads may split the worm's thread, so the worm re-snaps to the web and rebuilds
        /// its thread list, which is expected to hold one or two threads.
        /// </summary>
        public void OnThreadsAddedToCanvas(object sender)
        {
            if (Dead)
				return; // we are DEAD DAMN IT!

            point.pos = Canvas.Web.FindClosestPointOnWeb(point.pos);
            Canvas.Web.FindThreads(point.pos, ref point.threads);
			
			Debug.Assert(point.threads.Count > 0 && point.threads.Count <= 2, "There are " + point.threads.Count + " threads! There should only be 1 or 2");

			// If we have more than one thread, remove the ones we should not be on.
			while (point.threads.Count > 1)
			{
				// Keeps threads[0] and drops the rest when it is not perpendicular to dir (|dot| >
				// 0.001); otherwise it drops threads[0] and checks the next. Example: dir (1, 0)
				// and DirNorm (0, 1) give a dot of 0, so that thread is removed.
				float res = Math.Abs(this.dir.X * point.threads[0].DirNorm.X + this.dir.Y * point.threads[0].DirNorm.Y);
				if (res > 0.001f)
				{
					point.threads.RemoveRange(1, point.threads.Count - 1);
				}
				else
				{
					point.threads.RemoveAt(0);
				}
			}
		}
        
        #endregion
    }
}
