/*
 * Keeps DROPS rain drops, each with a random ground position in the world and a height above it.
 * Update lowers every height and, once a drop reaches the ground, lifts it back to DROPHEIGHT at a
 * new random spot. Draw3D draws each drop at its current height in translucent pale blue.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Mission weather (rain, from an event card) drawn over the city: rain drops that fall from
    /// above the map to the ground and start again.
    /// </summary>
    public class WeatherManager
    {
        const int DROPS = 200;
        const float DROPHEIGHT = 300f;
        private Vector2[] dropPositions;
        private float[] dropHeights;
        private int width, height;

        /// <summary>
        /// The default world size is 64 by 48 tiles.
        /// </summary>
        public WeatherManager()
            : this(64 * Constants.TILESIZE, 48 * Constants.TILESIZE)
        {
        }

        public WeatherManager(int worldWidth, int worldHeight)
        {
            width = worldWidth;
            height = worldHeight;
            dropPositions = new Vector2[DROPS];
            dropHeights = new float[DROPS];
            for (int i = 0; i < DROPS; i++)
            {
                dropPositions[i] = new Vector2(Helpers.RandFloat(0, width), Helpers.RandFloat(0, height));
                // Random starting heights spread the drops out so they do not all land together.
                dropHeights[i] = Helpers.RandFloat(0, DROPHEIGHT);
            }
        }

        public void Update(float elapsedTime)
        {
            for (int i = 0; i < DROPS; i++)
            {
                // Drops fall 600 units per second, so a drop starting at 300 reaches the ground in
                // half a second.
                dropHeights[i] -= elapsedTime * 600f;
                if (dropHeights[i] <= 0)
                {
                    dropHeights[i] = DROPHEIGHT;
                    dropPositions[i] = new Vector2(Helpers.RandFloat(0, width), Helpers.RandFloat(0, height));
                }
            }
        }

        public void Draw3D()
        {
            for (int i = 0; i < DROPS; i++)
            {
                Assets.screenManager.drawmanager.DrawPoly(dropPositions[i].X, dropPositions[i].Y, dropHeights[i], 0, 0, 1, 8, 0, Sprites.blank, Cardinal.north, new Color(160, 180, 255, 96));
            }
        }
    }
}
