/*
 * Emits particles from the outline of a rectangle centred on the emitter position, each moving
 * straight out from the side it starts on. Init builds the four sides as segments around the
 * origin from RectEmitterSize, and GenerateParticleParams picks a side, a point along it and a
 * speed from the manager's shared Random.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Shared.Utils;

namespace Shared.Particles
{
    public partial class RectSidesEmitter : IEmitter
    {

        ParticleSystem particleSystem = null;
        Vector3 center;
        Vector3 size;
        float minInitialSpeed;
        float maxInitialSpeed;

        Segment2D[] sides = new Segment2D[4];
        float horizontalChances = 0.5f;

        public RectSidesEmitter(ParticleSystem system, ParticleSystemDesc desc)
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
            minInitialSpeed = desc.MinInitialSpeed;
            maxInitialSpeed = desc.MaxInitialSpeed;
            // Corners are relative to the centre and the sides chain lt, rt, rb, lb in one
            // winding, so turning each side's direction to (dir.Y, -dir.X) points away from the
            // rectangle: side 0 runs along +X at y = -h/2 and gets (0, -1).
            Vector2 lt = new Vector2(-0.5f * size.X, -0.5f * size.Y);
            Vector2 rt = new Vector2(0.5f * size.X, -0.5f * size.Y);
            Vector2 lb = new Vector2(-0.5f * size.X, 0.5f * size.Y);
            Vector2 rb = new Vector2(0.5f * size.X, 0.5f * size.Y);
            sides[0] = new Segment2D(lt, rt);
            sides[1] = new Segment2D(rt, rb);
            sides[2] = new Segment2D(rb, lb);
            sides[3] = new Segment2D(lb, lt);
        }

        /// <summary>
        /// A random point on one side (top or bottom with horizontalChances, else left or right),
        /// moving outwards from the rectangle.
        /// </summary>
        public virtual void GenerateParticleParams(out Vector3 position, out Vector3 velocity)
        {
            System.Random rand = particleSystem.Manager.Rand;
            // The first draw picks the X-running pair (sides 0 and 2) with probability
            // horizontalChances, else the Y pair (1 and 3); Next(2) picks one of the pair, so 0.3
            // and 1 give side 2. Sides are chosen regardless of length, so shorter sides emit more
            // densely.
            int side = ((float)rand.NextDouble() < horizontalChances ? 0 : 1) + 2 * rand.Next(2);
            Vector2 point = sides[side].GetPoint((float)rand.NextDouble());
            Vector2 dir = sides[side].DirNormalized;
            position = center + new Vector3(point.X, point.Y, 0);
            // Speed is uniform in [min, max) along that outward normal, and the position keeps the
            // emitter's z.
            velocity = (minInitialSpeed + (float)rand.NextDouble() * (maxInitialSpeed - minInitialSpeed)) * new Vector3(dir.Y, -dir.X, 0);
        }

        #endregion
    }
}
