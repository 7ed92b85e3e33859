using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// One person in the city: a civilian, a scientist, a zombie, an infantry man (Infantry) or
    /// a superzombie (SuperZombie). Walks along a path of tiles (pathPoints, from pathIndex on);
    /// zombies hunt the nearest human in sight and infect the humans on their tile; rescued
    /// people leave the map.
    /// </summary>
    public class Person
    {
        public enum PersonType
        {
            civilian,
            zombie,
            infantry,
            dead,
            rescued
        }

        /// <summary>
        /// Walking speeds in world units per second, before GetMoveSpeed's factor.
        /// </summary>
        public const float HUMANSPEED = 20f;
        public const float ZOMBIESPEED = 12f;
        /// <summary>
        /// How far (in tiles, square) a zombie sees a human, and how often it looks again.
        /// </summary>
        public const int ZOMBIESIGHT = 8;
        const float REPATHTIME = 1.0f;
        /// <summary>
        /// A zombie bites at most once per BITETIME seconds.
        /// </summary>
        const float BITETIME = 0.5f;
        const int WANDERDISTANCE = 4;

        private Vector2 position;
        private Point tilePosition;
        private Vector2 offset = new Vector2(0, 0);
        protected PersonType personType = PersonType.civilian;
        protected Color skincolor = Color.White;
        protected bool useDiagonals = false;
        protected bool isScientist = false;
        private float zombieMovespeedModifier = 1f;
        private float repathTimer;
        private float biteTimer;
        private float idleTimer;
        /// <summary>
        /// A tile the person heads for whatever else happens (a helicopter calling civilians, bait
        /// drawing zombies) until it is reached or cleared; null when none.
        /// </summary>
        private Point summonPoint;

        public List<Point> pathPoints;
        public int pathIndex;

        public Person(int x, int y)
        {
            SetPosition(x, y);
            skincolor = new Color((byte)Helpers.RandInt(180, 256), (byte)Helpers.RandInt(140, 200), (byte)Helpers.RandInt(100, 160));
            Initialize();
        }

        public Vector2 Position { get { return position; } }
        public Point TilePosition { get { return tilePosition; } }
        public Color skinColor { get { return skincolor; } }
        public PersonType persontype { get { return personType; } }
        public bool IsDead { get { return personType == PersonType.dead; } }
        public bool IsZombie { get { return personType == PersonType.zombie; } }
        public bool IsScientist { get { return isScientist; } }
        public bool IsRescued { get { return personType == PersonType.rescued; } }
        /// <summary>
        /// Alive, on the map and not a zombie: civilians, scientists and infantry.
        /// </summary>
        public bool IsHuman { get { return personType == PersonType.civilian || personType == PersonType.infantry; } }
        public Point SummonPoint { get { return summonPoint; } }

        /// <summary>
        /// Puts the person on tile (x, y).
        /// </summary>
        protected void SetPosition(int x, int y)
        {
            tilePosition = new Point(x, y);
            position = new Vector2(x * Constants.TILESIZE, y * Constants.TILESIZE) + offset;
        }

        protected void Initialize()
        {
            pathPoints = new List<Point>();
            pathIndex = 0;
            summonPoint = null;
            repathTimer = Helpers.RandFloat(0f, REPATHTIME);
            idleTimer = Helpers.RandFloat(0f, 2f);
        }

        public void SetScientist(bool value)
        {
            isScientist = value;
            if (value)
                skincolor = Helpers.Lerp(Constants.RESEARCHCOLOR, Color.White, 0.3f);
        }

        /// <summary>
        /// Spreads people standing on one tile a little, so a crowd does not stand in one spot.
        /// </summary>
        public void SetRandomOffset()
        {
            int spread = Constants.TILESIZE / 3;
            offset = new Vector2(Helpers.RandInt(-spread, spread + 1), Helpers.RandInt(-spread, spread + 1));
            position = new Vector2(tilePosition.X * Constants.TILESIZE, tilePosition.Y * Constants.TILESIZE) + offset;
        }

        public void MakeZombie(World world)
        {
            if (IsDead || IsRescued)
                return;
            personType = PersonType.zombie;
            isScientist = false;
            skincolor = Constants.ZOMBIECOLOR;
            ClearPath();
            summonPoint = null;
            repathTimer = 0f;
            biteTimer = BITETIME;
        }

        public void SetZombieMovespeedModifier(float value)
        {
            zombieMovespeedModifier = value;
        }

        public void Kill(World world)
        {
            Kill(world, true);
        }

        public virtual void Kill(World world, bool showBlood)
        {
            if (IsDead || IsRescued)
                return;
            bool wasZombie = IsZombie;
            personType = PersonType.dead;
            ClearPath();
            if (showBlood)
            {
                world.animmanager.AddBloodAnim(position.X, position.Y, Constants.PERSONHEIGHT, wasZombie ? Constants.ZOMBIEBLOODSPURTCOLOR : new Color(200, 0, 0));
            }
            OnDeath();
        }

        /// <summary>
        /// Taken away by the helicopter: off the map for good, counted by the caller.
        /// </summary>
        public void Rescue()
        {
            if (!IsHuman)
                return;
            personType = PersonType.rescued;
            ClearPath();
        }

        public void ClearPath()
        {
            if (pathPoints == null) pathPoints = new List<Point>();
            pathPoints.Clear();
            pathIndex = 0;
        }

        /// <summary>
        /// Walks to the tile by the shortest free path; false (and no path) when it cannot be
        /// reached.
        /// </summary>
        public bool SetDestination(World world, int x, int y)
        {
            List<Point> path = FindPath(world, tilePosition, new Point(x, y), useDiagonals);
            if (path == null)
                return false;
            pathPoints = path;
            pathIndex = 0;
            return true;
        }

        /// <summary>
        /// Heads for the tile until ClearSummon: a waiting helicopter for civilians, bait for
        /// zombies.
        /// </summary>
        public void Summon(World world, int x, int y)
        {
            if (summonPoint != null && summonPoint.X == x && summonPoint.Y == y)
                return;
            summonPoint = new Point(x, y);
            SetDestination(world, x, y);
        }

        public void ClearSummon()
        {
            summonPoint = null;
        }

        public virtual void Update(float elapsedTime, World world)
        {
            if (IsDead || IsRescued)
                return;
            if (IsZombie)
                UpdateZombie(elapsedTime, world);
            Move(elapsedTime, world);
        }

        /// <summary>
        /// Follows the path; each tile reached becomes TilePosition, the last one calls
        /// ReachedEndOfPath.
        /// </summary>
        private void Move(float elapsedTime, World world)
        {
            if (pathPoints == null || pathIndex >= pathPoints.Count)
                return;
            float speed = (IsZombie ? ZOMBIESPEED : HUMANSPEED) * GetMoveSpeed();
            float step = speed * elapsedTime;
            while (step > 0 && pathIndex < pathPoints.Count)
            {
                Point next = pathPoints[pathIndex];
                Vector2 target = new Vector2(next.X * Constants.TILESIZE, next.Y * Constants.TILESIZE) + offset;
                Vector2 delta = target - position;
                float distance = (float)Math.Sqrt(delta.X * delta.X + delta.Y * delta.Y);
                if (distance <= step)
                {
                    position = target;
                    tilePosition = new Point(next.X, next.Y);
                    step -= distance;
                    pathIndex++;
                    if (pathIndex >= pathPoints.Count)
                    {
                        ReachedEndOfPath(world);
                        return;
                    }
                }
                else
                {
                    position = position + delta * (step / distance);
                    step = 0;
                }
            }
        }

        private void UpdateZombie(float elapsedTime, World world)
        {
            biteTimer -= elapsedTime;
            if (biteTimer <= 0f && Bite(world))
                biteTimer = BITETIME;

            repathTimer -= elapsedTime;
            if (repathTimer > 0f)
                return;
            repathTimer = REPATHTIME;

            if (summonPoint != null)
            {
                if (pathIndex >= pathPoints.Count)
                    SetDestination(world, summonPoint.X, summonPoint.Y);
                return;
            }

            Person target = FindClosestHuman(world, ZOMBIESIGHT);
            if (target != null)
            {
                SetDestination(world, target.TilePosition.X, target.TilePosition.Y);
                return;
            }
            if (pathIndex >= pathPoints.Count)
                Wander(world);
        }

        /// <summary>
        /// Infects (or, for soldiers, kills) one human on the zombie's tile; true when it bit.
        /// </summary>
        public bool Bite(World world)
        {
            int x = tilePosition.X, y = tilePosition.Y;
            if (x < 0 || y < 0 || x >= world.Width || y >= world.Height)
                return false;
            PeopleTile tile = world.persontile[x, y];
            for (int i = 0; i < tile.maxIndex; i++)
            {
                Person victim = world.persons[tile.characterIndex[i]];
                if (!victim.IsHuman)
                    continue;
                if (victim.persontype == PersonType.infantry)
                {
                    victim.Kill(world);
                }
                else
                {
                    victim.MakeZombie(world);
                    victim.SetZombieMovespeedModifier(zombieMovespeedModifier);
                    world.IncreaseInfectionCounter();
                }
                Assets.screenManager.audiomanager.PlaySound("splat", Helpers.RandFloat(0.8f, 1.2f));
                return true;
            }
            return false;
        }

        public Person FindClosestHuman(World world, int range)
        {
            Person closest = null;
            int best = int.MaxValue;
            for (int i = 0; i < world.persons.Count; i++)
            {
                Person p = world.persons[i];
                if (!p.IsHuman)
                    continue;
                int dx = Math.Abs(p.tilePosition.X - tilePosition.X), dy = Math.Abs(p.tilePosition.Y - tilePosition.Y);
                if (dx > range || dy > range)
                    continue;
                if (dx + dy < best)
                {
                    best = dx + dy;
                    closest = p;
                }
            }
            return closest;
        }

        /// <summary>
        /// Picks a free tile within WANDERDISTANCE and walks there.
        /// </summary>
        protected void Wander(World world)
        {
            for (int tries = 0; tries < 8; tries++)
            {
                int x = tilePosition.X + Helpers.RandInt(-WANDERDISTANCE, WANDERDISTANCE + 1);
                int y = tilePosition.Y + Helpers.RandInt(-WANDERDISTANCE, WANDERDISTANCE + 1);
                if (!world.PositionIsFree(x, y))
                    continue;
                if (SetDestination(world, x, y))
                    return;
            }
        }

        public virtual void Draw3D(float elapsedTime)
        {
            if (IsDead || IsRescued)
                return;
            Assets.screenManager.drawmanager.DrawPerson(this);
        }

        public virtual void OnDeath()
        {
        }

        public virtual void ReachedEndOfPath(World world)
        {
            ClearPath();
            if (summonPoint != null && summonPoint.X == tilePosition.X && summonPoint.Y == tilePosition.Y && IsZombie)
                summonPoint = null;
        }

        /// <summary>
        /// Civilians stroll about between pauses unless something has called them.
        /// </summary>
        public virtual void UpdateHuman(float elapsedTime, World world, bool[] gameModifiers)
        {
            if (!IsHuman)
                return;
            if (summonPoint != null)
            {
                if (pathIndex >= pathPoints.Count && (summonPoint.X != tilePosition.X || summonPoint.Y != tilePosition.Y))
                {
                    repathTimer -= elapsedTime;
                    if (repathTimer <= 0f)
                    {
                        repathTimer = REPATHTIME;
                        SetDestination(world, summonPoint.X, summonPoint.Y);
                    }
                }
                return;
            }
            if (pathIndex < pathPoints.Count)
                return;
            idleTimer -= elapsedTime;
            if (idleTimer > 0f)
                return;
            idleTimer = Helpers.RandFloat(1f, 4f);
            Wander(world);
        }

        public virtual void HitByBullet(World world)
        {
            Kill(world);
        }

        public virtual void SetStats(Player player)
        {
        }

        protected virtual float GetMoveSpeed()
        {
            if (IsZombie)
                return zombieMovespeedModifier;
            return 1f;
        }

        /// <summary>
        /// Shortest path over free tiles from start to goal (breadth first; diagonal steps only
        /// between two free side tiles). The start is not in the list, the goal is last; an empty
        /// list when start is the goal, null when the goal cannot be reached.
        /// </summary>
        public static List<Point> FindPath(World world, Point start, Point goal, bool diagonals)
        {
            if (!world.PositionIsFree(goal))
                return null;
            if (start.X == goal.X && start.Y == goal.Y)
                return new List<Point>();
            int w = world.Width, h = world.Height;
            int[] previous = new int[w * h];
            for (int i = 0; i < previous.Length; i++) previous[i] = -1;
            Queue<int> queue = new Queue<int>();
            int startIndex = Math.Max(0, Math.Min(w - 1, start.X)) + Math.Max(0, Math.Min(h - 1, start.Y)) * w;
            int goalIndex = goal.X + goal.Y * w;
            previous[startIndex] = startIndex;
            queue.Enqueue(startIndex);
            int[] dx = { 0, 1, 0, -1, 1, 1, -1, -1 };
            int[] dy = { -1, 0, 1, 0, 1, -1, 1, -1 };
            int directions = diagonals ? 8 : 4;
            while (queue.Count > 0)
            {
                int current = queue.Dequeue();
                if (current == goalIndex)
                    break;
                int cx = current % w, cy = current / w;
                for (int d = 0; d < directions; d++)
                {
                    int nx = cx + dx[d], ny = cy + dy[d];
                    if (!world.PositionIsFree(nx, ny))
                        continue;
                    if (d >= 4 && (!world.PositionIsFree(cx + dx[d], cy) || !world.PositionIsFree(cx, cy + dy[d])))
                        continue;
                    int next = nx + ny * w;
                    if (previous[next] >= 0)
                        continue;
                    previous[next] = current;
                    queue.Enqueue(next);
                }
            }
            if (previous[goalIndex] < 0)
                return null;
            List<Point> path = new List<Point>();
            for (int index = goalIndex; index != startIndex; index = previous[index])
                path.Add(new Point(index % w, index / w));
            path.Reverse();
            return path;
        }
    }
}
