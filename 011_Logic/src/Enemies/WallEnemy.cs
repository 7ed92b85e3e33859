/*
 * Static axis-aligned rectangular obstacle centred on its reset position, with half-extents taken
 * from the setup's wall size and swapped when the reset direction is mostly vertical. It does not
 * update, produce canvas force or add itself to a pond. Its edges are exposed as
 * Left/Right/Top/Bottom, which IsCircleOverlapping uses to test a circle against the box and to
 * pick a point just outside the nearest side.
 */
using System;
using System.Collections.Generic;
using Graphics;
using Microsoft.Xna.Framework;
using Shared.Graphics;
using SyrovioSetupInfo;

namespace Logic.Enemies
{
    public class WallEnemy : BaseEnemy
    {
        /// <summary>
        /// center is the middle of the box and size holds its half-extents, so the wall is 2 * size
        /// across.
        /// </summary>
        protected Vector2 center, size;


        public WallEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
            Reset(instanceInfo.InitialPos, instanceInfo.InitialDir);
        }

        public override EnemyType Type { get { return EnemyType.Wall; } }
        public override bool GenerateCanvasForce { get { return false; } }
        public Vector2 Center { get { return center; } }
        public Vector2 Size { get { return size; } }
        public float Left { get { return center.X - size.X; } }
        public float Right { get { return center.X + size.X; } }
        public float Top { get { return center.Y - size.Y; } }
        public float Bottom { get { return center.Y + size.Y; } }

        #region Overrides

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        /// <summary>
        /// The wall becomes Playing and visible at once. A mostly horizontal dir (|X| &gt;= |Y|,
        /// ties included) keeps WallSize as given; otherwise the axes swap, so WallSize (40, 10)
        /// with dir (0, 1) gives size (10, 40).
        /// </summary>
        public override void Reset(Vector2 pos, Vector2 dir)
        {
            base.Reset(pos, dir);
            state = State.Playing;
            character.Visible = true;
            center = pos;
            character.Update(1f, new Vector3(center.X, center.Y, 0f),
                Vector3.UnitX, Vector3.UnitY);
            character.Update(1f, new Vector3(center.X, center.Y, 0f),
                Vector3.UnitX, Vector3.UnitY);
            if (Math.Abs(dir.X) >= Math.Abs(dir.Y))
                size = setupInfo.WallSize;
            else
                size = new Vector2(setupInfo.WallSize.Y, setupInfo.WallSize.X);
        }

        /// <summary>
        /// We don't do anything, this is just a solid wall that
        /// never updates.
        /// </summary>
        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Draws the outline of the wall.
        /// </summary>
        public override void DebugRender()
        {
            if (Dead)
                return;
            DrawHelper drawer = manager.Drawer;
            drawer.DrawLine(new Vector3(Left, Top, 0), new Vector3(Right, Top, 0), Color.Magenta);
            drawer.DrawLine(new Vector3(Right, Top, 0), new Vector3(Right, Bottom, 0), Color.Magenta);
            drawer.DrawLine(new Vector3(Right, Bottom, 0), new Vector3(Left, Bottom, 0), Color.Magenta);
            drawer.DrawLine(new Vector3(Left, Bottom, 0), new Vector3(Left, Top, 0), Color.Magenta);
        }

        /// <summary>
        /// Hides the character before running the base kill.
        /// </summary>
        public override float KillEnemy()
        {
            character.Visible = false;
            return base.KillEnemy();
        }

        /// <summary>
        /// Left empty, so the wall adds nothing to the pond.
        /// </summary>
        public override void AddPondActor(Pond pond)
        {
        }

        #endregion

        #region Custom Functionality

        /// <summary>
        /// The center parameter is the circle and hides the field, while the edge properties still
        /// read the wall's own centre. The test uses the box grown by radius with strict
        /// inequalities, so just touching the grown edge is not an overlap. On overlap,
        /// nearestPointOut lies just outside the grown box on the side whose original edge is
        /// nearest; otherwise it stays at the circle centre.
        /// </summary>
        public bool IsCircleOverlapping(Vector2 center, float radius, out Vector2 nearestPointOut)
        {
            nearestPointOut = center;
            bool result = ((center.X > Left - radius && center.X < Right + radius)       // checks if circle is inside one axis
                            && (center.Y > Top - radius && center.Y < Bottom + radius));  // checks if circle is inside other axis
            if (result)
            {
                float dLeft = center.X - Left,
                    dRight = Right - center.X,
                    dUp = center.Y - Top,
                    dDown = Bottom - center.Y;

                // Rounding outward to whole numbers keeps each candidate on or beyond the grown
                // edge.
                float nLeft = (float)Math.Floor(Left - radius),
                    nRight = (float)Math.Ceiling(Right + radius),
                    nUp = (float)Math.Floor(Top - radius),
                    nDown = (float)Math.Ceiling(Bottom + radius);
                
                var dAndPosList = new KeyValuePair<float, Vector2>[4];
                dAndPosList[0] = new KeyValuePair<float, Vector2>(dLeft, new Vector2(nLeft, center.Y));
                dAndPosList[1] = new KeyValuePair<float, Vector2>(dRight, new Vector2(nRight, center.Y));
                dAndPosList[2] = new KeyValuePair<float, Vector2>(dUp, new Vector2(center.X, nUp));
                dAndPosList[3] = new KeyValuePair<float, Vector2>(dDown, new Vector2(center.X, nDown));

                // Sorting by distance puts the closest side first. Example: a box spanning 0..100
                // by 0..20 and a circle at (50, 5) with radius 3.5 give distances 50, 50, 5 and
                // 15, so the top wins with point (50, -4). Array.Sort is not stable, so equal
                // distances may pick either side.
                Array.Sort(dAndPosList,
                             (KeyValuePair<float, Vector2> a, KeyValuePair<float, Vector2> b) =>
                                 a.Key < b.Key ? -1 : (a.Key > b.Key ? 1 : 0));

                nearestPointOut = dAndPosList[0].Value;
            }
            return result;
        }
        #endregion
    }
}
