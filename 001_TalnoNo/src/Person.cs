using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// One person in the city: a civilian, a scientist, a zombie, an infantry man (Infantry) or
    /// a superzombie (SuperZombie). Walks along a path of tiles, gets infected, dies.
    /// Declared for the folder to build; the city rules are written by the missions issue.
    /// </summary>
    public class Person
    {
        public enum PersonType
        {
            civilian,
            zombie,
            infantry,
            dead
        }

        private Vector2 position;
        private Point tilePosition;
        protected PersonType personType = PersonType.civilian;
        protected Color skincolor = Color.White;
        protected bool useDiagonals = false;
        protected bool isScientist = false;
        private float zombieMovespeedModifier = 1f;

        public List<Point> pathPoints;
        public int pathIndex;

        public Person(int x, int y)
        {
            SetPosition(x, y);
        }

        public Vector2 Position { get { return position; } }
        public Point TilePosition { get { return tilePosition; } }
        public Color skinColor { get { return skincolor; } }
        public PersonType persontype { get { return personType; } }
        public bool IsDead { get { return personType == PersonType.dead; } }
        public bool IsZombie { get { return personType == PersonType.zombie; } }
        public bool IsScientist { get { return isScientist; } }

        /// <summary>
        /// Puts the person on tile (x, y).
        /// </summary>
        protected void SetPosition(int x, int y)
        {
            tilePosition = new Point(x, y);
            position = new Vector2(x * Constants.TILESIZE, y * Constants.TILESIZE);
        }

        protected void Initialize()
        {
            throw new NotImplementedException();
        }

        public void SetRandomOffset()
        {
            throw new NotImplementedException();
        }

        public void MakeZombie(World world)
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public virtual void Update(float elapsedTime, World world)
        {
            throw new NotImplementedException();
        }

        public virtual void Draw3D(float elapsedTime)
        {
            throw new NotImplementedException();
        }

        public virtual void OnDeath()
        {
        }

        public virtual void ReachedEndOfPath(World world)
        {
            throw new NotImplementedException();
        }

        public virtual void UpdateHuman(float elapsedTime, World world, bool[] gameModifiers)
        {
            throw new NotImplementedException();
        }

        public virtual void HitByBullet(World world)
        {
            throw new NotImplementedException();
        }

        public virtual void SetStats(Player player)
        {
            throw new NotImplementedException();
        }

        protected virtual float GetMoveSpeed()
        {
            throw new NotImplementedException();
        }
    }
}
