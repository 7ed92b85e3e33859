/*
 * Keeps the list of particle systems and runs them each frame. Update advances every system and,
 * when DestroyFinishedSystems is set, removes those reporting Finalized. Render sets the shared
 * render states, lets each system draw, flushes the billboard and line batches and then restores
 * the device's previous states. The effect, megatexture, batches and Random are created or held
 * here and reach systems through the public properties. Systems join the list through
 * CreateParticleSystem, or through CacheParticleSystem followed later by AddParticleSystem.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Shared.Graphics;
using Shared.ResourceManagement;
using Shared.Utils;

namespace Shared.Particles
{
    public class ParticleSystemManager
    {
        public enum LevelOfDetail
        {
            Low = 0,
            Medium = 1,
            High = 2
        }
        /// <summary>
        /// Static, so this one setting is shared by every manager instance.
        /// </summary>
        public static LevelOfDetail ParticlesLevelOfDetail = LevelOfDetail.High;

        protected GraphicsDevice graphics;
        protected ContentManager content;
        protected BaseCamera camera;
        protected BasicEffect basicEffect;
        protected BlendState blendState;
        protected MegaTexture megaTexture;
        protected MegaTextureBatch batchRender;
        protected EffectBatch linesBatch;
        protected List<ParticleSystem> systems = new List<ParticleSystem>();
        /// <summary>
        /// One generator per manager; emitters draw positions and speeds from it through Rand.
        /// </summary>
        protected Random rand = new Random();
        protected HighPerformanceTimer timer = new HighPerformanceTimer();
        protected float lastTickRenderTime = 0.0f;
        protected float lastTickUpdateTime = 0.0f;
        protected int lastTickParticlesRendered = 0;

        /// <summary>
        /// Create, Add, Remove and RemoveAll assert on this flag, so a system's own Update cannot
        /// change the list while it is being walked.
        /// </summary>
        protected bool updateInProgress = false;              // This flag is set when the system should not be tampered with (it's updating itself)



        public GraphicsDevice Graphics
        {
            get { return graphics; }
        }
        public ContentManager Content
        {
            get { return content; }
        }
        public BaseCamera Camera
        {
            get { return camera; }
        }
        public int NumSystems
        {
            get { return systems.Count; }
        }
        public BasicEffect BasicEffect
        {
            get { return basicEffect; }
        }
        public Random Rand
        {
            get { return rand; }
        }
        public float LastTickRenderTime
        {
            get { return lastTickRenderTime; }
        }
        public float LastTickUpdateTime
        {
            get { return lastTickUpdateTime; }
        }
        public MegaTexture MegaTexture
        {
            get { return megaTexture; }
        }
        public MegaTextureBatch BatchRender
        {
            get { return batchRender; }
        }
        public EffectBatch LinesBatch
        {
            get { return linesBatch; }
        }

        /// <summary>
        /// The constructor sets this to true; when false, finalized systems stay in the list and
        /// keep being updated and rendered.
        /// </summary>
        public bool DestroyFinishedSystems { get; set; }



        public ParticleSystemManager(GraphicsDevice graphics, ContentManager content, BaseCamera camera, MegaTexture partsMegaTexture)
        {
            this.graphics = graphics;
            this.content = content;
            this.camera = camera;
            this.DestroyFinishedSystems = true;
            basicEffect = new BasicEffect(graphics);
            basicEffect.World = Matrix.Identity;
            blendState = BlendState.Additive;
            // With a null megatexture the manager creates its own 256 by 256 one; otherwise it
            // uses the one passed in.
            if (partsMegaTexture == null )
                megaTexture = new MegaTexture(graphics, 256, 256);
            else
                megaTexture = partsMegaTexture;

            // Both batches are built on the same BasicEffect, so effect state set in Render
            // applies to billboards and lines alike.
            batchRender = new MegaTextureBatch(graphics, basicEffect, megaTexture);
            linesBatch = new EffectBatch(graphics, basicEffect, 2048);

            megaTexture.AddTexture(null);
        }

        /// <summary>
        /// Only the BasicEffect is disposed; the other objects are just dropped. Update and Render
        /// dereference these fields, so neither should run after this.
        /// </summary>
        public virtual void UnloadContent()
        {
            if (basicEffect != null)
                basicEffect.Dispose();
            basicEffect = null;
            batchRender = null;
            linesBatch = null;
            megaTexture = null;
            graphics = null;
            content = null;
            camera = null;
        }

        public virtual void Update(float deltaTime)
        {
            Profiler.Instance.StartProfiling("ParticleSystems.Update", Color.Yellow);

            updateInProgress = true;
            float startTime = (float)timer.Elapsed;

            // The index is not advanced after a removal, because RemoveAt shifts the next system
            // into slot i: with [A, B, C] and B finalized, i stays 1 and C is checked next instead
            // of being skipped.
            int i = 0;
            while (i < systems.Count)
            {
                systems[i].Update(deltaTime);
                // Checks that the system's Update left slot i in place, since the removal test
                // reads systems[i] again.
                System.Diagnostics.Debug.Assert(i < systems.Count && systems[i] != null, "WTF?!");
                if (systems[i].Finalized == true && DestroyFinishedSystems )
                {
                    systems.RemoveAt(i);
                }
                else
                    i++;
            }

            lastTickUpdateTime = (float)(1000.0 * timer.Elapsed);
            updateInProgress = false;

            Profiler.Instance.EndProfiling("ParticleSystems.Update");
        }

        public virtual void Render(float deltaTime)
        {
            Profiler.Instance.StartProfiling("ParticleSystems.Render", Color.Yellow);

            // Save old renderstates
            BlendState oldBlendState = graphics.BlendState;
            DepthStencilState oldDepthStencilState = graphics.DepthStencilState;
            RasterizerState oldRasterizerState = graphics.RasterizerState;
            

            // Additive blending, depth testing without depth writes and no culling are set once
            // for all systems, so particles are hidden by scene geometry without hiding each
            // other, and billboards show from either side.
            graphics.BlendState = blendState;
            graphics.DepthStencilState = DepthStencilState.DepthRead;
            graphics.RasterizerState = RasterizerState.CullNone;


            basicEffect.VertexColorEnabled = true;

            camera.SetBasicEffect(basicEffect);
            batchRender.World = Matrix.Identity;
            linesBatch.World = Matrix.Identity;

            batchRender.DiffuseColor = new Vector3(1f, 1f, 1f);
            linesBatch.DiffuseColor = new Vector3(1f, 1f, 1f);

            // Reset every frame and summed from the count each system's Render returns;
            // DebugRender prints it.
            lastTickParticlesRendered = 0;
            foreach (ParticleSystem system in systems)
            {
                lastTickParticlesRendered += system.Render(deltaTime);
            }
            // The billboard batch is flushed first; texturing is then turned off on the shared
            // effect so the lines draw untextured, and it stays off after Render returns.
            batchRender.Flush();
            basicEffect.TextureEnabled = false;
            linesBatch.Flush();
            // Restoring the saved states keeps these particle settings out of whatever draws next.
            graphics.BlendState = oldBlendState;
            graphics.DepthStencilState = oldDepthStencilState;
            graphics.RasterizerState = oldRasterizerState;
            lastTickRenderTime = (float)(1000.0 * timer.Elapsed);

            Profiler.Instance.EndProfiling("ParticleSystems.Render");

        }
        public virtual void DebugRender(DrawHelper drawer)
        {
            drawer.DrawTextLine("Last Tick Particles Rendered = " + lastTickParticlesRendered);
            foreach (ParticleSystem system in systems)
            {
                system.DebugRender(drawer);
            }
        }

        /// <summary>
        /// The system joins the list at once, so the next Update and Render include it.
        /// </summary>
        public virtual ParticleSystem CreateParticleSystem(ParticleSystemDesc desc, Matrix transform)
        {
            ParticleSystem system = new ParticleSystem(this, desc, transform);
            System.Diagnostics.Debug.Assert(updateInProgress == false, "Trying to create a particle system while the update is in progress!");
            systems.Add(system);
            megaTexture.AddTexture(system.Texture);
            return system;
        }
        public virtual ParticleSystem CacheParticleSystem(ParticleSystemDesc desc, Matrix transform)
        {
            // Create a new ParticleSystem but don't add it to the list (this way it won't be updated and rendered automatically, only when we call Add)
            ParticleSystem system = new ParticleSystem(this, desc, transform);
            // The texture is registered now, before the system is added, and only when there is
            // one.
            if (system.Texture != null )
                megaTexture.AddTexture(system.Texture);
            return system;
        }
        //! Adds a ParticleSystem (usually created and then cached using CacheParticleSystem) to the list of updated and rendered ones.
        public virtual void AddParticleSystem(ParticleSystem system )
        {
            System.Diagnostics.Debug.Assert(updateInProgress == false, "Trying to add a particle system while the update is in progress!");
            System.Diagnostics.Debug.Assert(systems.IndexOf(system) < 0, "This particle system already exists!");
            // A null system or one already in the list is ignored; in debug builds a duplicate
            // also trips the assert above.
            if ( system != null && systems.IndexOf(system) < 0 )
            {
                systems.Add(system);
            }
        }
        public virtual void RemoveParticleSystem( ParticleSystem system )
        {
            System.Diagnostics.Debug.Assert(updateInProgress == false, "Trying to remove a particle system while the update is in progress!");
            // A system not in the list leaves it unchanged, as List.Remove then just returns
            // false.
            systems.Remove(system);
        }
        public virtual void RemoveAllParticleSystems()
        {
            System.Diagnostics.Debug.Assert(updateInProgress == false, "Trying to remove all particle systems while the update is in progress!");
            systems.Clear();
        }
        public virtual ParticleSystem GetParticleSystem(int index)
        {
            // Out-of-range indices return null instead of throwing.
            if (index < 0 || index >= systems.Count)
                return null;
            return systems[index];
        }
        public virtual bool ExistsParticleSystem(ParticleSystem system)
        {
            int index = systems.IndexOf(system);
            return (index >= 0);
        }
    }
}
