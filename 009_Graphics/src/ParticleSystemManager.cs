/*
 * Extends the shared particle manager with a wave-system manager, running each update, render and
 * debug render through the base particles first and the waves second. Pond descriptions become
 * Pond systems bound to the canvas info. Any other description becomes a generic particle system
 * whose texture is added to the shared mega-texture. The wave methods only forward to the inner
 * manager, which UnloadContent drops, so the manager must not be updated or rendered after
 * unloading.
 */
using Shared.Particles;
using Shared.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Shared.Utils;
using Shared.ResourceManagement;

namespace Graphics
{
	public class ParticleSystemManager : Shared.Particles.ParticleSystemManager
	{
		// Info de la matrix
		CanvasInfo canvasInfo;

		// Wave systems
		WaveSystemManager waveSystemManager;

		// SpriteBatch
		SpriteBatch spriteBatch;

		public ParticleSystemManager(GraphicsDevice graphics, ContentManager content, BaseCamera camera, CanvasInfo canvas)
			: base(graphics, content, camera, SharedMegaTextures.ParticlesMegaTexture)
		{
			this.canvasInfo = canvas;
			
			waveSystemManager = new WaveSystemManager(graphics, content, camera);

			spriteBatch = new SpriteBatch(graphics);
		}

		internal WaveSystemManager WaveSystemManager { get { return waveSystemManager; } }

		/// <summary>
		/// Particle systems are removed before the base unload runs; the wave manager and
		/// SpriteBatch are released and nulled, so a repeated call skips them.
		/// </summary>
		public override void UnloadContent()
		{
			RemoveAllParticleSystems();

			if (waveSystemManager != null)
				waveSystemManager.UnloadContent();
			waveSystemManager = null;

			if (spriteBatch != null)
				spriteBatch.Dispose();
			spriteBatch = null;

			base.UnloadContent();
		}
		
		//--------------------------------------------------
		// Runtime methods
		//--------------------------------------------------

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);

			waveSystemManager.Update(deltaTime);
		}

		/// <summary>
		/// Waves are drawn after the base particles in each frame.
		/// </summary>
		public override void Render(float deltaTime)
		{
			base.Render(deltaTime);
		
			waveSystemManager.Render(deltaTime);
		}

		public override void DebugRender(Shared.Graphics.DrawHelper drawer)
		{
			base.DebugRender(drawer);
			
			waveSystemManager.DebugRender(drawer);

			// Draws the whole particle mega-texture at the screen origin, showing which textures
			// have been packed into it.
			spriteBatch.Begin();
			spriteBatch.Draw(megaTexture.Texture, new Vector2(0, 0), Color.White);
			spriteBatch.End();
		}

		//--------------------------------------------------
		// Management methods
		//--------------------------------------------------

		public override Shared.Particles.ParticleSystem CreateParticleSystem(ParticleSystemDesc desc, Matrix transform)
		{
			// Pond systems take the canvas info instead of the transform and add no texture to the
			// mega-texture here.
			PondDesc pondDesc = desc as PondDesc;
			Shared.Particles.ParticleSystem system = null;
			if (pondDesc != null)
				system = new Pond(this, pondDesc, canvasInfo);
			else
			{
				system = new Shared.Particles.ParticleSystem(this, desc, transform);
				if (system.Texture != null)
					megaTexture.AddTexture(system.Texture);
			}

			if (system != null)
				systems.Add(system);

			return system;
		}

		public WaveSystemManager GetWaveSystemManager()
		{
			return waveSystemManager;
		}

		public virtual WaveSystem CreateWaveSystem(WaveSystemDesc desc, Vector3 pos)
		{
			return waveSystemManager.CreateWaveSystem(desc, pos);
		}

		public virtual WaveSystem CacheWaveSystem(WaveSystemDesc desc, Vector3 pos)
		{
			return waveSystemManager.CacheWaveSystem(desc, pos);
		}

		public virtual void AddWaveSystem(WaveSystem system)
		{
			waveSystemManager.AddWaveSystem(system);
		}

		public virtual void RemoveWaveSystem(WaveSystem system)
		{
			waveSystemManager.RemoveWaveSystem(system);
		}

		public virtual void RemoveAllWaveSystems()
		{
			waveSystemManager.RemoveAllWaveSystems();
		}

		public virtual WaveSystem GetWaveSystem(int index)
		{
			return	waveSystemManager.GetWaveSystem(index);
		}

		public virtual bool ExistsWaveSystem(WaveSystem system)
		{
			return waveSystemManager.ExistsWaveSystem(system);
		}
	}
}
