using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Shared.Graphics;

namespace Graphics
{
    /// <summary>
    /// Defines a wave system's particularities. You can generate as many 
    /// systems as you need from the same description.
    /// </summary>
    public class WaveSystemDesc
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public WaveSystemDesc()
        {
            this.Name = "Wave System";

            this.EmitterDuration = 1.0f;
            this.EmitterGenerationFrequency = 4.0f;

            this.WaveSpeed = 100.0f;
            this.WaveDuration = 1.0f;
            this.WaveSize = 5.0f;

            this.WaveColors = new Vector4[5] {
                    new Vector4(0.0f, 0.0f, 0.0f, 0.0f),
                    new Vector4(1.0f, 1.0f, 1.0f, 1.0f),
                    new Vector4(1.0f, 1.0f, 1.0f, 1.0f),
                    new Vector4(1.0f, 1.0f, 1.0f, 1.0f),
                    new Vector4(0.0f, 0.0f, 0.0f, 0.0f) };

            this.FadeOutStartTime = 1.0f;
            this.FadeOutDuration = 0.5f;
        }

        /// <summary>
        /// The system's name
        /// </summary>
        [System.ComponentModel.Description("The system's name")]
        [System.ComponentModel.Category("General")]
        public string Name { get; set; }

        /// <summary>
        /// How long is the emitter going to "exist", that is, be emitting waves
        /// </summary>
        [System.ComponentModel.Category("Emitter")]
        [System.ComponentModel.Description("How long is the emitter going to \"exist\", that is, be emitting waves")]
        public float EmitterDuration { get; set; }

        /// <summary>
        /// The frequency the emitter generates new waves (in waves per second)
        /// </summary>
        [System.ComponentModel.Category("Emitter")]
        [System.ComponentModel.Description("The frequency the emitter generates new waves (in waves per second)")]
        public float EmitterGenerationFrequency { get; set; }

        /// <summary>
        /// What's the speed the waves grow their radius (in units/sec)
        /// </summary>
        [System.ComponentModel.Description("What's the speed the waves grow their radius (in units/sec)")]
        [System.ComponentModel.Category("Waves")]
        public float WaveSpeed { get; set; }

        /// <summary>
        /// How long do waves last (in secs)
        /// </summary>
        [System.ComponentModel.Description("How long do waves last (in secs)")]
        [System.ComponentModel.Category("Waves")]
        public float WaveDuration { get; set; }

        /// <summary>
        /// The size of the wave, that is, the width of the circle
        /// </summary>
        [System.ComponentModel.Category("Waves")]
        [System.ComponentModel.Description("The size of the wave, that is, the width of the circle")]
        public float WaveSize { get; set; }

        /// <summary>
        /// The colors the wave will have over time
        /// </summary>
        [System.ComponentModel.Category("Waves")]
        [System.ComponentModel.Description("The colors the wave will have over time")]
        public Vector4[] WaveColors { get; set; }

        /// <summary>
        /// The time the fade out starts. -1 if there's no fade out (in secs)
        /// </summary>
        [System.ComponentModel.Description("The time the fade out starts. -1 if there's no fade out (in secs)")]
        [System.ComponentModel.Category("Fade Out")]
        public float FadeOutStartTime { get; set; }

        /// <summary>
        /// The duration of the fade out (in secs)
        /// </summary>
        [System.ComponentModel.Description("The duration of the fade out (in secs)")]
        [System.ComponentModel.Category("Fade Out")]
        public float FadeOutDuration { get; set; }
    }

    /// <summary>
    /// A wave system, containing (spatially) evolving 
    /// waves.
    /// </summary>
    public class WaveSystem
    {
        #region Members
        // The FXManager owning us
        private WaveSystemManager manager = null;

        // The description we use
        private WaveSystemDesc desc = null;

        // All the waves we have
        private List<Wave> waves = new List<Wave>();

        // The position of our system (middle of the emitter)
        private Vector3 pos = Vector3.Zero;

        // The seconds per generation (if larger than 0)
        private float generationPeriod = 0.0f;

        // Time since we last generated a wave
        private float timeSinceLastWave = 0.0f;

        // Time alive
        private float time = 0.0f;

        // Current wave fade out (if nowhere on it, 1.0)
        private float colorFadeScale = 1.0f;

        // Tint to apply on the waves when rendering
        private Vector4 tint = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        #endregion

        #region Initialization
        /// <summary>
        /// Default constructor
        /// </summary>
        public WaveSystem() { }

        /// <summary>
        /// Constructor taking the FXManager, description, and position as parameters
        /// </summary>
        /// <param name="fxManager">FXManager owning the system</param>
        /// <param name="desc">Description of the system</param>
        /// <param name="pos">Initial position of the system</param>
        public WaveSystem(WaveSystemManager fxManager, WaveSystemDesc desc, Vector3 pos)
        {
            this.Init(fxManager, desc, pos);
        }

        /// <summary>
        /// The wave resource manager of the game
        /// </summary>
        public WaveSystemManager FXManager { get { return this.manager; } }

        /// <summary>
        /// The description we're using
        /// </summary>
        public WaveSystemDesc Desc { get { return this.desc; } }

        /// <summary>
        /// The position of the system
        /// </summary>
        public Vector3 Pos { get { return this.pos; } set { this.pos = value; } }

        /// <summary>
        /// Tint to use on all the waves
        /// </summary>
        /// <remarks>
        /// This color is applied *on top* of the fade out color
        /// </remarks>
        public Vector4 Tint { get { return this.tint; } set { this.tint = value; } }

        /// <summary>
        /// Tint to use on all the waves, as a Color
        /// </summary>
        /// <remarks>
        /// This color is applied *on top* of the fade out color
        /// </remarks>
        public Color TintAsColor { get { return new Color(this.tint); } }

        /// <summary>
        /// The graphics device of the game
        /// </summary>
        public GraphicsDevice Graphics { get { return this.manager.Graphics; } }

        /// <summary>
        /// The effect we use to render the waves. It's the serious deal :)
        /// </summary>
        public EffectBatch Effect { get { return this.manager.Batch; } }

        /// <summary>
        /// Whether the system has finished : no emitter to keep exploding waves,
        /// and no waves alive
        /// </summary>
        public bool Finished
        {
            get
            {
                // The comparison is strict, so the system is not finished while time equals
                // EmitterDuration, matching the <= that still allows emission then.
                return this.time > this.desc.EmitterDuration &&
                    this.waves.Count == 0;
            }
        }

        /// <summary>
        /// Initializes the system with the given FXManager, description, and position 
        /// </summary>
        /// <param name="fxManager">The FXManager owning the system</param>
        /// <param name="desc">Description to use</param>
        /// <param name="pos">Initial position of the system</param>
        public void Init(WaveSystemManager fxManager, WaveSystemDesc desc, Vector3 pos)
        {
            this.desc = desc;
            this.manager = fxManager;
            this.pos = pos;

            this.time = 0.0f;

            // A non-positive frequency gives a period of 0, so Update emits a wave on every call
            // while the emitter is alive.
            if (desc.EmitterGenerationFrequency > 0.0f)
                this.generationPeriod = 1.0f / desc.EmitterGenerationFrequency;
            else
                this.generationPeriod = 0.0f;
            // Starting at one full period makes the first Update emit a wave immediately.
            this.timeSinceLastWave = this.generationPeriod;

            int maxWaves = 64;
            if (this.generationPeriod > 0.0f)
            {
                // This is only a capacity hint; for example, 1 s * 4 waves/s = 4. The list still
                // grows if more waves are alive at once.
                maxWaves = (int)Math.Ceiling(desc.EmitterDuration *
                    desc.EmitterGenerationFrequency);
            }

            if (this.waves == null)
                this.waves = new List<Wave>();
            this.waves.Capacity = maxWaves;
        }

        /// <summary>
        /// Loads the system's resources from the game's content
        /// </summary>
        public void LoadResources()
        {
            // No need to do anything about that
        }

        /// <summary>
        /// Unloads all the system's resources
        /// </summary>
        public void UnloadResources()
        {
            // After this, the waves list and desc are null, so Update, Reset and Finished must not
            // be called again without Init.
            this.desc = null;
            this.manager = null;

            this.waves.Clear();
            this.waves = null;
        }

        /// <summary>
        /// Resets the system to its initial state (that is, just as it was on Init)
        /// </summary>
        public void Reset()
        {
            this.time = 0.0f;
            // The period computed in Init is kept, so a reset system emits at once on its next
            // Update.
            this.timeSinceLastWave = this.generationPeriod;
            this.waves.Clear();
        }
        #endregion

        #region Main Methods
        /// <summary>
        /// Updates the waves system, specially the emitter.
        /// </summary>
        /// <param name="deltaTime">Time since last frame (secs)</param>
        public void Update(float deltaTime)
        {
            this.time += deltaTime;
            this.timeSinceLastWave += deltaTime;

            // At most one wave is emitted per Update. If deltaTime spans several periods, the
            // surplus carries over and later frames catch up one wave at a time.
            if (this.timeSinceLastWave >= this.generationPeriod &&
                this.time <= this.desc.EmitterDuration)
            {
                this.GenerateNewWave();
                // Subtracting instead of zeroing keeps the average spacing equal to the period
                // despite frame jitter.
                this.timeSinceLastWave -= this.generationPeriod;
            }

            int i = 0;
            // The index advances only when nothing was removed, since RemoveAt shifts the next
            // wave into slot i.
            while (i < this.waves.Count)
            {
                this.waves[i].Update(deltaTime);
                
                if (this.waves[i].Finished)
                {
                    this.waves.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }

            // This runs after the waves' own Update, and each wave computes its colour inside
            // Update. A new tint therefore shows in wave colours only from the next frame, and a
            // newly created wave's first colour uses the default white tint.
            this.UpdateFadeOut();
        }

        /// <summary>
        /// Renders the waves
        /// </summary>
        /// <param name="deltaTime">Time since last frame in secs</param>
        public void Render(float deltaTime)
        {
            for (int i = 0; i < this.waves.Count; ++i)
            {
                this.waves[i].Render(deltaTime);
            }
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
        }

        /// <summary>
        /// Generates a new wave
        /// </summary>
        protected void GenerateNewWave()
        {
            Wave w = new Wave(this);
            this.waves.Add(w);
        }

        /// <summary>
        /// Updates the fade out so the waves are being
        /// rendered with the proper tint
        /// </summary>
        protected void UpdateFadeOut()
        {
            if (this.desc.FadeOutStartTime == -1.0f || this.time <= this.desc.FadeOutStartTime)
            {
                this.colorFadeScale = 1.0f;
            }
            else if (this.time >= this.desc.FadeOutStartTime +
                this.desc.FadeOutDuration)
            {
                this.colorFadeScale = 0.0f;
            }
            else
            {
                // This is a linear fade. With start 1 and duration 0.5, at time 1.25 the scale is
                // 0.5. A zero duration never reaches this branch, because the previous test
                // already catches time >= start.
                this.colorFadeScale = 1.0f -
                    (this.time - this.desc.FadeOutStartTime) / this.desc.FadeOutDuration;
            }

            // The user tint is multiplied by the fade scale, including alpha, so the final tint is
            // the fade applied to the user tint.
            Vector4 finalTint = this.colorFadeScale * this.tint;
            for (int i = 0; i < this.waves.Count; ++i)
                this.waves[i].Tint = finalTint;
        }
        #endregion
    }
}
