using Microsoft.Xna.Framework;
using System.Diagnostics;

namespace Shared.Particles
{

/** Emitter that creates a segment like form in a given direction. */
public class AngleEmitter : IEmitter
{
	// the particle system who is using this emitter
	private ParticleSystem particleSystem;

	// the location where this emitter is in the world
	private Matrix transform;

	// the minimum initial speed to give to the particles
	private float minInitialSpeed;

	// the maximum initial speed to give to the particles
	private float maxInitialSpeed;

	// the maximum angle that the emitter can use
	private float maxAngle = MathHelper.ToRadians(45);

	/// <summary>
	/// The constructor runs Init, so every field is set from the descriptor before the emitter is
	/// used; the field initializer for the angle is replaced there.
	/// </summary>
	public AngleEmitter(ParticleSystem system, ParticleSystemDesc desc)
	{
		Init(system, desc);
	}

	public virtual Matrix Transform
	{
		get
		{
			return transform;
		}
		set
		{
			transform = value;
		}
	}

	public virtual Vector3 Position
	{
		get
		{
			return transform.Translation;
		}
		set
		{
			transform.Translation = value;
		}
	}

	/// <summary>
	/// The cone is centred on the transform's right axis, so rotating the transform turns the
	/// emission direction.
	/// </summary>
	public Vector3 Dir
	{
		get
		{
			return transform.Right;
		}
	}

	public float MaxAngle
	{
		get
		{
			return maxAngle;
		}
	}

	public virtual void Init(ParticleSystem system, ParticleSystemDesc desc)
	{
		Debug.Assert(system != null, "Are you initializing the emitter with a null particle system?!");
		particleSystem = system;
		// The descriptor holds degrees; the emitter keeps radians, so 45 becomes about 0.785.
		maxAngle = MathHelper.ToRadians(desc.AngleEmitterMaxAngleOffset);
		minInitialSpeed = desc.MinInitialSpeed;
		maxInitialSpeed = desc.MaxInitialSpeed;
	}

	/** Particles start at the emitter and leave along Dir, turned by up to MaxAngle either way. */
	public virtual void GenerateParticleParams(out Vector3 position, out Vector3 velocity)
	{
		System.Random rand = particleSystem.Manager.Rand;
		float angle = ((float)rand.NextDouble() * 2 - 1) * maxAngle;
		Vector3 dir = (float)System.Math.Cos(angle) * transform.Right + (float)System.Math.Sin(angle) * transform.Up;
		position = transform.Translation;
		velocity = (minInitialSpeed + (float)rand.NextDouble() * (maxInitialSpeed - minInitialSpeed)) * dir;
	}
}

}
