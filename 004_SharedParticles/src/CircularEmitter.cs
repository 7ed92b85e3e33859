using Microsoft.Xna.Framework;
using System.Diagnostics;

namespace Shared.Particles
{

/** A particle emitter that uses a circle as the emitting area. */
public class CircularEmitter : IEmitter
{
	// the particle system who is using this emitter
	private ParticleSystem particleSystem;

	// the location where this emitter is in the world
	private Matrix transform;

	// radius of the emitter
	private float radius;

	// the minimum initial speed to give to the particles
	private float minInitialSpeed;

	// the maximum initial speed to give to the particles
	private float maxInitialSpeed;

	/// <summary>
	/// All fields come from the descriptor through Init, which can be called again later to reload
	/// them.
	/// </summary>
	public CircularEmitter(ParticleSystem system, ParticleSystemDesc desc)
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
		// Only the translation changes; rotation and scale in the transform are kept.
		set
		{
			transform.Translation = value;
		}
	}

	public float Radius
	{
		get
		{
			return radius;
		}
		set
		{
			radius = value;
		}
	}

	public virtual void Init(ParticleSystem system, ParticleSystemDesc desc)
	{
		Debug.Assert(system != null, "Are you initializing the emitter with a null particle system?!");
		particleSystem = system;
		// The radius is copied once, so later descriptor edits reach the emitter only when Init
		// runs again.
		radius = desc.CircularEmitterRadius;
		minInitialSpeed = desc.MinInitialSpeed;
		maxInitialSpeed = desc.MaxInitialSpeed;
	}

	/** A random point of the disc in the emitter's plane, moving outwards from its centre. */
	public virtual void GenerateParticleParams(out Vector3 position, out Vector3 velocity)
	{
		System.Random rand = particleSystem.Manager.Rand;
		float angle = (float)rand.NextDouble() * MathHelper.TwoPi;
		Vector3 dir = (float)System.Math.Cos(angle) * transform.Right + (float)System.Math.Sin(angle) * transform.Up;
		position = transform.Translation + (float)rand.NextDouble() * radius * dir;
		velocity = (minInitialSpeed + (float)rand.NextDouble() * (maxInitialSpeed - minInitialSpeed)) * dir;
	}
}

}
