/*
 * Builds particle systems straight from a ParticleSystemDesc and a translation to Center, and
 * reads their particles through Probe. Burst makes a one-shot system of 200 particles for one
 * emitter shape. The first test checks that every particle starts inside that shape with a speed
 * of 10 to 20 in the shape's direction. The second test steps the default, looping system through
 * time to check its emission rate, its cap and the expiry of old particles, and then checks that
 * the level of detail scales the cap. The level of detail is static, so each test sets High before
 * building anything.
 */
using System;
using Microsoft.Xna.Framework;
using Shared.Particles;
using Xunit;

namespace Shared.Tests
{
    // Each emitter shape places and launches its particles; a looping system emits at its rate.
    public class ParticleTests
    {
        /// <summary>Reads the particles a system holds.</summary>
        class Probe : ParticleSystem
        {
            /// <summary>
            /// Probe exposes the base class's numParticles and particles read-only, without
            /// changing how the system behaves.
            /// </summary>
            public Probe(ParticleSystemManager manager, ParticleSystemDesc desc, Matrix transform) : base(manager, desc, transform) { }
            public int Count { get { return numParticles; } }
            public Particle this[int i] { get { return particles[i]; } }
        }

        static readonly Vector3 Center = new Vector3(100, 50, 0);

        static Probe Burst(EmitterType type, Action<ParticleSystemDesc> setup)
        {
            // The level of detail is static and scales the cap, so it is set to High to keep the
            // full 200.
            ParticleSystemManager.ParticlesLevelOfDetail = ParticleSystemManager.LevelOfDetail.High;
            ParticleSystemDesc desc = new ParticleSystemDesc();
            desc.EmitterType = type;
            desc.SystemLifeTime = 0;    // one burst, all at creation
            desc.MaxNumParticles = 200;
            setup(desc);
            // All four manager constructor arguments are null; these systems are only built and
            // updated here.
            ParticleSystemManager manager = new ParticleSystemManager(null, null, null, null);
            Probe system = new Probe(manager, desc, Matrix.CreateTranslation(Center));
            // With SystemLifeTime 0 the whole burst is emitted during construction, so 200
            // particles exist before any Update.
            Assert.Equal(200, system.Count);
            return system;
        }

        static void AssertSpeed(Particle p, float min, float max)
        {
            float speed = p.vel.Length();
            // The 1e-3 slack allows for float rounding in Length.
            Assert.InRange(speed, min - 1e-3f, max + 1e-3f);
        }

        [Fact]
        public void EachEmitterShapePlacesAndLaunchesItsParticles()
        {
            // Circular: within radius 8 of the centre, flat in Z, and moving outwards, so the dot
            // product of offset and velocity is not negative.
            Probe circular = Burst(EmitterType.Circular, d => { d.CircularEmitterRadius = 8; });
            for (int i = 0; i < circular.Count; i++)
            {
                Vector3 offset = circular[i].pos - Center;
                Assert.InRange(offset.Length(), 0f, 8.001f);
                Assert.Equal(0f, offset.Z);
                AssertSpeed(circular[i], 10, 20);
                // Outwards: the velocity points away from the centre.
                Assert.True(Vector3.Dot(offset, circular[i].vel) >= -1e-3f);
            }

            Probe angle = Burst(EmitterType.Angle, d => { d.AngleEmitterMaxAngleOffset = 30; });
            for (int i = 0; i < angle.Count; i++)
            {
                Assert.Equal(Center, angle[i].pos);
                AssertSpeed(angle[i], 10, 20);
                // Atan2 gives the heading from +X in degrees, which must stay within the ±30
                // offset.
                double degrees = Math.Atan2(angle[i].vel.Y, angle[i].vel.X) * 180 / Math.PI;
                Assert.InRange(degrees, -30.01, 30.01);
            }

            // Rectangular: a 40 x 20 area centred on Center bounds offsets to ±20 and ±10. All
            // velocity runs along the given -Y direction, so with a speed of 10 to 20, vel.Y lies
            // in [-20, -10].
            Probe area = Burst(EmitterType.Rectangular, d => { d.RectEmitterSize = new Vector2(40, 20); d.RectEmitterVelocityDir = new Vector3(0, -1, 0); });
            for (int i = 0; i < area.Count; i++)
            {
                Vector3 offset = area[i].pos - Center;
                Assert.InRange(offset.X, -20f, 20f);
                Assert.InRange(offset.Y, -10f, 10f);
                Assert.Equal(0f, area[i].vel.X);
                Assert.InRange(area[i].vel.Y, -20f, -10f);
            }

            Probe sides = Burst(EmitterType.RectSides, d => { d.RectEmitterSize = new Vector2(40, 20); });
            // Index 0 stands for y = -10, 1 for x = +20, 2 for y = +10 and 3 for x = -20.
            bool[] sideSeen = new bool[4];
            for (int i = 0; i < sides.Count; i++)
            {
                Vector3 offset = sides[i].pos - Center;
                Vector3 vel = sides[i].vel;
                AssertSpeed(sides[i], 10, 20);
                // On one side of the rectangle, moving straight out through it.
                if (Math.Abs(offset.Y + 10) < 1e-3f) { sideSeen[0] = true; Assert.True(vel.Y < 0 && vel.X == 0); }
                else if (Math.Abs(offset.X - 20) < 1e-3f) { sideSeen[1] = true; Assert.True(vel.X > 0 && Math.Abs(vel.Y) < 1e-3f); }
                else if (Math.Abs(offset.Y - 10) < 1e-3f) { sideSeen[2] = true; Assert.True(vel.Y > 0 && Math.Abs(vel.X) < 1e-3f); }
                else if (Math.Abs(offset.X + 20) < 1e-3f) { sideSeen[3] = true; Assert.True(vel.X < 0 && Math.Abs(vel.Y) < 1e-3f); }
                else Assert.Fail("particle off the rectangle's sides at " + offset);
            }
            // Among 200 particles, every one of the four sides gets at least one.
            Assert.Equal(new[] { true, true, true, true }, sideSeen);
        }

        [Fact]
        public void ALoopingSystemEmitsAtItsRateUpToItsCapAndDropsOldParticles()
        {
            ParticleSystemManager.ParticlesLevelOfDetail = ParticleSystemManager.LevelOfDetail.High;
            ParticleSystemDesc desc = new ParticleSystemDesc();   // loops; 100 particles living 2 s: 50 a second
            ParticleSystemManager manager = new ParticleSystemManager(null, null, null, null);
            Probe system = new Probe(manager, desc, Matrix.CreateTranslation(Center));
            Assert.Equal(0, system.Count);

            // At 50 a second, 0.5 s emits 25.
            system.Update(0.5f);
            Assert.Equal(25, system.Count);
            // After another 1.6 s the cap of 100 holds the count at 100.
            system.Update(1.6f);
            Assert.Equal(100, system.Count);    // 80 due, 75 fit
            // 100 - 25 expired + 5 new = 80.
            system.Update(0.1f);
            Assert.Equal(80, system.Count);     // the first 25 reached 2 s; 5 new

            // A lower level of detail scales the cap.
            ParticleSystemManager.ParticlesLevelOfDetail = ParticleSystemManager.LevelOfDetail.Low;
            // Low gives a cap of 60 where High gives 100.
            Assert.Equal(60, new Probe(manager, desc, Matrix.Identity).MaxNumParticles);
            // Put back to High, because the setting is static and carries over into other tests.
            ParticleSystemManager.ParticlesLevelOfDetail = ParticleSystemManager.LevelOfDetail.High;
        }
    }
}
