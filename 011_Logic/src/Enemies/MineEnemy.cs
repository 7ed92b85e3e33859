/*
 * Proximity-and-timer mine whose Update runs the handler for its current state, moving Normal to
 * Exploding when its countdown runs out or a playing player comes within the trigger radius, and
 * Exploding to Dead when a short explosion timer expires. The explosionTimer field is shared by
 * both phases: in Normal it holds the arming countdown loaded by Reset, and on the switch it is
 * reloaded with ExplosionDuration. While Normal, the fraction of countdown left drives the tint
 * blend, the canvas force and the size of a ring and shaded disc drawn from one vertex array.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared.Graphics;
using Shared.Particles;
using Shared.Utils;
using SyrovioSetupInfo;

namespace Logic.Enemies
{
    /// <summary>
    /// This is a simple enemy that blows up when a player gets close to it,
    /// or when its countdown runs out.
    /// 
    /// It's a three state mine, with the following states:
    /// - Normal (armed, counting down)
    /// - Exploding (just finished blowing up)
    /// - Dead (it's dead now)
    /// 
    /// The trigger is as follows:
    /// When "Normal", a player inside the mine's trigger range will trigger it to
    /// start blowing up. The trigger is done by simply altering the state to
    /// "Exploding" and setting the countdown variable to the time the explosion lasts.
    /// 
    /// The damage is as follows:
    /// When a mine is exploding, any player inside it's blow range will be instantly
    /// killed.
    /// </summary>
    public class MineEnemy : BaseEnemy
    {
        /// <summary>
        /// Update moves the state forward only, Normal to Exploding to Dead; Reset sets Normal
        /// again.
        /// </summary>
        public enum MineState
        {
            Normal,
            Exploding,
            Dead,
        }

        protected MineState mineState = MineState.Normal;
        // The radius around the enemy that a player must cross to trigger
        // the bomb.
        protected float triggerRadius;
        // The radius of the explosion.
        protected float explosionRadius;
        // The amount of time the explosion will last before the bomb "Dies"
        protected float explosionTimer;

        /// <summary>
        /// Holds 4 * NumCircleDivisions vertices: the first half is the ring strip and the second
        /// half the shaded disc strip, with positions rewritten on each Render.
        /// </summary>
        protected VertexPositionColor[] circleVertices;

        /// <summary>
        /// Seconds the Exploding state lasts; UpdateExploding counts down from this value and
        /// switches to Dead at zero or below.
        /// </summary>
        public const float ExplosionDuration = 0.025f;
        public const int NumCircleDivisions = 32;
        /// <summary>
        /// Half the ring thickness: the ring spans from radius - CircleWidth (clamped at zero) to
        /// radius + CircleWidth.
        /// </summary>
        public const float CircleWidth = 1.0f;
        // Vertices in each half of circleVertices (ring, black hole): two per circle division
        public const int MineCircleTriangles = NumCircleDivisions * 2;
        /// <summary>
        /// Opacity of the disc's centre vertices, scaled to a byte, so 1.0 gives 255.
        /// </summary>
        public const float BlackHoleAlpha = 1.0f;


        /// <summary>
        /// InitCircleGraphics allocates the array that RenderExplosionCircle fills; Reset then
        /// loads the radii and countdown from setupInfo.
        /// </summary>
        public MineEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
            InitCircleGraphics();
            Reset(instanceInfo.InitialPos, instanceInfo.InitialDir);
        }

        public override EnemyType Type { get { return EnemyType.Mine; } }
        public MineState CurrentState
        {
            get { return mineState; }
            set { mineState = value; }
        }
        public float TriggerRadius { get { return triggerRadius; } }
        public float ExplosionRadius { get { return explosionRadius; } }
        public float ExplosionTimer { get { return explosionTimer; } }

        #region Overrides

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        /// <summary>
        /// With 32 divisions this is 128 vertices, and one loop fills both halves at 64 slots each.
        /// White vertices let the ring take its colour from the effect's diffuse colour; the disc
        /// half gets its colours overwritten every frame.
        /// </summary>
        protected void InitCircleGraphics()
        {
            circleVertices = new VertexPositionColor[NumCircleDivisions * 4];
            for (int i = 0; i < NumCircleDivisions * 2; ++i)
            {
                circleVertices[i] = new VertexPositionColor(Vector3.Zero, Color.White);
                circleVertices[NumCircleDivisions * 2 + i] = new VertexPositionColor(Vector3.Zero, Color.White);
            }
        }

        /// <summary>
        /// Reloading both radii and the countdown after the base reset rearms a reused mine with a
        /// full countdown in Normal state.
        /// </summary>
        public override void Reset(Vector2 pos, Vector2 dir)
        {
            base.Reset(pos, dir);
            triggerRadius = setupInfo.MineTriggerRadius;
            explosionRadius = setupInfo.MineExplosionRadius;
            explosionTimer = setupInfo.MineExplosionTimer;
            mineState = MineState.Normal;
        }

        /// <summary>
        /// If the Dead flag is already set, the mine is forced into the Dead state before the
        /// switch, so neither the trigger check nor the explosion damage runs.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (Dead)
            {
                mineState = MineState.Dead;
                base.Update(deltaTime);
            }

            switch (mineState)
            {
                case MineState.Normal:
                    UpdateNormal(deltaTime); break;

                case MineState.Exploding:
                    UpdateExploding(deltaTime); break;

                // Reaching Dead through the explosion timer feeds back into the base Dead flag.
                case MineState.Dead:
                    Dead = true; break;
            }

            base.Update(deltaTime);
        }

        /// <summary>
        /// Only an armed mine draws anything here, both the growing ring and the character;
        /// Exploding and Dead mines draw nothing.
        /// </summary>
        public override void Render(float deltaTime)
        {
            if (mineState == MineState.Normal)
            {
                RenderExplosionCircle();
                base.Render(deltaTime);
            }
        }

		public override void DebugRender() {
            if (Dead)
                return;

            base.DebugRender();
            Vector3 pos = new Vector3(ActorPos.X, ActorPos.Y, 0);

			switch (mineState) {
				case MineState.Normal:
                    manager.Drawer.DrawCircle(pos, Vector3.UnitZ, triggerRadius, 13, Color.Green);
                    break;

				case MineState.Exploding:
                    manager.Drawer.DrawCircle(pos, Vector3.UnitZ, explosionRadius, 13, Color.Red);
                    break;
            }
        }

        #endregion

        #region Update for States

        protected void UpdateNormal(float deltaTime)
        {
            // A countdown of zero or less is never decremented, so such a mine goes off only by
            // proximity. Example: a 3-second timer with deltaTime 0.5 reaches 0 on the sixth frame
            // and is reloaded with ExplosionDuration.
            if (explosionTimer > 0f)
            {
                explosionTimer -= deltaTime;
                if (explosionTimer <= 0f)
                {
                    explosionTimer = ExplosionDuration;
                    mineState = MineState.Exploding;
                }
            }

            // blend the tint towards the explosion tint
            float t = setupInfo.MineExplosionTimer > 0f ? explosionTimer / setupInfo.MineExplosionTimer : 1f;
            // t is the fraction of the countdown left, so 1 shows the normal tint and 0 the
            // explosion tint; with a 3-second timer at 1.5 seconds left, the colour is the halfway
            // mix. A zero setup timer keeps t at 1.
            Vector3 tintVec = t * setupInfo.RenderDesc.Tint.ToVector3() + (1f - t) * setupInfo.ExplosionTint.ToVector3();
            character.Tint = new Color(tintVec);

            // Force and radius grow as the countdown runs; with explosionRadius 100 and t 0.25,
            // CanvasForceRadius is 75 and CanvasForce is 75 times the setup factor.
            CanvasForce = setupInfo.ExplosionCanvasForceFactor * (1.0f - t) * explosionRadius;
            CanvasForceRadius = (1.0f - t) * explosionRadius;

            {
                // Squared distances avoid a square root per player, and a player exactly on the
                // radius still triggers the mine.
                float triggerRadiusSq = triggerRadius * triggerRadius;

                // The loop does not stop at the first hit; later matches only set the same values
                // again.
                for (int i = 0; i < Canvas.PlayerManager.NumPlayers; ++i)
                {
                    Player player = Canvas.PlayerManager.GetPlayer(i);
                    // Dead or waiting players do not set the mine off.
                    if (player.CurrentState != Player.State.Playing)
                        continue;
                    float playerDistSq = Vector2.DistanceSquared(pos, player.ActorPos);
                    if (playerDistSq <= triggerRadiusSq)
                    {
                        explosionTimer = ExplosionDuration;
                        mineState = MineState.Exploding;
                    }
                }
            }
        }

        /// <summary>
        /// The Dead guard means KillEnemy is called on the first Exploding frame and not repeated.
        /// </summary>
        protected void UpdateExploding(float deltaTime)
        {
            if (!Dead)
                KillEnemy();

            // smack the players dead
            float explosionRadiusSq = explosionRadius * explosionRadius;
            // Every player within explosionRadius, boundary included, is killed on each frame this
            // runs, so a player who enters during the explosion is also hit.
            for (int i = 0; i < Canvas.PlayerManager.NumPlayers; ++i)
            {
                Player player = Canvas.PlayerManager.GetPlayer(i);
                float distSq = Vector2.DistanceSquared(pos, player.ActorPos);
                if (distSq <= explosionRadiusSq)
                    player.KillPlayer(Player.KillReason.EnemyHitPlayer, player.Pos, this);
            }

            // die when timer is up
            explosionTimer -= deltaTime;
            // Clamping to zero keeps ExplosionTimer from reporting a negative value once the mine
            // is Dead.
            if (explosionTimer <= 0f)
            {
                explosionTimer = 0f;
                mineState = MineState.Dead;
            }
        }

        /// <summary>
        /// Spawning is skipped: a Spawning mine becomes Playing on its first state update, and
        /// other states are left unchanged.
        /// </summary>
        protected override void UpdateState(float deltaTime)
        {
            if (state == State.Spawning)
                state = State.Playing;
        }

        #endregion

        /// <summary>
        /// Builds both strips for the current countdown, draws the ring additively and the disc
        /// alpha-blended with culling and depth testing off, then restores the device's blend,
        /// rasterizer and depth-stencil states. The local explosionRadius is the animated radius,
        /// not the field.
        /// </summary>
        protected void RenderExplosionCircle()
        {
            Profiler.Instance.StartProfiling("RenderExplosionCircle", Color.Green);
            float explosionRadius = GetExplosionRadiusToRender(explosionTimer, setupInfo.MineExplosionTimer, setupInfo.MineExplosionRadius);
            Vector3 center = new Vector3(pos.X, pos.Y, 0f);

            //render the circle
            GenerateCircleVertices(circleVertices, 0, NumCircleDivisions, center, explosionRadius + CircleWidth, Math.Max(0f, explosionRadius - CircleWidth));
            // The disc uses the ring's middle radius, so it fills the inside of the ring.
            GenerateBlackHoleVertices(circleVertices, NumCircleDivisions * 2, NumCircleDivisions, center, explosionRadius, BlackHoleAlpha);
			
            GraphicsDevice Device = manager.Graphics;
            BlendState oldBlendState = Device.BlendState;
            RasterizerState oldRasterizerState = Device.RasterizerState;
            DepthStencilState oldDepthStencilState = Device.DepthStencilState;

            Device.BlendState = BlendState.Additive;
            Device.RasterizerState = RasterizerState.CullNone;
            Device.DepthStencilState = DepthStencilState.None;

            // The character's batch effect is reused with the camera's matrices applied, and no
            // separate effect is created.
            BasicEffect effect = character.BatchRender.Effect as BasicEffect;

            manager.Camera.SetBasicEffect(effect);

            effect.World = Matrix.Identity;
            effect.TextureEnabled = false;
            effect.DiffuseColor = setupInfo.ExplosionCircleColor.ToVector3();
            effect.CurrentTechnique.Passes[0].Apply();
            // A strip of 64 vertices gives 62 triangles; because the first and last divisions both
            // sit at angle 0 and 2π, the strip closes the ring.
            Device.DrawUserPrimitives(PrimitiveType.TriangleStrip, circleVertices, 0, NumCircleDivisions * 2 - 2);

            // The disc's vertex colours carry the black fade, so vertex colour is enabled and
            // diffuse is set back to white to avoid tinting them.
            Device.BlendState = BlendState.AlphaBlend;
            effect.VertexColorEnabled = true;
            effect.DiffuseColor = new Vector3(1f, 1f, 1f);
            effect.CurrentTechnique.Passes[0].Apply();
			Device.DrawUserPrimitives(PrimitiveType.TriangleStrip, circleVertices, NumCircleDivisions * 2, NumCircleDivisions * 2 - 2);

			// restore settings
            Device.BlendState = oldBlendState;
            Device.RasterizerState = oldRasterizerState;
            Device.DepthStencilState = oldDepthStencilState;
            Profiler.Instance.EndProfiling("RenderExplosionCircle");
        }

        /// <summary>
        /// Writes numDivisions outer/inner pairs from offset, outer first, to suit a triangle
        /// strip. The angle steps by 2π/(numDivisions - 1), so the last pair repeats the first:
        /// with 32 divisions, i = 31 gives 2π. numDivisions must be at least 2, since 1 gives 0/0.
        /// Colours are left untouched.
        /// </summary>
        public static void GenerateCircleVertices(VertexPositionColor[] vertices,
            int offset, int numDivisions, Vector3 pos, float outerRadius, float innerRadius)
        {
            for (int i = 0; i < numDivisions; ++i)
            {
                float t = (float)i / (float)(numDivisions - 1);
                float angle = MathHelper.TwoPi * t;
                float sin = (float)Math.Sin((double)angle);
                float cos = (float)Math.Cos((double)angle);

                vertices[offset + 2 * i].Position = pos + new Vector3(cos * outerRadius, sin * outerRadius, 0);
                vertices[offset + 2 * i + 1].Position = pos + new Vector3(cos * innerRadius, sin * innerRadius, 0);
            }
        }

        /// <summary>
        /// Uses the same layout as GenerateCircleVertices, but each pair is a rim vertex with alpha
        /// 0 and the centre with alpha 255 * alpha, so the strip forms a disc that darkens towards
        /// the middle. alpha should lie in 0..1 for the byte cast to keep its value.
        /// </summary>
        public static void GenerateBlackHoleVertices(VertexPositionColor[] vertices, int offset, int numDivisions,
            Vector3 pos, float outerRadius, float alpha)
        {
            for (int i = 0; i < numDivisions; ++i)
            {
                float t = (float)i / (float)(numDivisions - 1);
                float angle = MathHelper.TwoPi * t;
                float sin = (float)Math.Sin((double)angle);
                float cos = (float)Math.Cos((double)angle);

                vertices[offset + 2 * i].Position = pos + new Vector3(cos * outerRadius, sin * outerRadius, 0);
                vertices[offset + 2 * i].Color = Color.Black;
                vertices[offset + 2 * i].Color.A = (byte)0;

                vertices[offset + 2 * i + 1].Position = pos;
                vertices[offset + 2 * i + 1].Color = Color.Black;
                vertices[offset + 2 * i + 1].Color.A = (byte)(255f * alpha);
            }
        }

        /// <summary>
        /// Maps time left to a radius that grows from 0 to explosionRadius. With maxTime 2 or more
        /// it grows over all but the last second: maxTime 5 and timeLeft 3 give t 0.5, half the
        /// radius. Shorter timers grow over the first half: maxTime 1 and timeLeft 0.75 give t 0.5.
        /// A maxTime of 0 or less gives the full radius at once.
        /// </summary>
        public static float GetExplosionRadiusToRender(float timeLeft, float maxTime, float explosionRadius)
        {
            float t;
            if (maxTime >= 2f)
            {
                t = (timeLeft - 1f) / (maxTime - 1f);
            }
            else
            {
                t = maxTime > 0f ? (timeLeft - 0.5f * maxTime) / (0.5f * maxTime) : 0f;
            }
            t = MathHelper.Clamp(t, 0f, 1f);

            float renderRadius = (1.0f - t) * explosionRadius;
            return renderRadius;
        }
    }
}
