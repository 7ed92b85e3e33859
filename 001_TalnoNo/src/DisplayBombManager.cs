/*
 * Tracks the shell markers of a barrage and draws them falling onto their tiles. AddDisplayBomb
 * queues a marker with a delay. Update counts that delay down in game seconds, then advances the
 * fall until the marker is removed. Draw3D only shows markers whose delay has run out, and Reset
 * drops every marker at once.
 */
using System;
using System.Collections.Generic;

namespace TalnoNo
{
    /// <summary>
    /// The falling-shell markers shown where a barrage will land, each with a lifespan in game
    /// seconds: the shell waits out its lifespan, then falls for GAME_DISPLAYBOMB_FALLTIME.
    /// </summary>
    public class DisplayBombManager
    {
        class DisplayBomb
        {
            public int x, y;
            public float lifespan;
            public float fall;
        }

        private List<DisplayBomb> bombs = new List<DisplayBomb>();

        public DisplayBombManager()
        {
        }

        public int Count { get { return bombs.Count; } }

        public void AddDisplayBomb(int x, int y, float lifespan)
        {
            DisplayBomb bomb = new DisplayBomb();
            bomb.x = x;
            bomb.y = y;
            bomb.lifespan = lifespan;
            bombs.Add(bomb);
        }

        public void Reset()
        {
            bombs.Clear();
        }

        public void Update(float gameTime)
        {
            // Walks backwards so that RemoveAt does not shift the entries still to be visited.
            for (int i = bombs.Count - 1; i >= 0; i--)
            {
                if (bombs[i].lifespan > 0)
                {
                    // The fall starts on the tick after lifespan reaches zero or below. With
                    // lifespan 0.5 and ticks of 0.2 it reads 0.3, then 0.1, then -0.1, and the
                    // fall begins on the fourth tick.
                    bombs[i].lifespan -= gameTime;
                    continue;
                }
                bombs[i].fall = Helpers.Clamp(bombs[i].fall + Helpers.GetDelta(gameTime, Constants.GAME_DISPLAYBOMB_FALLTIME));
                if (bombs[i].fall >= 1f)
                    bombs.RemoveAt(i);
            }
        }

        public void Draw3D()
        {
            for (int i = 0; i < bombs.Count; i++)
            {
                if (bombs[i].lifespan > 0) continue;
                // Height runs from 400 at fall 0 down to 0 at fall 1, so the shell reaches the
                // tile just as the marker is removed.
                float z = Helpers.Lerp(400f, 0f, bombs[i].fall);
                Assets.screenManager.drawmanager.DrawPoly(bombs[i].x * Constants.TILESIZE, bombs[i].y * Constants.TILESIZE, z, 0, 0, 4, 8, 0, Sprites.blank, Cardinal.north, Constants.BOMBCOLOR);
            }
        }
    }
}
