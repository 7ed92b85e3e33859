using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Shared.Graphics;
using Shared.Utils;
using System;
using System.Diagnostics;

namespace Shared.Particles
{

/**
 * ParticleSystem class definition.
 * Acts as a way to group particles that act together. This class holds the 
 * particle properties shared by all particles of this system.
 */
public class ParticleSystem
{
	/* The manager that owns this system. */
	protected ParticleSystemManager manager;

	// The descriptor of the particle system
	protected ParticleSystemDesc desc;

	/* The emitter being used by this particle system. */
	protected IEmitter emitter;

	// Texture to use (if any)
	protected Texture2D texture;

	// A force that cna be modifier to be applied to all particles
	protected Vector3 modifierForce;

	// Are we currently active?
	protected bool active = true;

	// Is this system visible this tick?
	protected bool visible = true;

	// The velocity of the emitter. This is useful when the
	// emitter is part of a FX and we want the particles to be
	// generated with the speed of the FX.
	protected Vector3 emitterVel = new Vector3(0, 0, 0);

	// Are the particles affected by the emitter's location?
	protected bool localToEmitter = true;

	// Controls how the emitter's velocity affects the system.
	// If localToEmitter is false then this is set to zero no matter what
	protected float emitterVelFactor = 0.0f;

	// how long the system has been alive
	protected float time = 0;

	// How long this particle system should be alive. A negative value means forever
	protected float lifeTime = 0;

	// Max number of particles that this emitter may have based on the LoD
	protected int maxNumParticles = 0;

	// The array of particles
	protected Particle[] particles;

	// Array of vertices to apply the particle effect
	protected VertexPositionColorTexture[] vertices;

	// Array of indexes
	protected short[] indexes;

	// numParticles remaining to be generated (as real number)
	protected float emitterRemaining = 0.0f;

	// Tint used to render the particle system
	protected Color tint = Color.White;

	// The current number of particles
	protected int numParticles = 0;

	// Bounding sphere of the particle system (excluding the particle's size)
	protected float boundingSphereRadius = 0.0f;

	// Was this system visible in the last frame (no matter who many ticks)?
	protected bool visibleLastTick = true;

	/**
	 * Creates a new particle system with the given manager, descriptor and transformation for
	 * the emitter representation. That is, the transformation, as usual, positions the object in
	 * world space with the given orientation and size.
	 * @param manager the particle system manager that should own this system
	 * @param desc the information about this particle system
	 * @param transform the position, orientation and size of the emitter
	 */
	public ParticleSystem(ParticleSystemManager manager, ParticleSystemDesc desc, Matrix transform)
	{
		// The descriptor is kept by reference, so edits to it show up only after
		// ParticleSystemUpdated.
		this.manager = manager;
		this.desc = desc;

		// The emitter must exist before its transform is set and before Init, because Init can
		// generate particles through it straight away.
		CreateEmitter();
		emitter.Transform = transform;
		Init();
	}

	/**
	 * Returns the particle system manager that owns this particle system.
	 * @return the particle system manager
	 */
	public ParticleSystemManager Manager
	{
		get { return manager; }
	}

	/**
	 * Returns the descriptor of this particle system. Please, do not modify this object
	 * instead copy it and call the Init() method to initialize the system according to this
	 * new object.
	 * @return the particle system descriptor.
	 * @see ParticleSystemDesc
	 */
	public ParticleSystemDesc Desc
	{
		get { return desc; }
	}

	/**
	 * Is the particle system active or expired?
	 * @return true if the particle system is active, false otherwise
	 */
	public bool Active
	{
		get { return active; }
		set { active = value; }
	}

	/**
	 * Is the particle system currently visible?
	 * @return true if visible, false otherwise
	 */
	public bool Visible
	{
		get { return visible; }
		set { visible = value; }
	}

	/**
	 * Returns the emitter's position
	 * @return  the emitter position
	 */
	public Vector3 EmitterPos
	{
		get { return emitter.Position; }
		set { emitter.Position = value; }
	}

	/**
	 * Returns the emitter transformation
	 * @return the emitter transformation
	 */
	public Matrix EmitterTransform
	{
		get { return emitter.Transform; }
		set { emitter.Transform = value; }
	}

	/**
	 * Returns the emitter velocity
	 * @return the emitter velocity
	 */
	public Vector3 EmitterVel
	{
		get { return emitterVel; }
		set { emitterVel = value; }
	}

	/**
	 * Are the particles local to the emitter? That is, do they lose their position
	 * as soon as the emitter is moved?
	 * @return true if the particles are local, false otherwise
	 */
	public bool LocalToEmitter
	{
		get { return localToEmitter; }
		set { localToEmitter = value; }
	}

	/**
	 * Returns how long this particle system has been alive
	 * @return the age
	 */
	public float Time
	{
		get { return time; }
	}

	/**
	 * Returns how long this particle system should be alive
	 * @return the life time
	 */
	public float LifeTime
	{
		get { return lifeTime; }
		set { lifeTime = value; }
	}

	/**
	 * Do the particles loop. Note that this value depends on the system life time. If it's zero,
	 * then the particles are only generated at the start, otherwise new particles keep being generated.
	 * @return true if the particles loop, false otherwise
	 */
	public bool Loop
	{
		get { return lifeTime != 0; }
	}

	/**
	 * Gets the color tint used to render the particle system. Only apply if the particle system
	 * has line particles or the texture color's doesn't matter.
	 * @return the color tint
	 */
	public Color Tint
	{
		get { return tint; }
		set { tint = value; }
	}

	/**
	 * Gets the texture being used by the particle system (if any)
	 * @return the texture being used
	 */
	public Texture2D Texture
	{
		get { return texture; }
	}

	/**
	 * Returns a quick way to access the random object of the system manager.
	 * @return the random object
	 */
	protected Random Rand
	{
		get { return manager.Rand; }
	}

	/**
	 * Returns whether the particle system has finalized. That is, whether any more particles should be
	 * rendered or not. Useful to occlude the system when we are no longer going to use it.
	 * @return true if the system has finalized, false otherwise
	 */
	public bool Finalized
	{
		get
		{
			// A system with lifetime 0 never loops, so it finishes as soon as its initial burst of
			// particles has aged out.
			bool noMoreGeneration = !active || !Loop;
			return noMoreGeneration && numParticles == 0;
		}
	}

	/**
	 * Gets the maximum number of particles that this system may have based on the LoD
	 * @return the maximum number of particles
	 */
	public int MaxNumParticles
	{
		get { return maxNumParticles; }
	}

	/**
	 * The descriptor's particle count scaled by the current level of detail. At least one particle
	 * is always allocated. For example, 100 particles with a factor of 0.6 gives 60, and a factor
	 * of 0 still gives 1.
	 */
	private int LODMaxNumParticles()
	{
		float lodNumParticlesFactor = desc.LODNumParticlesFactor[
			(int)ParticleSystemManager.ParticlesLevelOfDetail];
		return Math.Max(1, (int)Math.Round(desc.MaxNumParticles * lodNumParticlesFactor));
	}

	/**
	 * Initializes the particle system based on the particle system descriptor. This method will
	 * allocate all necessary memory in arrays and communication with the GPU.
	 * Call this method to change the number of particles or their general render properties (those that
	 * are shared by all particles). If you just want to change the emitter's position or transform
	 * use the transform attribute instead.
	 */
	protected virtual void Init()
	{
		// Compute max number of particles and allocate particle array with that information
		maxNumParticles = LODMaxNumParticles();
		particles = new Particle[maxNumParticles];

		// Allocate vertices and indexes
		vertices = new VertexPositionColorTexture[4 * maxNumParticles];
		// Indexes are stored as shorts, so vertex index 4 * i must stay below 32768; that allows
		// at most 8192 particles.
		indexes = new short[6 * maxNumParticles];

		// Set vertices and indexes
		for (int i = 0; i < maxNumParticles; ++i)
		{
			int index = 4 * i;
			// Every quad uses the same texture corners, so only positions and colours are written
			// per frame.
			vertices[index].TextureCoordinate = new Vector2(1, 1);
			vertices[index + 1].TextureCoordinate = new Vector2(0, 1);
			vertices[index + 2].TextureCoordinate = new Vector2(0, 0);
			vertices[index + 3].TextureCoordinate = new Vector2(1, 0);
			vertices[index].Color = Color.White;
			vertices[index + 1].Color = Color.White;
			vertices[index + 2].Color = Color.White;
			vertices[index + 3].Color = Color.White;

			// Check type of particle and initialize indexes accordingly
			if (desc.ParticleType == ParticleType.Billboard)
			{
				// Each billboard is two triangles, (0,1,2) and (0,2,3), sharing the diagonal
				// between corners 0 and 2.
				int index2 = 6 * i;
				indexes[index2] = (short)(index);
				indexes[index2 + 1] = (short)(index + 1);
				indexes[index2 + 2] = (short)(index + 2);
				indexes[index2 + 3] = (short)(index);
				indexes[index2 + 4] = (short)(index + 2);
				indexes[index2 + 5] = (short)(index + 3);
			}
			else
			{
				// Line particles use two vertices each, but this fills four index slots per
				// particle from the quad layout; the line renderer reads only the first 2 *
				// numLines of them.
				int index2 = 4 * i;
				indexes[index2] = (short)(index);
				indexes[index2 + 1] = (short)(index + 1);
				indexes[index2 + 2] = (short)(index + 2);
				indexes[index2 + 3] = (short)(index + 3);
			}
		}
		LightweightInit();
	}

	/**
	 * Creates the proper emitter according to the particle system description and sets it properly. The method does not
	 * assume anything about previous emitters so that this method may be called more than once to change the emitter being
	 * used.
	 */
	protected virtual void CreateEmitter()
	{
		switch (desc.EmitterType)
		{
			case EmitterType.Circular:
				emitter = new CircularEmitter(this, desc);
				break;
			case EmitterType.Rectangular:
				emitter = new RectAreaEmitter(this, desc);
				break;
			case EmitterType.RectSides:
				emitter = new RectSidesEmitter(this, desc);
				break;
			case EmitterType.Angle:
				emitter = new AngleEmitter(this, desc);
				break;
		    default:
				Debug.Assert(false, "Unknown type of emitter: " + desc.EmitterType);
				break;
		}
	}

	/**
	 * Initializes just a few values related to the status of the particle system to restart its
	 * process and behaviour. This method should be called each time the number of particles, position and
	 * orientation, velocity or LoD change. This method doesn't recreate the entire vertex and index buffers
	 * though so that we won't need ot lock them again.
	 * This method is expected to be called just from the Init() method and whenever we want to restart an
	 * already initialized particle system.
	 * @see Init()
	 * @see Restart(Matrix)
	 */
	protected virtual void LightweightInit()
	{
		// Get values from system
		modifierForce = desc.ModifierForce;
		// A negative lifetime loops forever, zero emits a single burst, and a positive value keeps
		// emitting until that many seconds have passed.
		lifeTime = desc.SystemLifeTime;

		// Other values
		time = 0.0f;
		emitterRemaining = 0;
		active = true;
		visible = true;
		visibleLastTick = true;
		// Particles that are not local keep their own copy of the emitter velocity, added once at
		// creation, instead of following the emitter every step.
		emitterVelFactor = localToEmitter ? 1 : 0;

		// Load texture
		try
		{
			if (desc.TextureName != null && desc.TextureName != "")
			{
				// If the texture fails to load, the exception is swallowed and the system renders
				// without a texture.
				texture = manager.Content.Load<Texture2D>(desc.TextureName);
			}
			else
			{
				texture = null;
			}
		} catch (Exception)
		{
			texture = null;
		}

		// Generate all particles in case we aren't going to generate new ones
		if (!Loop)
		{
			// The large time step fills the burst up to the particle cap, because the count is
			// clamped to maxNumParticles.
			GenerateNewParticles(10000.0f);
		}
	}

	/**
	 * Changes the position and orientation of the particle system and resets the emitter.
	 * @param transform the new emitter's transformation
	 */
	public virtual void Restart(Matrix transform)
	{
		EmitterTransform = transform;
		emitterRemaining = 0;
		// The old particles are dropped by resetting the count; the array itself is reused.
		numParticles = 0;
		LightweightInit();
	}

	/**
	 * Updates the render information. This method assumes that the descriptor, transformation and velocity of the emitter are correct and won't change between frames.
	 * @param deltaTime time elapsed since the last update in seconds.
	 */
	public virtual void Update(float deltaTime)
	{
		time += deltaTime;
		// When the lifetime is reached, only emission stops; living particles keep updating until
		// they age out.
		if ((lifeTime > 0) && (time > lifeTime))
		{
			active = false;
		}
		// Old particles are removed before new ones are generated, so the freed slots can be
		// refilled in the same tick.
		RemoveOldParticles();
		if (Loop && active)
		{
			GenerateNewParticles(deltaTime);
		}
		// Visibility is decided in Render, so this choice uses the result from the previous frame.
		if (visibleLastTick)
		{
			NormalUpdate(deltaTime);
		}
		else
		{
			LightWeightUpdate(deltaTime);
		}
	}

	/**
	 * Renders the current system.
	 * @param deltaTime time elapsed since the last render in seconds
	 * @return the number of particles rendered
	 */
	public virtual int Render(float deltaTime)
	{
		// Render assumes the manager's camera is an OrthographicCamera.
		visibleLastTick = visible && 
				IsVisible(manager.Camera as OrthographicCamera);
		if (!visibleLastTick)
		{
			return 0;
		}

		switch (desc.ParticleType)
		{
			case ParticleType.Billboard:
				RenderBillboardParticles();
				break;
			case ParticleType.Line:
				RenderLineParticles();
				break;
		    default:
				Debug.Assert(false, "Unknown type of particles: " + desc.ParticleType);
				break;
		}
		return numParticles;
	}

	/**
	 * Renders debug (bounding boxes) information about this particle system.
	 * @param drawer the object to draw with
	 */
	public virtual void DebugRender(DrawHelper drawer)
	{
		if (!visible)
		{
			return;
		}

		drawer.DrawCircle(EmitterPos, Vector3.UnitZ, desc.CircularEmitterRadius, 8, Color.White);
		drawer.DrawCircle(EmitterPos, Vector3.UnitZ, boundingSphereRadius, 10, Color.Orange);
	}

	/**
	 * Several aspects of the provided descriptor versus the current one won't change until this method is not called.
	 * This method tells the system if it should recalculate the vertices and indexes or not based on the new descriptor
	 * and sets the system's properties accordingly.
	 */
	public virtual void ParticleSystemUpdated()
	{		
		// The arrays are rebuilt only when the LoD-scaled particle count no longer matches the
		// allocated vertex count.
		if (4 * LODMaxNumParticles() != vertices.Length)
		{
			// Init replaces the particle array, so the old particles are dropped, as in Restart.
			numParticles = 0;
			Init();
		}
		else
		{
			LightweightInit();
		}
	}

	/**
	 * Updates all particle's information and vertex and indexes
	 * in the normal way. That is, determines third dimension position
	 * of the emitter, applies the emitter's orientation quaternion, etc.
	 * @param deltaTime the current delta time
	 */
	protected virtual void NormalUpdate(float deltaTime)
	{
		boundingSphereRadius = 0;
		for (int i = 0; i < numParticles; i++)
		{
			// The maximum is taken over squared distances, and the square root is taken once after
			// the loop.
			boundingSphereRadius = Math.Max(UpdateParticle(ref particles[i], deltaTime, i), boundingSphereRadius);
		}
		// The constant is half of the square root of 2, i.e. half the diagonal of a unit quad, so
		// a particle of size 10 adds about 7.07 to the radius.
		boundingSphereRadius = (float)Math.Sqrt(boundingSphereRadius) + 0.70710677f * desc.ParticleSize;
	}

	/**
	 * Updates all particle's information and vertex and indexes
	 * assuming that the system is not visible. Hence no need to calcuate
	 * everything. 2D positions and bounding box may not be properly updated
	 * @param deltaTime the current delta time
	 */
	protected virtual void LightWeightUpdate(float deltaTime)
	{
		boundingSphereRadius = 0;
		for (int i = 0; i < numParticles; ++i)
		{
			boundingSphereRadius = Math.Max(LightWeightUpdateParticle(ref particles[i], deltaTime, i), boundingSphereRadius);
		}
		boundingSphereRadius = (float)Math.Sqrt(boundingSphereRadius) + 0.70710677f * desc.ParticleSize;
	}

	/**
	 * Returns whether the particle system is inside the camera's view volume.
	 * We are performing a very conservative test using the bounding volume plus
	 * the particle's size assuming a worst case scenario. Note that this means
	 * that there might be particles not visible but still being processed since
	 * we can't guarentee that we are discarding a particle with certainty.
	 * @param camera the camera to test frustum culling on
	 * @return true if visible, false if not visible
	 */
	protected virtual bool IsVisible(OrthographicCamera camera)
	{
		// These hold the full width and height, which are halved below.
		float halfW = camera.Width;
		float halfH = camera.Height;
		float minX, maxX, minY, maxY;

		minX = camera.Center.X - halfW * 0.5f - boundingSphereRadius;
		maxX = camera.Center.X + halfW * 0.5f + boundingSphereRadius;
		minY = camera.Center.Y - halfH * 0.5f - boundingSphereRadius;
		maxY = camera.Center.Y + halfH * 0.5f + boundingSphereRadius;

		Vector3 pos = EmitterPos;
		// Only the emitter position is tested against the view rectangle grown by the bounding
		// radius, not each particle.
		return minX <= pos.X && pos.X <= maxX && minY <= pos.Y && pos.Y <= maxY;
	}

	/**
	 * Rendering method used by the system when the rendering type is Billboard. This method is
	 * optimezed for the particle system rendering style to avoid spending to much time with
	 * extern calls.
	 */
	protected virtual void RenderBillboardParticles()
	{
		// Calculate how many quads should we draw
		int numQuads = Math.Min(vertices.Length / 4, numParticles);
		if (numQuads > 0)
		{
			MegaTextureBatch texBatch = manager.BatchRender;
			texBatch.DiffuseColor = tint.ToVector3();
			if (texture != null)
			{
				texBatch.Texture = texture;
			}
			else
			{
			    texBatch.Texture = null;
			}
			// Two triangles are drawn per quad; 10 particles means 20 triangles.
			texBatch.DrawIndexedListTriangles(vertices, 0, vertices.Length, indexes, 0, 2 * numQuads);
		}
	}

	/**
	 * Rendering method used by the system when the rendering type is Line type. This method is
	 * optimezed for the particle system rendering style to avoid spending to much time with
	 * extern calls.
	 */
	protected virtual void RenderLineParticles()
	{
		// Compute how many lines should we render
		int numLines = Math.Min(vertices.Length / 2, numParticles);
		if (numLines > 0)
		{
			EffectBatch lineBatch = manager.LinesBatch;
			lineBatch.DiffuseColor = tint.ToVector3();
			// Two vertices per line; 10 lines read vertices 0 to 19.
			lineBatch.DrawIndexedListLines(vertices, 0, 2 * numLines, indexes, 0, numLines);
		}
	}

	/**
	 * Removes all particles that are already old.
	 */
	protected virtual void RemoveOldParticles()
	{
		int i = 0;
		// Particles are stored oldest first and all share one lifetime, so the expired ones form a
		// prefix at the front of the array.
		while (i < numParticles)
		{
			// As soon as we find a non-old particle we can stop
			if (particles[i].age < desc.ParticlesLifeTime)
			{
				break;
			}
			++i;
		}
		// The survivors are shifted down to index 0, which keeps them ordered oldest first.
		Array.Copy(particles, i, particles, 0, numParticles - i);
		numParticles -= i;
	}

	/**
	 * Generates new particles based on the elapsed time and emitter descriptor.
	 * @param deltaTime the current delta time in seconds.
	 */
	protected virtual void GenerateNewParticles(float deltaTime)
	{
		// By default the emission rate keeps the system full: 100 particles over 2 seconds gives
		// 50 per second.
		float emissionRatio = desc.ParticlesEmissionRatio <= 0 ? ((float)maxNumParticles) / desc.ParticlesLifeTime : desc.ParticlesEmissionRatio;
		float numParticles = emissionRatio * deltaTime + emitterRemaining;
		int numParticlesInt = (int)numParticles;
		numParticlesInt = Math.Min(numParticlesInt, maxNumParticles - this.numParticles);
		// The fraction carries over between frames; at 50 per second and 0.016 s, each frame emits
		// 0 or 1 particle and the rate averages out. The fraction is kept even when the count is
		// clamped by the cap.
		emitterRemaining = numParticles % 1;

		if (particles.Length < maxNumParticles)
		{
			// Allocate one more array with the correct size and copy
			Particle[] old = particles;
			particles = new Particle[maxNumParticles];
			for (int i = 0; i < old.Length; i++)
			{
				particles[numParticlesInt + i] = old[i];
			}
		}
		for (int i = 0; i < numParticlesInt; i++)
		{
			// New particles are appended at the end, which keeps the oldest-first order that
			// RemoveOldParticles depends on.
			particles[this.numParticles] = CreateParticle();
			this.numParticles++;
		}
	}

	/**
	 * Create a new particle that is emitted from the particle emitter and should be
	 * returned through the particle array
	 */
	protected virtual Particle CreateParticle()
	{
		Vector3 pos, vel;
		emitter.GenerateParticleParams(out pos, out vel);

		if (!localToEmitter)
		{
			vel += emitterVel;
		}

		// Other properties
		Color color = new Color(desc.ColorOverTime[0]);
		Particle p = new Particle(pos, vel, color, desc.ParticleSize);
		// The initial rotation is uniform in [0, MaxRandomRotation] degrees, converted to radians.
		p.rotation = (float)manager.Rand.NextDouble() * MathHelper.ToRadians(desc.MaxRandomRotation);
		float minAngularVelocity = MathHelper.ToRadians(desc.MinAngularVel);
		float maxAngularVelocity = MathHelper.ToRadians(desc.MaxAngularVel);
		p.angularVelocity = minAngularVelocity + (float)manager.Rand.NextDouble() * (maxAngularVelocity - minAngularVelocity);
		return p;
	}

	/**
	 * Updates the given particle vertex info; and projects the 3D position to 2D one
	 * @param p the particle to updates
	 * @param deltaTime the time elapsed since the last update in seconds
	 * @param particleIndex the index of the particle being updated
	 * @return the distance square between the particles position and the emitter's position
	 */
	protected virtual float UpdateParticle(ref Particle p, float deltaTime, int particleIndex)
	{
		// Update force applied
		p.accel = Vector3.TransformNormal(modifierForce, EmitterTransform);

		// Particle behavior
		Vector3 distance = p.vel * deltaTime;
		distance += emitterVelFactor * emitterVel * deltaTime;
		p.pos += distance;
		p.vel += p.accel * deltaTime;
		p.age += deltaTime;
		p.rotation += deltaTime * p.angularVelocity;

		// Calculate gradient of colors
		float colorFactor = p.age / desc.ParticlesLifeTime;
		// The ramp is split into equal time slices; with 6 colours, an age of 0.5 of the lifetime
		// gives index 3.0.
		float float1Index = colorFactor * desc.ColorOverTime.Length;
		int index = (int)float1Index;
		// The last slice and any age past the lifetime use the final colour without interpolation.
		if (index < desc.ColorOverTime.Length - 1)
		{
			float floatBetween = float1Index % 1;
			Vector4 interpolatedColor = (1 - floatBetween) * desc.ColorOverTime[index] + floatBetween * desc.ColorOverTime[index + 1];
			// The colour components are expected to be in [0,1]; values outside that range wrap
			// when cast to byte.
			p.color.R = (byte)(interpolatedColor.X * 255);
			p.color.G = (byte)(interpolatedColor.Y * 255);
			p.color.B = (byte)(interpolatedColor.Z * 255);
			p.color.A = (byte)(interpolatedColor.W * 255);
		}
		else
		{
			// Last color
			Vector4 c = desc.ColorOverTime[desc.ColorOverTime.Length - 1];
			p.color.R = (byte)(c.X * 255);
			p.color.G = (byte)(c.Y * 255);
			p.color.B = (byte)(c.Z * 255);
			p.color.A = (byte)(c.W * 255);
		}

		// Check type and update accordingly
		if (desc.ParticleType == ParticleType.Billboard)
		{
			UpdateBillboardParticle(ref p, particleIndex);
		}
		else
		{
			UpdateLineParticle(ref p, particleIndex);
		}

		return Vector3.DistanceSquared(p.pos, EmitterPos);
	}

	/**
	 * Updates the given particle vertex info; assuming we are not visible. So it will only
	 * perform the necessary updates including 3D position projection although any 2D one.
	 * @param p the particle to updates
	 * @param deltaTime the time elapsed since the last update in seconds
	 * @param particleIndex the index of the particle being updated
	 * @return the distance square between the particles position and the emitter's position
	 */
	protected virtual float LightWeightUpdateParticle(ref Particle p, float deltaTime, int particleIndex)
	{
		// Particle behavior
		Vector3 distance = p.vel * deltaTime;
		distance += emitterVelFactor * emitterVel * deltaTime;
		p.pos += distance;
		p.vel += p.accel * deltaTime;
		p.age += deltaTime;

		// Calculate gradient of colors
		float colorFactor = p.age / desc.ParticlesLifeTime;
		float float1Index = colorFactor * desc.ColorOverTime.Length;
		// This picks the nearest colour without blending and leaves alpha unchanged; the modulo
		// keeps the index inside the ramp.
		int index = (int)float1Index % desc.ColorOverTime.Length;
		Vector4 color = desc.ColorOverTime[index];
		p.color.R = (byte)(color.X * 255);
		p.color.G = (byte)(color.Y * 255);
		p.color.B = (byte)(color.Z * 255);

		// Check type and update accordingly
		if (desc.ParticleType == ParticleType.Billboard)
		{
			UpdateBillboardParticle(ref p, particleIndex);
		}
		else
		{
			UpdateLineParticle(ref p, particleIndex);
		}

		return Vector3.DistanceSquared(p.pos, EmitterPos);
	}

	/**
	 * Updates a billboard particle. That is, one with a perspective plane where the texture is stored.
	 * @param p the particle we are working with
	 * @param particleIndex the index to update in the vertices array
	 */
	protected void UpdateBillboardParticle(ref Particle p, int particleIndex)
	{
		int index = particleIndex * 4;
		Vector3 right = new Vector3(1, 0, 0);
		Vector3 up = new Vector3(0, 1, 0);

		// Correct them with the proper rotation and angle
		if (p.rotation != 0)
		{
			// The quad's axes are rotated by the particle angle; with no rotation the axis-aligned
			// vectors are used.
			right = new Vector3((float)MathUtils.Cos(p.rotation), (float)MathUtils.Sin(p.rotation), 0);
			up = new Vector3(-right.Y, right.X, 0);
		}

		float sizeOver2 = 0.5f * p.size;
		// The corner order matches the texture coordinates set in Init: (1,1), (0,1), (0,0),
		// (1,0).
		vertices[index].Position = p.pos + sizeOver2 * right + sizeOver2 * up;
		vertices[index].Color = p.color;
		vertices[index + 1].Position = p.pos - sizeOver2 * right + sizeOver2 * up;
		vertices[index + 1].Color = p.color;
		vertices[index + 2].Position = p.pos - sizeOver2 * right - sizeOver2 * up;
		vertices[index + 2].Color = p.color;
		vertices[index + 3].Position = p.pos + sizeOver2 * right - sizeOver2 * up;
		vertices[index + 3].Color = p.color;
	}

	/**
	 * Updates a line particle. That is, represented as a line segment with a given length (particle size)
	 * @param p the particle we are working with
	 * @param particleIndex the index to use when referencing the vertex array
	 */
	protected void UpdateLineParticle(ref Particle p, int particleIndex)
	{
		int index = particleIndex * 2;
		Vector3 normVel = p.vel;
		// The line points along the velocity; a zero velocity gives a direction that is not a
		// number.
		normVel.Normalize();

		vertices[index].Position = p.pos;
		vertices[index].Color = p.color;
		// The line has the particle size as its length, measured along the velocity.
		vertices[index + 1].Position = p.pos + p.size * normVel;
		vertices[index + 1].Color = p.color;
	}
}

}
