using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Shared.Graphics;
using System.Diagnostics;

namespace Graphics
{
    /// <summary>
    /// This class is in charge of dealing with wave systems. There can exist 
    /// several wave systems. 
    /// 
    /// This xmanager is in charge of updating them and render them as needed.
    /// </summary>
    public class WaveSystemManager
    {
        #region Members
        // The graphics device we're in, and so forth
        protected GraphicsDevice graphics = null;
        protected ContentManager content = null;
        protected BaseCamera camera = null;

        // Batch to use when rendering waves
        protected EffectBatch batch = null;

        // All the particle systems we have *here only* (not including the ones in particle effects at this point)
        protected List<WaveSystem> systems = new List<WaveSystem>();

        // This is just a thing to avoid shitty errors about trying
        // to add a particle system while we're updating particle systems. :P
        protected bool updateInProgress = false;
        #endregion

        #region Initialization
        /// <summary>
        /// Default contructor. Don't forget to call Init!
        /// </summary>
        public WaveSystemManager() { }

        /// <summary>
        /// Constructor for the wave system manager
        /// </summary>
        /// <param name="camera">The camera</param>
        public WaveSystemManager(GraphicsDevice graphics, ContentManager content, BaseCamera camera)
        {
            this.Init(graphics, content, camera);
        }

        /// <summary>
        /// Graphics device to use
        /// </summary>
        public GraphicsDevice Graphics { get { return this.graphics; } }

        /// <summary>
        /// Content manager to use
        /// </summary>
        public ContentManager Content { get { return this.content; } }

        /// <summary>
        /// The camera to render with
        /// </summary>
        public BaseCamera Camera { get { return this.camera; } }

        /// <summary>
        /// Number of wave systems
        /// </summary>
        public int NumSystems { get { return this.systems.Count; } }

        /// <summary>
        /// Batch to use when rendering waves
        /// </summary>
        public EffectBatch Batch { get { return this.batch; } }

        /// <summary>
        /// Sets whether the system has to destroy finished systems
        /// </summary>
        public bool DestroyFinishedSystems { get; set; }

        public void Init(GraphicsDevice graphics, ContentManager content, BaseCamera camera)
        {
            this.graphics = graphics;
            this.content = content;
            this.camera = camera;

            this.DestroyFinishedSystems = true;
            this.batch = new EffectBatch(graphics, null);
        }

        /// <summary>
        /// Unloads content for the simulation particle system. Call this method BEFORE
        /// actually destroying the PixelEngine.
        /// </summary>
        public void UnloadContent()
        {
            this.batch = null;
            this.graphics = null;
            this.content = null;
            this.camera = null;
        }
        #endregion

        #region Update / Render
        /// <summary>
        /// Updates the used waves. 
        /// </summary>
        /// <param name="deltaTime">Seconds since last update</param>
        public void Update(float deltaTime)
        {
            int sys = 0;
            while (sys < this.systems.Count)
            {
                this.systems[sys].Update(deltaTime);
                if (this.systems[sys].Finished && this.DestroyFinishedSystems)
                    this.systems.RemoveAt(sys);
                else
                    ++sys;
            }
        }

        /// <summary>
        /// Renders the wave systems used.
        /// </summary>
        /// <param name="deltaTime">Seconds since last frame</param>
        public void Render(float deltaTime)
        {
            // Preserve these states
            BlendState origBlendState = this.Graphics.BlendState;
            DepthStencilState origDepthStencilState = this.Graphics.DepthStencilState;
            RasterizerState origRasterizerState = this.Graphics.RasterizerState;

            this.Graphics.BlendState = BlendState.Additive;
            this.Graphics.DepthStencilState = DepthStencilState.None;
            this.Graphics.RasterizerState = RasterizerState.CullNone;

            BasicEffect effect = this.batch.Effect as BasicEffect;
            effect.TextureEnabled = false;
            effect.Texture = null;
            effect.VertexColorEnabled = true;

            this.camera.SetBasicEffect(effect);

            for (int i = 0; i < this.systems.Count; ++i)
            {
                this.systems[i].Render(deltaTime);
            }

            this.batch.Flush();

            // Restore states
            this.Graphics.BlendState = origBlendState;
            this.Graphics.DepthStencilState = origDepthStencilState;
            this.Graphics.RasterizerState = origRasterizerState;
        }

        /// <summary>
        /// This method is useful for debugging purposes since it
        /// renders stuff with the spritebatch using the specified
        /// given camera. It's not called in normal situations, so
        /// you need to call it manually if you want to see something.
        /// </summary>
        /// <param name="drawer">Helper to draw with</param>
        public void DebugRender(DrawHelper drawer)
        {
#if !XBOX
            for (int p = 0; p < this.systems.Count; ++p)
            {
                this.systems[p].DebugRender(drawer);
            }
#endif
        }
        #endregion

        #region Wave System Management
        /// <summary>
        /// Creates a wave system according to the specified description, and places
        /// it at the specified position.
        /// 
        /// The wave system created can have a major life - will follow until destroyed -,
        /// or a minor life, that is, it'll live for the time specified and won't let you
        /// know about it later.
        /// 
        /// If you set this.DestroyFinishedSystems to false, your responsibility to
        /// remove this wave system is on now.
        /// </summary>
        /// <param name="desc">Description for particle system</param>
        /// <param name="pos">Position where to put the particle system</param>
        /// <returns>Wave system generated</returns>
        public virtual WaveSystem CreateWaveSystem(WaveSystemDesc desc, Vector3 pos)
        {
            WaveSystem system = new WaveSystem(this, desc, pos);
            Debug.Assert(!this.updateInProgress,
                "Trying to create a particle system while the update is in progress!");

            this.systems.Add(system);

            return system;
        }

        /// <summary>
        /// Creates a wave system according to the specified description.
        /// But it doesn't add it to the list of wave systems in the manager, and instead
        /// is just cached for you to add it via AddWaveSystem.
        /// </summary>
        /// <param name="desc">Description for particle system</param>
        /// <param name="pos">Position where to put the particle system</param>
        /// <returns>Particle system generated</returns>
        public virtual WaveSystem CacheWaveSystem(WaveSystemDesc desc, Vector3 pos)
        {
            WaveSystem system = new WaveSystem(this, desc, pos);
            return system;
        }

        /// <summary>
        /// Adds a particle system to the list. It does not check if there's already
        /// such a particle system in case it's there already.
        /// </summary>
        /// <param name="system">System to check</param>
        public virtual void AddWaveSystem(WaveSystem system)
        {
            Debug.Assert(!this.updateInProgress,
                "Trying to add a particle system while the update is in progress!");

            Debug.Assert(this.systems.IndexOf(system) < 0, "This particle system already exists!");
            if (system != null && this.systems.IndexOf(system) < 0)
            {
                this.systems.Add(system);
            }
        }

        /// <summary>
        /// Removes a wave system from the system. If the particle system
        /// wasn't in the system, nothing happens.
        /// </summary>
        /// <param name="system">Wave system to remove</param>
        public virtual void RemoveWaveSystem(WaveSystem system)
        {
            Debug.Assert(!this.updateInProgress,
                "Trying to remove a particle system while the update is in progress!");

            this.systems.Remove(system);
        }

        /// <summary>
        /// Removes all wave systems in the system.
        /// </summary>
        public virtual void RemoveAllWaveSystems()
        {
            Debug.Assert(!this.updateInProgress,
                "Trying to remove all particle systems while the update is in progress!");

            this.systems.Clear();
        }

        /// <summary>
        /// Returns a particle system, or null if any of the constraints is false
        /// </summary>
        /// <param name="index">Index of the particle system in the list</param>
        /// <returns>Particle system in the given index</returns>
        public virtual WaveSystem GetWaveSystem(int index)
        {
            if (index >= 0 && index < this.systems.Count)
                return this.systems[index];

            return null;
        }

        /// <summary>
        /// Returns whether a particle system is in the particle system
        /// </summary>
        /// <param name="system">Particle system to search</param>
        /// <returns>Whether the particle system exists (in the manager)</returns>
        public virtual bool ExistsWaveSystem(WaveSystem system)
        {
            int index = this.systems.IndexOf(system);
            return index >= 0;
        }
        #endregion
    }
}
