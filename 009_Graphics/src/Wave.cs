using System;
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
    /// An individual wave.
    /// </summary>
    public class Wave
    {
        #region Constants
        // Number of divisions the wave has
        public const int NumDivisions = 32;

        // The z at which the wave exists
        public const float WavesZ = 0.0f;
        #endregion

        #region Members
        // Vertices and indexes for wave
        VertexPositionColorTexture[] vertices;
        short[] indexes;

        // The system owning us
        private WaveSystem system = null;

        // Color of the wave
        private Color col = new Color(0.0f, 0.0f, 0.0f, 0.0f);

        // Radius of the wave
        private float radius = 0.0f;

        // Time alive, in secs
        private float time = 0.0f;

        // Tint to apply on the waves when rendering
        private Vector4 tint = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        #endregion

        #region Initialization
        /// <summary>
        /// Default constructor
        /// </summary>
        public Wave() { }

        /// <summary>
        /// Constructor that inits a wave given a wave system
        /// </summary>
        /// <param name="system">Wave system creating the wave</param>
        public Wave(WaveSystem system)
        {
            this.Init(system);
        }

        /// <summary>
        /// Whether the wave has finished its duration
        /// </summary>
        public bool Finished { get { return this.time >= this.Duration; } }

        /// <summary>
        /// The description for the wave (in the wave system)
        /// </summary>
        public WaveSystemDesc Desc { get { return this.system.Desc; } }

        /// <summary>
        /// Center position of wave
        /// </summary>
        public Vector3 Center { get { return this.system.Pos; } }

        /// <summary>
        /// Tint to use on this wave
        /// </summary>
        public Vector4 Tint { get { return this.tint; } set { this.tint = value; } }

        /// <summary>
        /// The speed the wave grows, in units/sec
        /// </summary>
        public float Speed { get { return this.system.Desc.WaveSpeed; } }

        /// <summary>
        /// The size the waves have (width of the circle), in units
        /// </summary>
        public float Size { get { return this.system.Desc.WaveSize; } }

        /// <summary>
        /// The duration the waves are going to be alive, in secs
        /// </summary>
        public float Duration { get { return this.system.Desc.WaveDuration; } }

        /// <summary>
        /// The color every wave has at different times
        /// </summary>
        public Vector4[] Colors { get { return this.system.Desc.WaveColors; } }
        #endregion

        #region Graphic Properties

        /// <summary>
        /// The graphics device of our wave system
        /// </summary>
        protected GraphicsDevice Graphics { get { return this.system.Graphics; } }

        /// <summary>
        /// The wave's graphics effect (from the wave system)
        /// </summary>
        protected EffectBatch Effect { get { return this.system.Effect; } }
        #endregion

        #region Initialization
        /// <summary>
        /// Initializes the wave with the wave system owning it
        /// </summary>
        /// <param name="system">Wave system owning the wave</param>
        public void Init(WaveSystem system)
        {
            this.system = system;

            Debug.Assert(this.Colors.Length > 0,
                "How is it that we have a wave with no colors?!");

            Debug.Assert(this.Duration >= 0,
                "Error! duration must be positive!");

            this.radius = 0.0f;
            this.time = 0.0f;
            this.col = new Color(0.0f, 0.0f, 0.0f, 0.0f);

            this.InitGraphics();
        }

        /// <summary>
        /// Inits the indexes and vertices
        /// </summary>
        private void InitGraphics()
        {
            // Vertices 0..N-1 form the inner ring and N..2N-1 the outer ring at the same angles.
            this.vertices = new VertexPositionColorTexture[Wave.NumDivisions * 2];
            this.indexes = new short[Wave.NumDivisions * 6];

            for (int i = 0; i < Wave.NumDivisions * 2; ++i)
                this.vertices[i] = new VertexPositionColorTexture();

            for (short i = 0; i < Wave.NumDivisions; ++i)
            {
                // The modulo wraps the last segment back to vertex 0 so the ring closes.
                short nextIdx = (short)((i + 1) % Wave.NumDivisions);

                short curInVertIdx = (short)(i);
                short curOutVertIdx = (short)(Wave.NumDivisions + i);
                short nextOutVertIdx = (short)(Wave.NumDivisions + nextIdx);

                // Each segment is a quad made of two triangles (6 indexes), giving NumDivisions *
                // 2 = 64 triangles in total, as Render expects.
                this.indexes[i * 6] = i;
                this.indexes[i * 6 + 1] = curOutVertIdx;
                this.indexes[i * 6 + 2] = nextIdx;

                this.indexes[i * 6 + 3] = nextIdx;
                this.indexes[i * 6 + 4] = curOutVertIdx;
                this.indexes[i * 6 + 5] = nextOutVertIdx;
            }
        }
        #endregion

        #region Update and Render

        /// <summary>
        /// Updates the wave, increasing it from a given size until it reaches that size again.
        /// </summary>
        /// <param name="deltaTime">Seconds since last update</param>
        public void Update(float deltaTime)
        {
            this.time += deltaTime;
            // The radius grows linearly from zero. For example, at speed 100 and time 0.5 s the
            // radius is 50.
            this.radius = this.Speed * this.time;
            this.UpdateColor();
        }

        /// <summary>
        /// Renders the wave
        /// </summary>
        /// <param name="deltaTime">Sec since last frame</param>
        public void Render(float deltaTime)
        {
            // Vertices are rebuilt at render time from the radius and colour computed in Update.
            this.UpdateVertices();
            
            this.Effect.DrawIndexedListTriangles(this.vertices, 0, this.vertices.Length, this.indexes, 0, Wave.NumDivisions * 2);
        }

        /// <summary>
        /// Update the color of the wave
        /// </summary>
        private void UpdateColor()
        {
            Vector4 iniColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
            if (this.Colors.Length > 0)
            {
                // The colours are spread evenly over the duration. With 5 colours over 1 s each
                // period is 0.2 s; at time 0.3, iniIdx = 1 and t = 0.5, blending colours 1 and 2.
                // From the last period onward, the last colour is held.
                float colsPeriod = this.Duration / this.Colors.Length;

                int iniIdx = (int)Math.Max(0.0f, this.time / colsPeriod);
                int endIdx = iniIdx + 1;

                if (iniIdx < this.Colors.Length - 1)
                {
                    float remainder = this.time % colsPeriod;
                    float t = remainder / colsPeriod;
                    iniColor = (1.0f - t) * this.Colors[iniIdx] + t * this.Colors[endIdx];
                }
                else
                {
                    iniColor = this.Colors[this.Colors.Length - 1];
                }
            }

            // The tint set by WaveSystem already includes its fade-out scale.
            iniColor.X *= this.tint.X;
            iniColor.Y *= this.tint.Y;
            iniColor.Z *= this.tint.Z;
            iniColor.W *= this.tint.W;

            this.col = new Color(iniColor);
        }

        /// <summary>
        /// Updates the vertices according to radius
        /// </summary>
        private void UpdateVertices()
        {
            Debug.Assert(this.radius >= 0.0f);

            // Clamping the inner radius to zero makes a young wave a filled disc instead of
            // folding the inner ring past the centre.
            float inRadius = Math.Max(0.0f, radius - 0.5f * this.Size);
            float outRadius = radius + 0.5f * this.Size;

            for (int i = 0; i < Wave.NumDivisions; ++i)
            {
                float angle = ((float)i / (Wave.NumDivisions)) * MathHelper.TwoPi;
                float s = (float)Math.Sin(angle);
                float c = (float)Math.Cos(angle);

                int curInVertIdx = i;
                int curOutVertIdx = Wave.NumDivisions + i;

                this.vertices[curInVertIdx].Position = this.Center + new Vector3(
                    c * inRadius, s * inRadius, Wave.WavesZ);
                this.vertices[curInVertIdx].Color = this.col;

                this.vertices[curOutVertIdx].Position = this.Center + new Vector3(
                    c * outRadius, s * outRadius, Wave.WavesZ);
                this.vertices[curOutVertIdx].Color = this.col;
            }
        }
        #endregion
    }
}
