/*
 * Keeps the craters that blasts leave on the city floor and draws each one every frame as a smoke
 * decal on its tile, turned to the random direction picked when it was added.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Craters left on the city floor by blasts, oldest dropped first once MAXDECALS are down.
    /// </summary>
    public class DecalManager
    {
        const int MAXDECALS = 128;
        /// <summary>
        /// Crater tiles and their directions sit in two parallel lists, and index i of one always
        /// belongs with index i of the other.
        /// </summary>
        private List<Point> craters = new List<Point>();
        private List<Cardinal> directions = new List<Cardinal>();

        public DecalManager()
        {
        }

        public void AddCrater(int x, int y)
        {
            // At the cap, the oldest entry at index 0 is dropped from both lists together, so the
            // 129th crater pushes out the first.
            if (craters.Count >= MAXDECALS)
            {
                craters.RemoveAt(0);
                directions.RemoveAt(0);
            }
            craters.Add(new Point(x, y));
            directions.Add(Helpers.GetRandomCardinal());
        }

        public void Draw()
        {
            for (int i = 0; i < craters.Count; i++)
            {
                Assets.screenManager.drawmanager.DrawDecal(craters[i].X * Constants.TILESIZE, craters[i].Y * Constants.TILESIZE, Sprites.particles.smoke1, directions[i], Constants.TILESIZE * 1.5f, 40, 30, 20);
            }
        }
    }
}
