/*
 * Holds the tuning values for a pond, with defaults set in the constructor, plus a static holder
 * for two shared mega-textures. The Description and Category attributes group the properties for
 * display in a component-model property editor, and Pond reads these values both on construction
 * and during each update.
 */
using System.ComponentModel;
using Shared.Particles;
using Shared.Graphics;
using Microsoft.Xna.Framework;

namespace Graphics
{
    /// <summary>
    /// Both textures are null until GenerateSharedMegaTextures runs with a graphics device, and
    /// calling it again replaces them; the constructor sets no state.
    /// </summary>
    public class SharedMegaTextures
    {
        static MegaTexture enemiesMegaTexture;
        static MegaTexture particlesMegaTexture;

        public SharedMegaTextures()
        {
        }

        public static MegaTexture EnemiesMegaTexture { get { return enemiesMegaTexture; } }
        public static MegaTexture ParticlesMegaTexture { get { return particlesMegaTexture; } }

        public static void GenerateSharedMegaTextures(Microsoft.Xna.Framework.Graphics.GraphicsDevice graphics)
        {
            enemiesMegaTexture = new MegaTexture(graphics, 1024, 512, 32);
            particlesMegaTexture = new MegaTexture(graphics, 512, 256);
        }
    }

    public class PondDesc : ParticleSystemDesc
    {
        

        /// <summary>
        /// With these defaults the grid has 20 x 12 = 240 cells for 1000 particles, about four per
        /// cell; both division counts must be positive because Pond divides by them.
        /// </summary>
        public PondDesc() 
            : base() 
        {
            MaxNumParticles = 1000;
            ParticleSize = 25;
            NumCellDivisionsX = 20;
            NumCellDivisionsY = 12;
            FrictionCoef = 0.5f;
            ApplyParticlesRepulsion = true;
            MaxAccelForNearbyParticle = 25;
            RadiusForMaxParticleAccel = 5;
            RadiusForNoParticleAccel = 25;
            ApplyBorderRepulsion = true;
            MaxAccelForNearBorder = 50;
            RadiusToApplyBorderForce = 50;
            ApplySpringForce = true;
            SpringRecoveryForce = 1;
            ActorsForceRadiusFactor = 1.0f;
            ActorsColorRadiusFactor = 1.0f;
            BaseColorPropNotCovered = 0.1f;
            BaseColorPropCovered = 0.6f;
        }

        [Description("The number of cell divisions in the X axis")]
        [Category("Cells")]
        public int NumCellDivisionsX { get; set; }

        [Description("The number of cell divisions in the Y axis")]
        [Category("Cells")]
        public int NumCellDivisionsY { get; set; }

        /// <summary>
        /// Pond subtracts FrictionCoef times the velocity from each particle's acceleration on
        /// every step.
        /// </summary>
        [Category("Friction")]
        [Description("The friction coefficient to apply to the moving particles")]
        public float FrictionCoef { get; set; }

        [Description("Whether to apply particles repulsion forces")]
        [Category("Particles Repulsion")]
        public bool ApplyParticlesRepulsion { get; set; }

        [Description("The maximum force (acceleration) to apply to another particle because of being close by")]
        [Category("Particles Repulsion")]
        public float MaxAccelForNearbyParticle { get; set; }

        [Category("Particles Repulsion")]
        [Description("The radius for a particle to use the maximum acceleration")]
        public float RadiusForMaxParticleAccel { get; set; }

        /// <summary>
        /// FindNearbyParticlesAndActors also uses this as the reach for deciding which neighbouring
        /// cells to visit.
        /// </summary>
        [Description("The radius for a particle to be affected by another particle")]
        [Category("Particles Repulsion")]
        public float RadiusForNoParticleAccel { get; set; }

        [Description("Whether to apply border repulsion forces")]
        [Category("Border Repulsion")]
        public bool ApplyBorderRepulsion { get; set; }

        [Category("Border Repulsion")]
        [Description("The maximum force (acceleration) to apply when it's close to the borders of the pond (or the thread)")]
        public float MaxAccelForNearBorder { get; set; }

        [Category("Border Repulsion")]
        [Description("The radius where to apply the border force")]
        public float RadiusToApplyBorderForce { get; set; }

        [Description("Whether to apply a spring force for particles to be attached to their initial pos")]
        [Category("Spring Force")]
        public bool ApplySpringForce { get; set; }

        /// <summary>
        /// Multiplies the offset from the anchor, so at the default of 1 a particle 10 units away
        /// is pulled back with acceleration 10.
        /// </summary>
        [Description("The recovery force to apply proportional to the distance to the original particle position")]
        [Category("Spring Force")]
        public float SpringRecoveryForce { get; set; }

        /// <summary>
        /// Multiplies each actor's actuationRadius; with the default radius of 50 and a factor of
        /// 1, the push reaches 50 units.
        /// </summary>
        [Category("Actors Influence")]
        [Description("The factor to apply to the force radius the actors have when working with this pond")]
        public float ActorsForceRadiusFactor { get; set; }

        [Description("The factor to apply to the color radius the actors have when working with this pond")]
        [Category("Actors Influence")]
        public float ActorsColorRadiusFactor { get; set; }

        /// <summary>
        /// Brightness of the particle colour at rest; it rises linearly to full as the particle
        /// moves up to 10 units from its anchor.
        /// </summary>
        [Category("Render")]
        [Description("The proportion of the base color showed when not covered")]
        public float BaseColorPropNotCovered { get; set; }

        [Description("The proportion of the base color showed when covered")]
        [Category("Render")]
        public float BaseColorPropCovered { get; set; }
    }
}
