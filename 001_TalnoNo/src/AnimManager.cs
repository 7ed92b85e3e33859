/*
 * Keeps a list of short blood splashes, each with a world position, a colour and a progress value.
 * Update advances each splash's progress and drops it once it reaches 1, and Draw picks its frame
 * and fade from that same value.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Short city animations such as blood spurts: each plays its two frames over ANIMTIME and
    /// is then removed.
    /// </summary>
    public class AnimManager
    {
        const float ANIMTIME = 0.5f;

        class Anim
        {
            public float x, y, z;
            public Color color;
            public float transition;
        }

        private List<Anim> anims = new List<Anim>();

        public AnimManager()
        {
        }

        public int Count { get { return anims.Count; } }

        public void AddBloodAnim(float x, float y, float z, Color color)
        {
            Anim anim = new Anim();
            anim.x = x;
            anim.y = y;
            anim.z = z;
            anim.color = color;
            anims.Add(anim);
        }

        public void Update(float elapsedTime)
        {
            // The loop runs backwards so that RemoveAt does not shift the next entry into an index
            // that was already checked.
            for (int i = anims.Count - 1; i >= 0; i--)
            {
                anims[i].transition = Helpers.Clamp(anims[i].transition + Helpers.GetDelta(elapsedTime, ANIMTIME));
                if (anims[i].transition >= 1f)
                    anims.RemoveAt(i);
            }
        }

        public void Draw()
        {
            for (int i = 0; i < anims.Count; i++)
            {
                // The first half of the progress shows frame05 and the second half frame07. Alpha
                // fades as 1 minus progress, so at 0.25 the splash shows frame05 at three quarters
                // alpha.
                SpriteData frame = anims[i].transition < 0.5f ? Sprites.blood.frame05 : Sprites.blood.frame07;
                Assets.screenManager.drawmanager.DrawPoly(anims[i].x, anims[i].y, anims[i].z, 0, 0, 12, 12, 0, frame, Cardinal.north, Helpers.fadeColor(anims[i].color, 1 - anims[i].transition));
            }
        }
    }
}
