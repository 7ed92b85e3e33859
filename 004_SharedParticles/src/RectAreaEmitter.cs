/*
 * Emits particles from a flat rectangle of RectEmitterSize centred on the emitter position, all
 * moving along one configured direction. Init copies size, direction and speed range from the
 * descriptor, and GenerateParticleParams draws from the manager's shared Random.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;

namespace Shared.Particles
{
    public partial class RectAreaEmitter : IEmitter
    {

        ParticleSystem particleSystem = null;
        Vector3 center;
        Vector3 size;
        Vector3 velDir;
        float minInitialSpeed;
        float maxInitialSpeed;

        public RectAreaEmitter(ParticleSystem system, ParticleSystemDesc desc)
        {
            Init(system, desc);
        }

        #region IEmitter Members

        public virtual Matrix Transform
        {
            get 
            {
                return Matrix.CreateTranslation(center);
            }
            // Only the translation is kept, so rotation and scale in the matrix are lost; the
            // getter rebuilds a pure translation.
            set 
            {
                center = value.Translation;
            }
        }
        public virtual Vector3 Position
        {
            get
            {
                return center;
            }
            set
            {
                center = value;
            }
        }

        public virtual void Init(ParticleSystem system, ParticleSystemDesc desc)
        {
            Debug.Assert((null != system), "Are you initializing the emitter with a null particle system?!");
            particleSystem = system;
            size = new Vector3(desc.RectEmitterSize.X, desc.RectEmitterSize.Y, 0);
            velDir = desc.RectEmitterVelocityDir;
            minInitialSpeed = desc.MinInitialSpeed;
            maxInitialSpeed = desc.MaxInitialSpeed;
        }

        /// <summary>
        /// A random point of the rectangle around the centre, moving along velDir.
        /// </summary>
        public virtual void GenerateParticleParams(out Vector3 position, out Vector3 velocity)
        {
            System.Random rand = particleSystem.Manager.Rand;
            // Each offset is uniform in [-0.5, 0.5) times the size, with no z offset: size (4, 2)
            // and draws 0.75 and 0.25 give (1, -0.5, 0).
            position = center + new Vector3(((float)rand.NextDouble() - 0.5f) * size.X, ((float)rand.NextDouble() - 0.5f) * size.Y, 0);
            // velDir is not normalized here, so its length scales the speed; min 2, max 6 and a
            // draw of 0.5 give 4 times velDir.
            velocity = (minInitialSpeed + (float)rand.NextDouble() * (maxInitialSpeed - minInitialSpeed)) * velDir;
        }

        #endregion

    }
}
