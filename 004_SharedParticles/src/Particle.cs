using Microsoft.Xna.Framework;

namespace Shared.Particles
{

/** 
 * Particle structure
 * This structure acts as a way to store information of a single particle
 * Or at least what is relevant for each particle. Some render informaion is given
 * by the particle system or it's descriptor.
 */
public struct Particle
{
	// the current position of the particle
	public Vector3 pos;

	// the current velocity of the particle
	public Vector3 vel;

	// the current acceleration of the particle
	public Vector3 accel;

	// the age of the particle in seconds
	public float age;

	// the rotation of the particle in radians
	public float rotation;

	// the angular velocity of the particle in radians per second
	public float angularVelocity;

	// the size of the particle
	public float size;

	// the color of the particle
	public Color color;

	// Extra information that an emitter may want to store
	public object info;

	/// <summary>
	/// A new particle starts with zero age, rotation, angular velocity and acceleration; callers
	/// set rotation and spin afterwards.
	/// </summary>
	public Particle(Vector3 pos, Vector3 vel, Color color, float size)
	{
		this.pos = pos;
		this.vel = vel;
		// The acceleration is overwritten on every normal update from the modifier force, so this
		// zero only lasts until the first update.
		this.accel = new Vector3(0, 0, 0);
		this.age = 0;
		this.rotation = 0;
		this.angularVelocity = 0;
		this.size = size;
		this.color = color;
		this.info = null;
	}
}

}
