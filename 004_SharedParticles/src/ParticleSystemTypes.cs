using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Shared.ResourceManagement;
using Shared.Graphics;
using Shared.Utils;

namespace Shared.Particles
{
    public enum ParticleType
    {
        Billboard = 0,
        Line = 1
    }

    public enum EmitterType
    {
        Circular = 0,
        Rectangular = 1,
        RectSides = 2,
        Angle = 3
    }



    
    /// <summary>
    /// Emitters keep only a position; Transform and Position both read and write the same centre.
    /// </summary>
    public interface IEmitter
    {
        Matrix Transform { get; set; }
        Vector3 Position { get; set; }

        /// <summary>
        /// Called from the emitter constructors, so the system and description must be ready by
        /// then.
        /// </summary>
        void Init(ParticleSystem system, ParticleSystemDesc desc);
        //! Sets the value of out position in world space of a new particle. Same for velocity, which defines the direction it moves in.
        void GenerateParticleParams( out Vector3 position, out Vector3 velocity );
    }
}
