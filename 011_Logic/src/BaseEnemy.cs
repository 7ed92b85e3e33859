/*
 * Defines the shared behaviour of every enemy: its spawn/play/dead state machine, its position and
 * heading, the force it pushes into the pond canvas, and the effects it fires on events. The
 * constructor takes values from the enemy description, and LoadContent then builds reusable effect
 * assets: four rotating wall-rebound sets and one death set. Effects are not started when they are
 * requested. KillEnemy and other callers queue them in tickEvents. AsyncUpdate then applies each
 * one with assets fetched at that moment, and throttles sounds to one per
 * TimeBetweenEventResponseSounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Shared.Utils;
using Microsoft.Xna.Framework.Graphics;
using Shared.Particles;
using Graphics;
using static Graphics.Pond;
using Shared.ResourceManagement;
using Shared.Graphics;


namespace Logic
{
	/// <summary>
	/// A reusable set of cached particle and wave systems for one event description. Each slot
	/// lines up by index with the description's entries, so DoApplyEventResponse can pair entry i
	/// with asset i. Because the struct only holds references, copies of it share the same list and
	/// array.
	/// </summary>
	public struct EventResponseAssets
	{
		public List<ParticleSystem> particleSystems;
		public WaveSystem[] waveSystems;
		public SyrovioSetupInfo.CharacterEventResponseDesc desc;

		public EventResponseAssets(SyrovioSetupInfo.CharacterEventResponseDesc desc, Graphics.ParticleSystemManager manager)
		{
			this.desc = desc;

			particleSystems = new List<ParticleSystem>(desc.ParticleSystems.Count);

			for (int i = 0; i < desc.ParticleSystems.Count; ++i)
			{
				ParticleSystemDesc particleSystemDesc = ParticleSystemDescManager.Instance.GetParticleSystemDesc(desc.ParticleSystems[i].ParticleSystemName);

				// An entry is kept only if its level of detail is within the current graphics
				// setting. Otherwise a null placeholder is added so later entries keep their
				// indices.
				if (particleSystemDesc != null && desc.ParticleSystems[i].LevelOfDetail <= (int)GraphicsSettings.GraphicsDetailLevel)
				{
					particleSystems.Add(manager.CacheParticleSystem(particleSystemDesc, Matrix.Identity));
				}
				else
				{
					particleSystems.Add(null);
				}
			}

			waveSystems = new WaveSystem[desc.WaveSystems.Count];
			for (int i = 0; i < waveSystems.Length; ++i)
			{
				Graphics.WaveSystemDesc waveSystemDesc = FXSystemDescManager.FXInstance.GetWaveSystemDesc(desc.WaveSystems[i].WaveSystemName);
				if (waveSystemDesc != null)
				{
					waveSystems[i] = manager.CacheWaveSystem(waveSystemDesc, Vector3.Zero);
					waveSystems[i].Tint = desc.WaveSystems[i].Tint;
				}
				else
				{
					waveSystems[i] = null;
				}
			}
		}

		/// <summary>
		/// Takes every cached system off the manager so the set can be restarted from scratch when
		/// it is reused.
		/// </summary>
		public void Clear(Graphics.ParticleSystemManager manager)
		{
			for (int i = 0; i < particleSystems.Count; ++i)
			{
				manager.RemoveParticleSystem(particleSystems[i]);
			}

			for (int i = 0; i < waveSystems.Length; ++i)
			{
				manager.RemoveWaveSystem(waveSystems[i]);
			}
		}

		public void UnloadContent()
		{
			desc = null;
			particleSystems = null;
			waveSystems = null;
		}
	}

	/// <summary>
	/// An event response queued during the frame and applied later in AsyncUpdate; the assets are
	/// fetched through the delegate only when it is applied.
	/// </summary>
	public struct PendingEventInfo
	{
		public SyrovioSetupInfo.CharacterEventResponseDesc response;
		public GetFreeResponseAssetsDelegate getResponseAssets;
		public Matrix transform;

		public PendingEventInfo(SyrovioSetupInfo.CharacterEventResponseDesc response, GetFreeResponseAssetsDelegate getResponseAssets, Matrix transform)
		{
			this.response = response;
			this.getResponseAssets = getResponseAssets;
			this.transform = transform;
		}
	}

	/// <summary>
	/// Abstract base class from which all enemies derive
	/// </summary>
	public abstract class BaseEnemy : ICanvasFXActor
	{
		public enum State
		{
			Spawning,
			Playing,
			Dead,
			Respawnable
		}

		/// <summary>
		/// Enemies start out Dead and only enter Spawning once Reset clears Dead.
		/// </summary>
		protected State state = State.Dead;
		protected EnemiesManager manager;
		protected SyrovioSetupInfo.EnemyDesc setupInfo;

		protected float timeDead = 0.0f;
		protected bool mustResetCharacter = false;

		protected float timeSpawning;
		public const float TotalTimeSpawning = 0.5f;

		protected Vector2 pos;
		protected Vector2 dir;
		protected float speed;
		public static float SpeedFactor = 1.0f;
		protected float canvasForce;
		protected float canvasForceRadius;

		protected Character character;
		protected PondActor pondActor;
		protected List<PendingEventInfo> tickEvents = new List<PendingEventInfo>();
		protected List<EventResponseAssets> reboundEventAssets;
		protected EventResponseAssets dieEventAssets;

		public const float TimeBetweenEventResponseSounds = 0.25f;
		protected float timeSinceLastSound = 0.0f;


		public abstract SyrovioSetupInfo.EnemyType Type { get; }
		public string Name { get { return setupInfo.Name; } }
		public virtual bool IsBackgroundActor { get { return false; } }
		/// <summary>
		/// The setter writes the state directly, skipping the timer and character side effects that
		/// the Dead setter applies.
		/// </summary>
		public State CurrState { get { return state; } internal set { state = value; } }

		public EnemiesManager Manager { get { return manager; } }
		protected Canvas Canvas { get { return manager.Canvas; } }

		public bool Dead
		{
			get { return state == State.Dead; }
			// Setting false restarts the spawn timer so the grow-in animation in UpdateState plays
			// again; either way the character's Active flag follows the new state and the dead
			// timer restarts from zero.
			internal set 
			{
				if (value)
				{
					state = State.Dead;
				}
				else
				{
					state = State.Spawning;
					timeSpawning = 0.0f;
				}

				if (character != null)
				{
					character.Active = !Dead;
				}
				timeDead = 0.0f;
			}
		}
		public Vector2 Pos { get { return pos; } }
		public Point PosAsPoint { get { return new Point((int)Math.Round(pos.X), (int)Math.Round(pos.Y)); } }
		public Vector2 Dir { get { return dir; } }
		/// <summary>
		/// SpeedFactor is static, so changing it scales the reported speed of every enemy at once.
		/// </summary>
		public float Speed { get { return SpeedFactor * speed; } }

		public float CollisionCircleRadius { get { return setupInfo.CollisionCircleRadius; } }
		public float RespawnTimer { get { return setupInfo.RespawnTimer; } }
		public float TimeDead { get { return timeDead; } }

		public PondActor PondActor { get { return pondActor; } set { pondActor = value; } }

		public virtual bool GenerateCanvasForce { get { return true; } }


		public virtual Vector2 ActorPos { get { return pos; } }
		public virtual Vector2 ActorDir { get { return dir; } }
		/// <summary>
		/// Turns the heading 90 degrees counterclockwise, e.g. dir (1,0) gives up (0,1).
		/// </summary>
		public virtual Vector2 ActorUp { get { return new Vector2(-dir.Y, dir.X); } }

		public virtual bool Active { get { return !Dead; } }
		public virtual Color ActorLightingColor { get { return character.LightingColor; } }
		
		/// <summary>
		/// The setter also pushes the value into the pond actor if one exists, keeping the canvas
		/// simulation in sync.
		/// </summary>
		public virtual float CanvasForce
		{
			get
			{
				return canvasForce;
			}
			set
			{
				canvasForce = value;
				if (pondActor != null) pondActor.maxForce = value;
			}
		}
		public virtual float CanvasForceRadius
		{
			get
			{
				return canvasForceRadius;
			}
			set
			{
				canvasForceRadius = value;
				if (pondActor != null) pondActor.actuationRadius = value;
			}
		}


		public BaseEnemy(EnemiesManager manager, SyrovioSetupInfo.EnemyInstance instanceInfo)
		{
			this.manager = manager;
			this.setupInfo = instanceInfo.EnemyDesc;
			this.speed = setupInfo.Speed;

			pos = instanceInfo.InitialPos;

			dir = instanceInfo.InitialDir;
			// A near-zero direction cannot be normalized, so it falls back to the diagonal, which
			// becomes about (0.707, 0.707).
			if (dir.LengthSquared() < 0.0001f)
			{
				dir = new Vector2(1.0f, 1.0f);
			}
			dir.Normalize();

			canvasForce = setupInfo.CanvasForce;
			canvasForceRadius = setupInfo.CanvasForceRadius;

			character = new Character(manager.Graphics, manager.Content, manager.BatchRender, manager.ParticleSystemManager, instanceInfo.EnemyDesc.RenderDesc);
		}

		/// <summary>
		/// Four rebound sets allow up to four rebound effects to overlap before
		/// GetFreeReboundAssets recycles the oldest one.
		/// </summary>
		public virtual void LoadContent()
		{
			reboundEventAssets = new List<EventResponseAssets>(4);
			for (int i = 0; i < 4; ++i)
			{
				EventResponseAssets assets = new EventResponseAssets(setupInfo.WallReboundResponse, manager.ParticleSystemManager);
				reboundEventAssets.Add(assets);
			}

			dieEventAssets = new EventResponseAssets(setupInfo.DieResponse, manager.ParticleSystemManager);
		}

		/// <summary>
		/// Expects LoadContent to have run first, because it indexes the four rebound sets
		/// directly.
		/// </summary>
		public virtual void UnloadContent()
		{
			manager = null;
			setupInfo = null;

			for (int i = 0; i < 4; ++i)
			{
				reboundEventAssets[i].UnloadContent();
			}
			reboundEventAssets.Clear();

			dieEventAssets.UnloadContent();
		}

		/// <summary>
		/// The actor takes its radius and force from the current properties; later changes reach it
		/// through the property setters.
		/// </summary>
		public virtual void AddPondActor(Pond pond)
		{
			pondActor = new PondActor();
			pondActor.actor = this;
			pondActor.actuationRadius = CanvasForceRadius;
			pondActor.maxForce = CanvasForce;
			pond.AddActor(pondActor);
		}

		

		public virtual void Update(float deltaTime)
		{
			UpdateState(deltaTime);

			if (!Dead)
			{
				timeDead = 0.0f;
			}
			else
			{
				timeDead += deltaTime;
			}

			// Up, direction and position are lifted to 3D with z = 0 so the character's transform
			// follows the 2D enemy.
			character.Update(deltaTime, new Vector3(ActorPos.X, ActorPos.Y, 0.0f), new Vector3(ActorDir.X, ActorDir.Y, 0.0f), new Vector3(ActorUp.X, ActorUp.Y, 0.0f));
		}

		/// <summary>
		/// Applies the responses queued this frame, then clears the queue so none of them runs
		/// twice. The character reset that Reset asked for is carried out here rather than inside
		/// Reset.
		/// </summary>
		public virtual void AsyncUpdate(float deltaTime)
		{
			foreach (PendingEventInfo pendingInfo in tickEvents)
			{
				EventResponseAssets assets = pendingInfo.getResponseAssets();
				DoApplyEventResponse(pendingInfo.response, assets, pendingInfo.transform);
			}
			tickEvents.Clear();

			timeSinceLastSound += deltaTime;

			if (character != null)
			{
				if (mustResetCharacter)
				{
					character.Reset();
				}
			}

			mustResetCharacter = false;
		}
		
		public virtual void Render(float deltaTime)
		{
			character.Render(deltaTime, manager.Camera);
		}

		public virtual void DebugRender()
		{
			character.DebugRender(manager.Drawer);
		}

		/// <summary>
		/// Same fallback as the constructor for a degenerate direction. Setting Dead to false puts
		/// the enemy back into Spawning.
		/// </summary>
		public virtual void Reset(Vector2 pos, Vector2 dir)
		{
			this.pos = pos;

			if (dir.LengthSquared() < 0.0001f)
			{
				dir = new Vector2(1.0f, 1.0f);
			}
			dir.Normalize();
			this.dir = dir;

			mustResetCharacter = true;

			Dead = false;
		}

		/// <summary>
		/// Returns the kill score only on the first kill; an enemy that is already dead yields 0,
		/// so a score is never counted twice.
		/// </summary>
		public virtual float KillEnemy()
		{
			if (state != State.Dead)
			{
				Dead = true;

				// Spawn particles
				AddNewEventResponse(setupInfo.DieResponse, GetDieResponseAssets, character.Transform);

				return setupInfo.KillScore;
			}
			return 0.0f;
		}

		protected virtual void AddNewEventResponse(SyrovioSetupInfo.CharacterEventResponseDesc response, GetFreeResponseAssetsDelegate getResponseAssets, Matrix transform)
		{
			tickEvents.Add(new PendingEventInfo(response, getResponseAssets, transform));
		}

		protected virtual void DoApplyEventResponse(SyrovioSetupInfo.CharacterEventResponseDesc response, EventResponseAssets assets, Matrix transform)
		{
			// A default reaction copies the preset description, while an explicit one builds it
			// from the response values. In both cases the position is then overwritten with the
			// event's location.
			if (response.UseDefaultCanvasForceReaction || response.ApplyCanvasForce)
			{
				Vector2 atPos = new Vector2(transform.Translation.X, transform.Translation.Y);
				CanvasForceDesc desc;
				if (response.UseDefaultCanvasForceReaction)
				{
					desc = new CanvasForceDesc(CanvasForceDesc.DefaultDesc);
				}
				else
				{
					desc = new CanvasForceDesc(atPos, response.InitialForce, response.InitialRadius, response.FinalRadius, response.Duration);
				}
				desc.pos = atPos;

				Canvas.AddCanvasForce(desc);
			}

			for (int i = 0; i < response.ParticleSystems.Count; ++i)
			{
				SyrovioSetupInfo.CharacterParticleSystemDesc psDesc = response.ParticleSystems[i];
				// A null slot means this particle system was skipped for detail level or a missing
				// description, so it is not played.
				if (assets.particleSystems[i] == null)
				{
					continue;
				}

				// Add rotation and other offsets to character transform
				float radiansRot = MathHelper.ToRadians(psDesc.Rotation);
				Matrix psDescTransform = Matrix.CreateRotationZ(radiansRot);
				psDescTransform.Translation = psDesc.Offset;
				// The per-effect rotation and offset are applied in the character's local frame
				// first, then moved by the event transform.
				Matrix particleSystemTransform = psDescTransform * transform;

				ParticleSystem particleSystem = assets.particleSystems[i];
				particleSystem.Restart(particleSystemTransform);
				manager.ParticleSystemManager.AddParticleSystem(particleSystem);
				if (particleSystem != null)
				{
					particleSystem.Tint = psDesc.Tint;
				}
			}

			for (int i = 0; i < assets.waveSystems.Length; ++i)
			{
				WaveSystem ws = assets.waveSystems[i];
				if (ws != null)
				{
					ws.Reset();
					ws.Pos = transform.Translation;
					manager.ParticleSystemManager.AddWaveSystem(ws);
				}
			}

			// Throttles sounds. With responses 0.1 s apart, only the first one plays until 0.25 s
			// have passed.
			if (timeSinceLastSound >= TimeBetweenEventResponseSounds)
			{
				Canvas.PlaySound(response.SoundFX, ActorPos);
				timeSinceLastSound = 0.0f;
			}
		}


		protected virtual void UpdateState(float deltaTime)
		{
			switch (state)
			{
				case State.Dead:
					break;

				case State.Playing:
					character.EnableTrailRendering = manager.CurrState == EnemiesManager.State.Playing;
					break;

				case State.Spawning:
					timeSpawning += deltaTime;
					character.EnableTrailRendering = false;
					if (timeSpawning >= TotalTimeSpawning)
					{
						state = State.Playing;
						character.EnableTrailRendering = true;
						character.Visible = true;
						character.Scale = 1.0f;
					}
					else
					{
						// The scale shrinks from large toward 1 as spawning goes on. At 0.25 s the
						// factor is 0.5/0.25 = 2, so the scale is 4. Very early it is capped at
						// 100, giving a scale of 10000.
						float factor = BaseEnemy.TotalTimeSpawning / timeSpawning;
						factor = Math.Min(100.0f, factor);
						factor *= factor;
						character.Scale = factor;
					}
					break;

				default:
					System.Diagnostics.Debug.Assert(false, "Unknown state!");
					break;
			}
		}

		/// <summary>
		/// Round-robin pool: it takes the oldest rebound set and moves it to the back. It then
		/// clears that set's systems from the manager so they can be restarted for the new event.
		/// </summary>
		protected EventResponseAssets GetFreeReboundAssets()
		{
			EventResponseAssets returnHandle = reboundEventAssets[0];

			reboundEventAssets.RemoveAt(0);
			reboundEventAssets.Add(returnHandle);

			returnHandle.Clear(manager.ParticleSystemManager);
			
			return returnHandle;
		}

		/// <summary>
		/// There is only one death set, so it is cleared and reused every time.
		/// </summary>
		protected EventResponseAssets GetDieResponseAssets()
		{
			dieEventAssets.Clear(manager.ParticleSystemManager);
			return dieEventAssets;
		}
	}
}
