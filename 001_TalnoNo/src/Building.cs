using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// A city building over a set of tiles: its bounds, centre, look and damage.
    /// The bounds are kept here; damage and drawing are written by the missions issue.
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
            throw new NotImplementedException();
        }

        public void Draw(float elapsedTime)
        {
            throw new NotImplementedException();
        }

        public void DrawDamage()
        {
            throw new NotImplementedException();
        }
    }
}
