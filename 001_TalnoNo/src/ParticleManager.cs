/*
 * Keeps a fixed pool of 512 particles, made once in the constructor and then reused. Each Do
 * method turns free slots into particles through Spawn. Update and Draw pass over the whole pool
 * each frame, and Reset clears it. When an effect finds the pool full, the effect is cut short and
 * the pool does not grow.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Holds the pooled particles (Particle) of the city effects: explosions, artillery,
    /// muzzle flashes, tracers, smoke and superzombie effects. The ScreenManager owns one; the
    /// mission advances it each frame with Update.
    /// </summary>
    public class ParticleManager
    {
        /// <summary>
        /// Pool size. This many Particle objects are created up front, and the list never changes
        /// length afterwards.
        /// </summary>
        const int MAXPARTICLES = 512;
        private List<Particle> particles = new List<Particle>();

        public ParticleManager()
        {
            for (int i = 0; i < MAXPARTICLES; i++)
                particles.Add(new Particle());
        }

        /// <summary>
        /// Number of particles alive now.
        /// </summary>
        public int ActiveCount
        {
            get
            {
                // Counts by scanning all slots, so the cost does not depend on how many particles
                // are alive.
                int count = 0;
                for (int i = 0; i < particles.Count; i++)
                    if (particles[i].isactive) count++;
                return count;
            }
        }

        /// <summary>
        /// Starts a free particle; when the pool is full the effect is dropped.
        /// </summary>
        void Spawn(SpriteData image, float life, Color start, Color end, int startSize, int endSize, float rot, float rotSpeed, float x, float y, float z, float ex, float ey, float ez)
        {
            // Takes the first inactive slot from the start of the list. If every slot is busy, the
            // loop ends and the particle is lost without error. A multi-particle effect can
            // therefore be cut short: with three free slots, DoBombExplosion gets its flare and
            // only two of its six smoke puffs.
            for (int i = 0; i < particles.Count; i++)
            {
                if (particles[i].isactive) continue;
                particles[i].Activate(image, life, start, end, startSize, endSize, rot, rotSpeed, x, y, z, ex, ey, ez);
                return;
            }
        }

        public void DoBombExplosion(float x, float y, float z)
        {
            // A flare at the blast point, sized 16 at the start and 96 at the end, ending 8
            // higher. Then six smoke puffs end at random points within 40 on each axis and 40 up,
            // for seven particles in all.
            Spawn(Sprites.particles.lightFlare, 0.4f, new Color(255, 220, 120), new Color(255, 80, 0, 0), 16, 96, 0, 0, x, y, z, x, y, z + 8);
            for (int i = 0; i < 6; i++)
            {
                float ex = x + Helpers.RandFloat(-40, 40), ey = y + Helpers.RandFloat(-40, 40);
                Spawn(Sprites.particles.smoke1, Helpers.RandFloat(1f, 2f), new Color(80, 80, 80, 200), new Color(40, 40, 40, 0), 16, 64, Helpers.RandFloat(0, 6.28f), Helpers.RandFloat(-1, 1), x, y, z, ex, ey, z + 40);
            }
        }

        public void DoArtilleryRing(float x, float y, float z)
        {
            // Both colours come from BOMBCOLOR, with the end colour faded to zero, while the size
            // goes from 8 to 64. Start and end positions are the same point.
            Spawn(Sprites.particles.lightdonut64, 0.5f, Constants.BOMBCOLOR, Helpers.fadeColor(Constants.BOMBCOLOR, 0), 8, 64, 0, 0, x, y, z, x, y, z);
        }

        public void DoArtilleryCannon(float x, float y, float z, float angle)
        {
            // end is the vector Helpers.GetAngledVector returns for 24 and angle. The flash ends
            // that far away, and the smoke ends twice as far and 20 higher.
            Vector2 end = Helpers.GetAngledVector(24, angle);
            Spawn(Sprites.particles.lightFlare, 0.2f, new Color(255, 230, 150), new Color(255, 120, 0, 0), 24, 8, angle, 0, x, y, z, x + end.X, y + end.Y, z);
            Spawn(Sprites.particles.smoke1, 1.0f, new Color(120, 120, 120, 160), new Color(60, 60, 60, 0), 16, 48, angle, 0.5f, x, y, z, x + end.X * 2, y + end.Y * 2, z + 20);
        }

        public void DoSmokeRing(float x, float y, float z)
        {
            for (int i = 0; i < 8; i++)
            {
                // Eight puffs at angles 0, 0.785, and so on up to 5.495, each ending 20 from the
                // centre and 4 higher.
                Vector2 end = Helpers.GetAngledVector(20, i * 0.785f);
                Spawn(Sprites.particles.smoke1, 0.8f, new Color(200, 200, 200, 160), new Color(200, 200, 200, 0), 8, 24, 0, 1, x, y, z, x + end.X, y + end.Y, z + 4);
            }
        }

        public void DoInfantryMuzzle(float x, float y, float z, float angle)
        {
            Vector2 end = Helpers.GetAngledVector(6, angle);
            // The flash is raised by 4 at both ends, its size goes from 8 to 2, and it ends 6
            // along the aim.
            Spawn(Sprites.particles.glow16, 0.1f, new Color(255, 240, 160), new Color(255, 200, 0, 0), 8, 2, angle, 0, x, y, z + 4, x + end.X, y + end.Y, z + 4);
        }

        public void DoTracerFire(float x, float y, float endX, float endY)
        {
            // Height is fixed at 4 at both ends, and no z is taken from the shooter.
            Spawn(Sprites.particles.circle16, 0.15f, new Color(255, 255, 180), new Color(255, 200, 0, 0), 2, 2, 0, 0, x, y, 4, endX, endY, 4);
        }

        public void DoSantaMuzzle(float x, float y, float z, float angle)
        {
            // Uses the same particle as infantry fire.
            DoInfantryMuzzle(x, y, z, angle);
        }

        public void DoSuperzombieDeath(float x, float y)
        {
            // A zombie-coloured ring plus DoSmokeRing at height 2, nine particles in all.
            Spawn(Sprites.particles.lightdonut64, 0.6f, Constants.ZOMBIECOLOR, Helpers.fadeColor(Constants.ZOMBIECOLOR, 0), 8, 96, 0, 0, x, y, 2, x, y, 2);
            DoSmokeRing(x, y, 2);
        }

        public void DoSuperzombieRing(float x, float y, float z)
        {
            Spawn(Sprites.particles.lightdonut64, 0.4f, Helpers.fadeColor(Constants.ZOMBIECOLOR, 0.5f), Helpers.fadeColor(Constants.ZOMBIECOLOR, 0), 4, 32, 0, 0, x, y, z, x, y, z);
        }

        public void Reset()
        {
            // Calls Reset on every slot.
            for (int i = 0; i < particles.Count; i++)
                particles[i].Reset();
        }

        public void Update(float elapsedTime)
        {
            // Calls Update on every slot, active or not.
            for (int i = 0; i < particles.Count; i++)
                particles[i].Update(elapsedTime);
        }

        public void Draw()
        {
            // Calls Draw on every slot, active or not.
            for (int i = 0; i < particles.Count; i++)
                particles[i].Draw();
        }
    }
}
