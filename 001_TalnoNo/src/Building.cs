using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// A city building over a set of tiles: its bounds, centre, look and damage. Blasts wear
    /// down its health; at zero it collapses into rubble and its tiles become free ground.
    /// </summary>
    public class Building
    {
        private Point[] points;
        private int minX, maxX, minY, maxY;
        private Point centerPoint;

        public SpriteData WallTexture;
        public SpriteData rooftexture;
        public Color wallColor = Color.White;
        public Color roofColor = Color.White;
        public Cardinal RoofDirection = Cardinal.north;
        public int Height;
        public int ShakeX;
        public int ShakeY;
        public bool isExplosive = false;

        /// <summary>
        /// Health at the start of a mission; artillery shells do 15, a superzombie's growl 500.
        /// </summary>
        public const int MAXHEALTH = 100;
        const float SHAKETIME = 0.3f;
        private int health = MAXHEALTH;
        private bool isDestroyed;
        private float shakeTimer;

        public int Health { get { return health; } }
        public bool IsDestroyed { get { return isDestroyed; } }

        public Building(Point[] points)
        {
            this.points = points;
            minX = minY = int.MaxValue;
            maxX = maxY = int.MinValue;
            for (int i = 0; i < points.Length; i++)
            {
                minX = Math.Min(minX, points[i].X);
                maxX = Math.Max(maxX, points[i].X);
                minY = Math.Min(minY, points[i].Y);
                maxY = Math.Max(maxY, points[i].Y);
            }
            // The centre is in world units (tiles times TILESIZE), in the middle of the covered
            // tiles.
            centerPoint = new Point((minX + maxX + 1) * Constants.TILESIZE / 2, (minY + maxY + 1) * Constants.TILESIZE / 2);
        }

        public Point[] Points { get { return points; } }
        public int MinX { get { return minX; } }
        public int MaxX { get { return maxX; } }
        public int MinY { get { return minY; } }
        public int MaxY { get { return maxY; } }
        public Point CenterPoint { get { return centerPoint; } }

        /// <summary>
        /// Applies blast damage; true when the building is destroyed by it.
        /// </summary>
        public bool Damage(World world, int amount)
        {
            if (isDestroyed)
                return false;
            health -= amount;
            shakeTimer = SHAKETIME;
            if (health > 0)
                return false;
            health = 0;
            isDestroyed = true;
            Height = 0;
            for (int i = 0; i < points.Length; i++)
            {
                world.MarkPosition(points[i].X, points[i].Y, false);
                world.SetTexture(points[i].X, points[i].Y, Helpers.random.Next(2) <= 0 ? Sprites.rubble1 : Sprites.rubble2);
            }
            Assets.screenManager.audiomanager.PlaySound("explosion");
            return true;
        }

        /// <summary>
        /// Emits the building's quads into the open batch (none once destroyed); a recently hit
        /// building shakes.
        /// </summary>
        public void Draw(float elapsedTime)
        {
            if (isDestroyed)
                return;
            if (shakeTimer > 0)
            {
                shakeTimer -= elapsedTime;
                ShakeX = Helpers.RandInt(-1, 2);
                ShakeY = Helpers.RandInt(-1, 2);
            }
            else
            {
                ShakeX = 0;
                ShakeY = 0;
            }
            Assets.screenManager.drawmanager.DrawBuilding(this);
        }

        /// <summary>
        /// Smoke over a damaged building, thicker as its health drops.
        /// </summary>
        public void DrawDamage()
        {
            if (isDestroyed || health >= MAXHEALTH)
                return;
            float damage = 1f - (float)health / MAXHEALTH;
            Color smoke = new Color(60, 60, 60, (byte)(200 * damage));
            Assets.screenManager.drawmanager.DrawPoly(centerPoint.X, centerPoint.Y, Height + 4, 0, 0, (int)(16 + 32 * damage), (int)(16 + 32 * damage), Constants.worldTimer * 0.2f, Sprites.particles.smoke1, Cardinal.north, smoke);
        }
    }
}
