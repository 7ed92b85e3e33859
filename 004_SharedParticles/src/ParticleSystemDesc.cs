using System.ComponentModel;
using Microsoft.Xna.Framework;
using Shared.ResourceManagement;

namespace Shared.Particles {

/** Descriptor of a particle system. Assertions over the correctness of the attributes should be checked on the particle system. */
public class ParticleSystemDesc
{
    /** Default constructor initializes the system with some sensible default values. You should
	 * set them afterwards though. */
    public ParticleSystemDesc() {
	    Name = "";
	    EmitterType = EmitterType.Circular;
	    MaxNumParticles = 100;
	    ParticlesLifeTime = 2.0f;
	    ParticlesEmissionRatio = 0;
	    MinInitialSpeed = 10;
	    MaxInitialSpeed = 20;
	    // By default the system loops forever.
	    SystemLifeTime = -1;
	    MaxRandomRotation = 0.0f;
	    MinAngularVel = 0.0f;
	    MaxAngularVel = 0.0f;
	    CircularEmitterRadius = 5;
	    AngleEmitterMaxAngleOffset = 45;
	    RectEmitterSize = new Vector2(50, 50);
	    RectEmitterVelocityDir = new Vector3(0, 0, 0);
	    ModifierForce = new Vector3(0, 50, 0);
	    ParticleSize = 5;
	    // The texture name defaults to a new TextureFilename, not to null.
	    TextureName = new TextureFilename();

	    // Create the color map
	    ColorOverTime = new Vector4[] { new Vector4(1, 1, 1, 1),
					    new Vector4(0.8f, 0.8f, 0.8f, 0.9f),
					    new Vector4(0.6f, 0.6f, 0.6f, 0.75f),
					    new Vector4(0.4f, 0.4f, 0.4f, 0.6f),
					    new Vector4(0.2f, 0.2f, 0.2f, 0.3f),
					    new Vector4(0, 0, 0, 0)
	    };
	    // One factor per level of detail, indexed by the manager's ParticlesLevelOfDetail, so the
	    // array needs at least as many entries as there are levels.
	    LODNumParticlesFactor = new float[] { 0.6f, 0.85f, 1 };
    }

    /** The name of the particle system. Bare in mind that it's what the system uses
	 * to identify the system so if you change it any reference to the system will be lost. */
	[Description("The name of the particle system. Bare in mind that it's what the system uses " + 
		"to identify the system so if you change it any reference to the system will be lost")]
	[Category("General")]
    public string Name { get; set; }

    /** Type of particle. */
	[Category("General")]
	[Description("The type of rendering used for the particle")]
    public ParticleType ParticleType { get; set; }

    /** The force to apply to the particles once they are alive. */
	[Category("Modifier")]
	[Description("The force to apply to the particles once they are alive")]
    public Vector3 ModifierForce { get; set; }

	/* The size of the particle. If it is a line particle the width of it. */
	[Category("Render")]
	[Description("The size of the particle. If it is a line particle the widht of it")]
    public float ParticleSize { get; set; }

    /** Name of the texture used for the particle. If left empty then we will use a single color texture. */
	[Description("The name of the texture used for the particle. If left empty then we will use a single color texture")]
	[Category("Render")]
    public TextureFilename TextureName { get; set; }

    /** Different colors given to the particle as time goes on. */
	[Description("The different colors given to the particle as time progresses")]
	[Category("Render")]
    public Vector4[] ColorOverTime { get; set; }

	/* Factor that will be applied to the number of particles based on the current LoD. */
	[Description("A factor that will be applied to the number of particles based on the current LoD")]
	[Category("Render")]
    public float[] LODNumParticlesFactor { get; set; }

	/* The type of emitter. */
	[Description("The type of emitter")]
	[Category("Emitter")]
    public EmitterType EmitterType { get; set; }

    /** Maximum number of particles in the system so that we control the maximum performance. */
	[Category("Emitter")]
	[Description("The maximum number of particles this system should have at any time")]
    public int MaxNumParticles { get; set; }

    /** The life time for the particles. This number cannot be 0 or less since this is a
	 * forever emitter and may lead to any kind of problems. Sane values go above 0 */
	[Description("The life time for the particles")]
	[Category("Emitter")]
    public float ParticlesLifeTime { get; set; }

    /** The number of particles to emit per second.
	 * If the value is <= 0 then we will use the default: MaxParticles / lifetime */
	[Category("Emitter")]
	[Description("The number of particles to emit per second. If the value is <= 0 then we will use the default: MaxParticles / lifetime")]
    public float ParticlesEmissionRatio { get; set; }

    /** The life time for the emitter. After that time the emitter will stop emitting particles.
	 * A number < 0 means there's no time limit, and 0 means it will only generate particles at the start.
	 * That is, 0 means no loop, negative means loop always and positive means loop until you reach that time (in secs). */
	[Description("The life time for the emitter. After that time the emitter will stop emitting particles" + 
		". A number < 0 means there's no time limit, and 0 means it will only generate particles at the start" + 
		". That is, 0 means no loop, negative means loop always and positive means loop until you reach that time (in secs)")]
	[Category("Emitter")]
    public float SystemLifeTime { get; set; }

    /** The maximum random initial rotation for the particles (in degrees) */
	[Description("The maximum random initial rotation for the particles (in degrees)")]
	[Category("Emitter")]
    public float MaxRandomRotation { get; set; }

    /** The minimum random angular velocity for the particles (in degrees/second) */
	[Description("The minimum random angular velocity for the particles (in degrees/second)")]
	[Category("Emitter")]
    public float MinAngularVel { get; set; }

    /** The maximum random angular velocity for the particles (in degrees/second) */
	[Description("The maximum random angular velocity for the particles (in degrees/second)")]
	[Category("Emitter")]
    public float MaxAngularVel { get; set; }

    /**< The minimum speed given to the particles when generated. Random between [MIN, MAX] */
	[Category("Emitter")]
	[Description("The minimum speed given to the particles when generated")]
    public float MinInitialSpeed { get; set; }

    /**< The maximum speed given to the particles when generated. Random between [MIN, MAX] */
	[Category("Emitter")]
	[Description("The maximum speed given to the particles when generated")]
    public float MaxInitialSpeed { get; set; }

    /**< The radius of the emitter (we are assuming it's a circle) */
	[Description("The radius of the emitter (we are assuming it's a circle)")]
	[Category("Circular Emitter")]
    public float CircularEmitterRadius { get; set; }

    /** Maximum angle offset of the particles of the initial direction specified
	 * by the transform. In degrees. */
	[Description("The maximum angle offset the particles may differ from the initial direction (in degrees)")]
	[Category("Angle Emitter")]
    public float AngleEmitterMaxAngleOffset { get; set; }

    /**< The size of the rectangle that is used as the emitter
	 * Also the local position of emiting of the particles at the emitter's xy-plane */
	[Description("The size of the rectangle that is used as the emitter")]
	[Category("Rectangular Emitter")]
    public Vector2 RectEmitterSize { get; set; }

    /** The direction set to the velocity of the particles in the rectangle emitter */
	[Description("The direction set to the velocity of the particles in the rectangle emitter")]
	[Category("Rectangular Emitter")]
    public Vector3 RectEmitterVelocityDir { get; set; }

}

}
