using System;
using System.Collections.Generic;

namespace TalnoNo
{
    /// <summary>
    /// Holds the pooled particles (Particle) of the city effects: explosions, artillery,
    /// muzzle flashes, tracers, smoke and superzombie effects. The ScreenManager owns one.
    /// The effect recipes are written by the missions issue.
    /// </summary>
    public class ParticleManager
    {
        private List<Particle> particles = new List<Particle>();

        public ParticleManager()
        {
        }

        public void DoBombExplosion(float x, float y, float z)
        {
            throw new NotImplementedException();
        }

        public void DoArtilleryRing(float x, float y, float z)
        {
            throw new NotImplementedException();
        }

        public void DoArtilleryCannon(float x, float y, float z, float angle)
        {
            throw new NotImplementedException();
        }

        public void DoSmokeRing(float x, float y, float z)
        {
            throw new NotImplementedException();
        }

        public void DoInfantryMuzzle(float x, float y, float z, float angle)
        {
            throw new NotImplementedException();
        }

        public void DoTracerFire(float x, float y, float endX, float endY)
        {
            throw new NotImplementedException();
        }

        public void DoSantaMuzzle(float x, float y, float z, float angle)
        {
            throw new NotImplementedException();
        }

        public void DoSuperzombieDeath(float x, float y)
        {
            throw new NotImplementedException();
        }

        public void DoSuperzombieRing(float x, float y, float z)
        {
            throw new NotImplementedException();
        }

        public void Draw()
        {
            for (int i = 0; i < particles.Count; i++)
            {
                if (particles[i].isactive)
                    particles[i].Draw();
            }
        }
    }
}
