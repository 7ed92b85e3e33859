/*
 * Simulates one infantry unit that stands or walks on the tile grid and fires at the nearest
 * zombie it can see. Each human update rebuilds a per-tile visibility map from a square range and
 * line-of-sight checks. Each Update counts down a refire timer; when it expires the unit keeps its
 * target or picks the closest zombie on a visible tile, then rolls for a hit. Other code can
 * subscribe to death and kill events. Drawing covers the unit, an animated path line, and the
 * outline of the visible area as edge tiles chosen from each tile's four neighbours.
 */
using SFML.Graphics;
using System;
using System.Linq;

namespace TalnoNo
{
    public class Infantry : Person
    {
        private const float PATHTRANSITIONTIME = 1.5f;

        /// <summary>
        /// One flag per world tile, sized from the world when the unit is built; it is rewritten by
        /// UpdateVisibilityData and read when picking targets and drawing the visibility outline.
        /// </summary>
        private bool[,] visibleTiles;
        /// <summary>
        /// Phase of the path animation, from 0 to 1, wrapped back to 0 in Draw3D.
        /// </summary>
        private float pathTransition;
        /// <summary>
        /// Vision range in tiles on each axis, used as a square box rather than a circle.
        /// </summary>
        private int visionDistance;
        /// <summary>
        /// Counts down from 1 to 0 at the rate set by refireTime; a shot is taken when it reaches
        /// 0.
        /// </summary>
        private float fireTimer = 0;
        private float refireTime = Constants.INFANTRY_REFIRE;

        private float statFiringAccuracy = 0.7f;
        private float statMoveSpeed = 1f;

        /// <summary>
        /// Index into world.persons of the zombie being shot at; -1 means no target.
        /// </summary>
        private int currentTarget = -1;

        const float BLINKTIMERMAX = 0.3f;
        float blinkTimer = 0;
        bool blinkOn = false;

        /// <summary>
        /// Limits how often the gun sound plays: it must climb back to 1 before another shot makes
        /// a sound.
        /// </summary>
        float gunsoundTimer = 0;

        #region
        private event EventHandler<GenericArgs> onDeathEvent;
        #endregion

        #region
        private event EventHandler<GenericArgs> onKillZombie;
        #endregion
        /// <summary>
        /// Set from outside; when true the unit's body blinks in Draw3D.
        /// </summary>
        public bool infantryModeActive;

        public bool[,] VisibleTiles
        {
            get { return visibleTiles; }

        }


        public Infantry(int x, int y, World world)
            : base(x, y)
        {
            SetPosition(x, y);
            skincolor = new Color(Constants.INFANTRYCOLOR);
            this.useDiagonals = true;

            visibleTiles = new bool[world.Width, world.Height];

            visionDistance = 5;

            personType = PersonType.infantry;

            this.Initialize();
        }

        public void SetKillZombieEvent(EventHandler<GenericArgs> onKill)
        {
            onKillZombie = onKill;
        }
        /// <summary>
        /// The speed is stored inverted: an upgrade value of 0.8 gives a move speed of 1.2, so
        /// smaller values mean faster movement.
        /// </summary>
        public void SetStats(float accuracy, float movespeed)
        {
            statFiringAccuracy = accuracy;
            statMoveSpeed = 2 - movespeed;
        }
        public void SetDeathEvent(EventHandler<GenericArgs> onSelect)
        {
            onDeathEvent = onSelect;
        }
        /// <summary>
        /// Raises the death event if anyone subscribed; with no handler, nothing happens.
        /// </summary>
        public override void OnDeath()
        {
            if (onDeathEvent == null)
            {
                return;
            }
            onDeathEvent(this, new GenericArgs());
        }
        public override void Update(float elapsedTime, World world)
        {
            if (IsDead)
            {
                return;
            }
            base.Update(elapsedTime, world);
            // Firing runs after the base update, so the position used for shots is this frame's.
            HandleFiring(elapsedTime, world);

            gunsoundTimer = Helpers.Clamp(gunsoundTimer + Helpers.GetDelta(elapsedTime, 0.9f));

            // Flips blinkOn every 0.3 seconds.
            blinkTimer -= elapsedTime;
            if (blinkTimer <= 0)
            {
                blinkTimer = BLINKTIMERMAX;
                blinkOn = !blinkOn;
            }
        }

        

        private void HandleFiring(float elapsedTime, World world)
        {
            // When the timer reaches 0 it is set back to 1, so the unit fires once per refire
            // cycle.
            fireTimer = Helpers.Clamp(fireTimer - Helpers.GetDelta(elapsedTime, refireTime), 0, 1);

            if (fireTimer <= 0)
            {
                fireTimer = 1;
                // A target is only replaced when there is none or it has died; a living target is
                // kept between shots.
                if (currentTarget < 0 || world.persons[currentTarget].IsDead)
                {
                    currentTarget = AcquireClosestZombie(world);
                }
                
                FireGun(world);
            }
        }
        private void FireGun(World world)
        {
            if (currentTarget < 0)
            {
                 return;
            }
            if (world.persons[currentTarget].IsDead)
            {
                return;
            }

            // With the default accuracy of 0.7, a roll of 0.65 hits and 0.75 misses; the muzzle
            // flash, tracer and sound play either way.
            bool hit = Helpers.RandFloat() <= statFiringAccuracy;
            float endX = world.persons[currentTarget].Position.X; ;
            float endY = world.persons[currentTarget].Position.Y;

            float rotation = Helpers.GetVectorAngle(new Vector2(Position.X, Position.Y), new Vector2(endX, endY));

            Assets.screenManager.particlemanager.DoInfantryMuzzle(Position.X, Position.Y, 1, rotation);
            Assets.screenManager.particlemanager.DoTracerFire(Position.X, Position.Y, endX, endY);
            if (gunsoundTimer >= 1)
            {
                gunsoundTimer = 0;
                Assets.screenManager.audiomanager.PlaySound("guns");
            }
            

            if (!hit)
            {
                return;
            }
            // On a hit the kill event is raised with null sender and args, and the target is
            // cleared so the next shot picks a target again.
            world.persons[currentTarget].HitByBullet(world);

            Assets.screenManager.audiomanager.PlaySound("splat", Helpers.RandFloat(0.7f, 1.3f));

            if (onKillZombie != null)
            {
                onKillZombie(null, null);
            }

            currentTarget = -1;
        }

        /// <summary>
        /// Scans each visible tile's zombie bucket and returns the world.persons index of the
        /// nearest zombie, or -1 if none qualifies.
        /// </summary>
        private int AcquireClosestZombie(World world)
        {
            // Only zombies closer than a squared distance of 99999 (about 316 pixels) can be
            // chosen; anything farther is ignored.
            int closestDistance = 99999;
            int closestIndex = -1;
            for (int y = 0; y < visibleTiles.GetLength(1); y++)
            {
                for (int x = 0; x < visibleTiles.GetLength(0); x++)
                {
                    if (!visibleTiles[x, y])
                    {
                        continue;
                    }
                    if (world.zombietile[x, y].maxIndex <= 0)
                    {
                        continue;
                    }
                    for (int z = 0; z < world.zombietile[x, y].maxIndex; z++)
                    {
                        int zomX = (int)(world.zombietile[x, y].characterPosition[z].X);
                        int zomY = (int)(world.zombietile[x, y].characterPosition[z].Y);
                        // Distance is measured from the unit's tile corner (TilePosition times
                        // TILESIZE), not from its exact Position.
                        int distance = Helpers.GetDistanceSquared(zomX, zomY, TilePosition.X * Constants.TILESIZE, TilePosition.Y * Constants.TILESIZE);
                        if (distance < closestDistance)
                        {
                            closestDistance = distance;
                            closestIndex = world.zombietile[x, y].characterIndex[z];
                        }
                    }
                }
            }

            return closestIndex;
        }
        protected override float GetMoveSpeed()
        {
            return statMoveSpeed;
        }
        public override void ReachedEndOfPath(World world)
        { }
        public override void UpdateHuman(float elapsedTime, World world, bool[] gameModifiers)
        {
            UpdateVisibilityData(world);
        }
        /// <summary>
        /// If the unit stands on a tile that is not free, the old map is kept unchanged.
        /// </summary>
        private void UpdateVisibilityData(World world)
        {
            if (!world.PositionIsFree(TilePosition))
            {
                return;
            }
            for (int y = 0; y < world.Height; y++)
            {
                for (int x = 0; x < world.Width; x++)
                {
                    // A tile is visible only if it is free, within visionDistance on both axes and
                    // in line of sight; with a range of 5 that checks an 11 by 11 box around the
                    // unit.
                    if (TilePosition.X > x + visionDistance || TilePosition.X < x - visionDistance
                        || !world.PositionIsFree(x, y) ||
                        TilePosition.Y > y + visionDistance || TilePosition.Y < y - visionDistance)
                    {
                        SetNotVisible(x, y);
                    }
                    else
                    {
                        visibleTiles[x, y] = Helpers.LineOfSight(x, y, this.TilePosition.X, this.TilePosition.Y, world);
                    }
                }
            }
        }
        private void SetNotVisible(int x, int y)
        {
            visibleTiles[x, y] = false;
        }


        public override void Draw3D(float elapsedTime)
        {
            if (IsDead)
            {
                return;
            }
           // Advances the path animation and wraps it back to 0 each time it reaches 1.
           pathTransition = Helpers.Clamp(pathTransition + Helpers.GetDelta( elapsedTime, PATHTRANSITIONTIME), 0, 1);
           if (pathTransition >= 1)
           {
               pathTransition = 0;
           }

            // The body blinks in quarter-second steps while infantry mode is active and is always
            // drawn otherwise.
            if ((((int)(Constants.worldTimer * 4)) % 2 == 0) ||  this.infantryModeActive == false)
            {
                int wideness = 10;
                // Draws four copies of the person sprite, offset from Position by
                // Helpers.surrounding(i) scaled by 10 pixels.
                for (int i = 0; i < 4; i++)
                {
                    Point surroundings = Helpers.surrounding(i);
                    surroundings.X *= wideness;
                    surroundings.Y *= wideness;

                    float x = Position.X + surroundings.X;
                    float y = Position.Y + surroundings.Y;
                    Assets.screenManager.drawmanager.DrawPerson(Constants.PERSONWIDTH, x, y, 
                        skinColor.R, skinColor.G, skinColor.B);
                }
            }
            

            if (pathPoints.Count > 0)
            {
                // This ends the caller's open quad batch so that lines can be drawn, and GL_QUADS
                // is reopened at the end; the caller must therefore be inside glBegin(GL_QUADS).
                Tao.OpenGl.Gl.glEnd();

                Tao.OpenGl.Gl.glLineWidth(3);
                Tao.OpenGl.Gl.glBegin(Tao.OpenGl.Gl.GL_LINES);

                DrawPath();

                Tao.OpenGl.Gl.glEnd();


                Tao.OpenGl.Gl.glBegin(Tao.OpenGl.Gl.GL_QUADS);
            }
            
        }
        public void DrawVisibilityTiles()
        {
            if (IsDead)
            {
                return;
            }

            for (int y = 0; y < visibleTiles.GetLength(1); y++)
            {
                for (int x = 0; x < visibleTiles.GetLength(0); x++)
                {
                    if (!visibleTiles[x, y])
                    {
                        continue;
                    }

                    Cardinal Direction;
                    SpriteData sprite;
                    // Tiles whose neighbours give no edge shape get no overlay.
                    if(!GetVisTexture(x, y, out sprite, out Direction))
                    {
                        continue;
                    }

                    // The overlay colour pulses between the full colour and a faded one.
                    var  color = Helpers.Lerp(Constants.INFANTRYVISIBILITYCOLOR, Helpers.fadeColor(Constants.INFANTRYVISIBILITYCOLOR, .6f), 0.5f + Helpers.Pulse(0.49f,8f));

                    Assets.screenManager.drawmanager.DrawTileOverlay(new Point(x,y), sprite, Direction, color);
                }
            }
        }
        /// <summary>
        /// Off-map coordinates count as not visible, so tiles on the map border show an edge facing
        /// outward.
        /// </summary>
        private bool GetVisibility(int x, int y)
        {
            if (x < 0 || x > visibleTiles.GetLength(0) - 1 || y < 0 || y > visibleTiles.GetLength(1)-1)
            {
                return false;
            }
            return this.visibleTiles[x, y];
        }
        /// <summary>
        /// Chooses an edge sprite and facing from which of the four neighbours are visible. For
        /// example, only south and east visible gives visCorner facing north. A tile with all four
        /// neighbours visible, or with none, returns false and gets no overlay.
        /// </summary>
        private bool GetVisTexture(int x, int y, out SpriteData texture, out Cardinal dir)
        {
            // North is taken as y+1 and south as y-1 here.
            bool north = GetVisibility(x, y + 1);
            bool south = GetVisibility(x, y - 1);
            bool west = GetVisibility(x - 1, y);
            bool east = GetVisibility(x + 1, y);

            dir = Cardinal.east;
            texture = Sprites.infantry.visStraight;

            #region 4 options
            // A fully surrounded tile is interior and needs no edge.
            if (north && south && west && east)
            {
                return false;
            }
            if (!north && south && !west && !east)
            {
                dir = Cardinal.north;
                texture = Sprites.infantry.visCap;
                return true;
            }
            if (north && !south && !west && !east)
            {
                dir = Cardinal.south;
                texture = Sprites.infantry.visCap;
                return true;
            }
            if (!north && !south && !west && east)
            {
                dir = Cardinal.west;
                texture = Sprites.infantry.visCap;
                return true;
            }
            if (!north && !south && west && !east)
            {
                dir = Cardinal.east;
                texture = Sprites.infantry.visCap;
                return true;
            }
            #endregion

            #region 6 options
            // Two opposite neighbours give a straight piece; three neighbours give a side piece
            // facing the missing one.
            if (north && south && !west && !east)
            {
                dir = Cardinal.north;
                texture = Sprites.infantry.visStraight;
                return true;
            }
            if (!north && !south && west && east)
            {
                dir = Cardinal.east;
                texture = Sprites.infantry.visStraight;
                return true;
            }
            if (!north && south && west && east)
            {
                dir = Cardinal.north;
                texture = Sprites.infantry.visSide;
                return true;
            }
            if (north && !south && west && east)
            {
                dir = Cardinal.south;
                texture = Sprites.infantry.visSide;
                return true;
            }
            if (north && south && !west && east)
            {
                dir = Cardinal.west;
                texture = Sprites.infantry.visSide;
                return true;
            }
            if (north && south && west && !east)
            {
                dir = Cardinal.east;
                texture = Sprites.infantry.visSide;
                return true;
            }
            #endregion

            #region 4 options
            // Two adjacent neighbours give a corner piece.
            if (!north && south && !west && east)
            {
                dir = Cardinal.north;
                texture = Sprites.infantry.visCorner;
                return true;
            }
            if (north && !south && west && !east)
            {
                dir = Cardinal.south;
                texture = Sprites.infantry.visCorner;
                return true;
            }
            if (!north && south && west && !east)
            {
                dir = Cardinal.east;
                texture = Sprites.infantry.visCorner;
                return true;
            }
            if (north && !south && !west && east)
            {
                dir = Cardinal.west;
                texture = Sprites.infantry.visCorner;
                return true;
            }

            #endregion

            return false;

        }
        /// <summary>
        /// Draws the remaining path from the unit's current position: the first segment is a plain
        /// line, and each later segment is drawn with the moving primary and secondary lines.
        /// </summary>
        private void DrawPath()
        {
            if (pathPoints == null)
            {
                return;
            }
            if (pathPoints.Count <= 0)
            {
                return;
            }
            float startX = Position.X;
            float startY = Position.Y;

            bool first = false;
            for (int i = pathIndex; i < pathPoints.Count; i++)
            {
                float endX = pathPoints[i].X * Constants.TILESIZE;
                float endY = pathPoints[i].Y * Constants.TILESIZE;

                // first is false only on the first pass, so that pass draws the full line from
                // Position to the next path point.
                if (first)
                {
                    DrawPrimaryLine(startX, startY, endX, endY);
                    DrawSecondaryLine(startX, startY, endX, endY);
                }
                else
                {

                    Assets.screenManager.drawmanager.DrawLine(
                        startX, startY, 
                        endX, endY,
                        Constants.INFANTRYPATHCOLOR, Constants.INFANTRYPATHCOLOR);
                }
                first = true;
                startX = pathPoints[i].X * Constants.TILESIZE;
                startY = pathPoints[i].Y * Constants.TILESIZE;
            }


        }
        /// <summary>
        /// In the second half of the cycle, draws a line growing from the segment start; at
        /// pathTransition 0.8, subTransition is 0.3, so it reaches 30% of the way along.
        /// </summary>
        private void DrawSecondaryLine(float startX, float startY, float targetX, float targetY)
        {
            if (this.pathTransition <= 0.5f)
            {
                return;
            }
            float subTransition = this.pathTransition - 0.5f;

            Vector2 secondPos = Helpers.Lerp(new Vector2(startX, startY), new Vector2(targetX, targetY), subTransition);

            Assets.screenManager.drawmanager.DrawLine(startX, startY, secondPos.X, secondPos.Y,
                     Constants.INFANTRYPATHCOLOR, Constants.INFANTRYPATHCOLOR);
        }
        /// <summary>
        /// In the first half of the cycle, draws a dash of half a tile moving along the segment;
        /// after that it draws from the moving point to the segment end.
        /// </summary>
        private void DrawPrimaryLine(float startX, float startY, float targetX, float targetY)
        {
            Vector2 currentPos = Helpers.Lerp(new Vector2(startX, startY), new Vector2(targetX, targetY), pathTransition);

            float angle = Helpers.GetVectorAngle(new Vector2(startX, startY), new Vector2(targetX, targetY));
            float mini = (Constants.TILESIZE / 2);
            float tempX, tempY;
            if (pathTransition <= 0.5f)
            {
                tempX = currentPos.X + (float)(Math.Cos(angle) * mini);
                tempY = currentPos.Y + (float)(Math.Sin(angle) * mini);
            }
            else
            {

                tempX = targetX;
                tempY = targetY;
            }

            Assets.screenManager.drawmanager.DrawLine(currentPos.X, currentPos.Y, tempX, tempY,
                     Constants.INFANTRYPATHCOLOR, Constants.INFANTRYPATHCOLOR);
        }
    }
}
