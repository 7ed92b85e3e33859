/*
 * Runs a self-destructing enemy as a four-state machine. While searching it calls the base update
 * and watches DetectionRadius; a playing player inside starts a countdown of ExplosionTimer
 * seconds. During the countdown the base update is skipped, the tint shifts toward the explosion
 * tint and the canvas force grows. A player reaching TriggerRadius, or the countdown running out,
 * switches to a very short exploding state that kills the enemy and every player within
 * ExplosionRadius, then to Dead, which either returns to searching if the enemy is respawnable or
 * marks it dead. explosionTime is shared by the countdown and explosion states, and during the
 * countdown Render draws a ring sized from it, using MineEnemy's circle helpers.
 */
using SyrovioSetupInfo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared.Graphics;

namespace Logic.Enemies
{
    public class KamikazeEnemy : BasicEnemy
    {
        public enum KamikazeState
        {
            SearchingPlayer,
            Countdown,
            Exploding,
            Dead
        }

        /// <summary>
        /// Lasts 0.025 s, so at 60 updates per second (0.0167 s each) the exploding state spans two
        /// Update calls.
        /// </summary>
        protected const float ExplosionDuration = 0.025f;
        
        /// <summary>
        /// Two halves of MineCircleTriangles vertices each: the ring first, then the black-hole
        /// disc; both are rebuilt on every countdown frame that is rendered.
        /// </summary>
        protected VertexPositionColor[] circleVertices = null;
        
        //-------------------------------------------------------------------------
        // KamikazeEnemy specific
        //-------------------------------------------------------------------------
        protected KamikazeState kamikazeState = KamikazeState.SearchingPlayer;
        /// <summary>
        /// Seconds left in the current countdown or explosion; it only has meaning in those two
        /// states.
        /// </summary>
        protected float explosionTime = 0; // [secs]

        public KamikazeEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
            InitCircleGraphics();
        }

        public override EnemyType Type
        {
            get { return EnemyType.Kamikaze; }
        }

        public KamikazeState CurrentState
        {
            get { return kamikazeState; }
            set { kamikazeState = value; }
        }

        public float ExplosionTime
        {
            get { return explosionTime; }
        }

        #region Setup Params
        public float DetectionRadius
        {
            get { return setupInfo.KamikazeDetectionRadius; }
        }

        public float ExplosionRadius
        {
            get { return setupInfo.KamikazeExplosionRadius; }
        }

        public float TriggerRadius
        {
            get { return setupInfo.KamikazeTriggerRadius; }
        }

        public float ExplosionTimer
        {
            get { return setupInfo.KamikazeExplosionTimer; }
        }

        #endregion
        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        protected void InitCircleGraphics()
        {
            // Allocated once in the constructor; the zero positions are placeholders that
            // RenderExplosionCircle overwrites before each draw.
            circleVertices = new VertexPositionColor[MineEnemy.MineCircleTriangles * 2];
            for (int i = 0; i < MineEnemy.MineCircleTriangles; i++)
            {
                circleVertices[i] = new VertexPositionColor(Vector3.Zero, Color.White);
                circleVertices[MineEnemy.MineCircleTriangles + i] = new VertexPositionColor(Vector3.Zero, Color.White);
            }
        }
        
        public override void Reset(Vector2 pos, Vector2 dir)
        {
            base.Reset(pos, dir);
            kamikazeState = KamikazeState.SearchingPlayer;
            explosionTime = 0.0f;
        }

        public override void Update(float deltaTime)
        {
            // A death caused elsewhere overrides whatever state the machine was in.
            if (Dead)
                kamikazeState = KamikazeState.Dead;

            switch (kamikazeState)
            {
                case KamikazeState.SearchingPlayer:
                    UpdateSearchingPlayer(deltaTime);
                    break;
                case KamikazeState.Countdown:
                    UpdateCountdown(deltaTime);
                    break;
                case KamikazeState.Exploding:
                    UpdateExploding(deltaTime);
                    break;
                case KamikazeState.Dead:
                    // A respawnable kamikaze goes back to searching; explosionTime was already set
                    // to 0 when the exploding state ended.
                    if (state == State.Respawnable)
                    {
                        kamikazeState = KamikazeState.SearchingPlayer;
                    }
                    else
                        Dead = true;
                    break;
            }
        }

        public override void Render(float deltaTime)
        {
            // The ring is drawn before the character, and only during the countdown.
            if (kamikazeState == KamikazeState.Countdown)
            {
                RenderExplosionCircle();
            }
            base.Render(deltaTime);
        }

        public override void DebugRender()
        {
            if (Dead)
                return;
            base.DebugRender();

            var t = new Vector3(pos.X, pos.Y, 0.0f);
			// Each state shows the radius it currently tests: detection while searching, explosion
			// and trigger during the countdown, and explosion while exploding.
			switch (kamikazeState)
			{
				case KamikazeState.SearchingPlayer:
					manager.Drawer.DrawCircle(t, Vector3.UnitZ, DetectionRadius, 13, Color.Green);
					break;
                case KamikazeState.Countdown:
					manager.Drawer.DrawCircle(t, Vector3.UnitZ, ExplosionRadius, 13, Color.Yellow);
					manager.Drawer.DrawCircle(t, Vector3.UnitZ, TriggerRadius, 13, Color.Red);
					break;
				case KamikazeState.Exploding:
					manager.Drawer.DrawCircle(t, Vector3.UnitZ, ExplosionRadius, 13, Color.Red);
					break;
			}
        }
        
        ///-----------------------------------------------------------------
        /// States::Update
        ///-----------------------------------------------------------------
        protected void UpdateSearchingPlayer(float deltaTime)
        {
            // Only this state calls base.Update; the countdown and exploding states leave it out.
            base.Update(deltaTime);

            float realDetectionRadiusSq = DetectionRadius * DetectionRadius;
            // Every playing player in range restarts the countdown at its full value; dead or
            // waiting players are skipped, as HunterEnemy does.
            for (int i = 0; i < manager.Canvas.PlayerManager.NumPlayers; i++)
            {
                Player p = manager.Canvas.PlayerManager.GetPlayer(i);
                if (p.CurrentState != Player.State.Playing)
                    continue;
                float distSq = Vector2.DistanceSquared(pos, p.ActorPos);
                // Once the state is Countdown this method no longer runs, so players arriving
                // later do not restart the timer.
                if (distSq <= realDetectionRadiusSq)
                {
                    explosionTime = ExplosionTimer;
                    kamikazeState = KamikazeState.Countdown;
                }
            }
        }

        protected void UpdateCountdown(float deltaTime)
        {
            //-------------------------------------------------------------
            // Check the exploding condition.
            //-------------------------------------------------------------
            float realTriggerRadiusSq = TriggerRadius * TriggerRadius;
            for (int i = 0; i < manager.Canvas.PlayerManager.NumPlayers; i++)
            {
                Player p = manager.Canvas.PlayerManager.GetPlayer(i);
                if (p.CurrentState != Player.State.Playing)
                    continue;
                float distSq = Vector2.DistanceSquared(pos, p.ActorPos);
                // Reaching the trigger radius cuts the countdown short; the code below still runs
                // this frame and subtracts deltaTime from the new ExplosionDuration.
                if (distSq <= realTriggerRadiusSq)
                {
                    explosionTime = ExplosionDuration;
                    kamikazeState = KamikazeState.Exploding;
                }
            }
            //---------------------------------------------------------------------------
            // Update the color of the mine as the explosion counter decreases.
            //---------------------------------------------------------------------------
            character.Update(deltaTime, new Vector3(ActorPos.X, ActorPos.Y, 0.0f), 
                new Vector3(ActorDir.X, ActorDir.Y, 0.0f), new Vector3(ActorUp.X, ActorUp.Y, 0.0f));
            // lerpFactor runs from 1 at the start of the countdown to 0 at its end. With
            // ExplosionTimer 2 and 0.5 s left it is 0.25, so the tint is three quarters explosion
            // tint and the force radius is 0.75 of ExplosionRadius. A non-positive ExplosionTimer
            // gives 0, the full explosion look, instead of dividing by zero.
            float lerpFactor = ExplosionTimer > 0f ? explosionTime / ExplosionTimer : 0f;
            Vector3 newColor = lerpFactor * setupInfo.RenderDesc.Tint.ToVector3()
                               + (1.0f - lerpFactor) * setupInfo.ExplosionTint.ToVector3();
            character.Tint = new Color(newColor);
            // The force grows with both the factor and the radius, reaching
            // ExplosionCanvasForceFactor times ExplosionRadius as the countdown ends.
            CanvasForce = setupInfo.ExplosionCanvasForceFactor*(1.0f - lerpFactor)*ExplosionRadius;
            CanvasForceRadius = (1.0f - lerpFactor)*ExplosionRadius;

            explosionTime -= deltaTime;
            // Running out of time explodes even when no player is within trigger range.
            if (explosionTime <= 0.0f)
            {
                explosionTime = ExplosionDuration;
                kamikazeState = KamikazeState.Exploding;
            }

        }

        protected void UpdateExploding(float deltaTime)
        {
            // The Dead check makes KillEnemy run only once, even though this state lasts more than
            // one frame.
            if (!Dead)
                KillEnemy();

            float realExplosionRadiusSq = ExplosionRadius * ExplosionRadius;
            // Unlike the other states, players are not filtered by state here, so anyone within
            // ExplosionRadius is killed on each exploding frame.
            for (int i = 0; i < manager.Canvas.PlayerManager.NumPlayers; i++)
            {
                Player p = manager.Canvas.PlayerManager.GetPlayer(i);
                float distSq = Vector2.DistanceSquared(pos, p.ActorPos);
                if (distSq <= realExplosionRadiusSq)
                    p.KillPlayer(Player.KillReason.EnemyHitPlayer, p.Pos, this);
            }

            explosionTime -= deltaTime;
            if (explosionTime <= 0.0f)
            {
                explosionTime = 0.0f;
                // The next Update handles the Dead state.
                kamikazeState = KamikazeState.Dead;
            }
        }

        //-------------------------------------------------------------------------
        // Rendering Explosion Circle
        //-------------------------------------------------------------------------
        protected void RenderExplosionCircle()
        {
            // The radius comes from MineEnemy's helper, which is given the remaining countdown,
            // its total length and the maximum radius.
            float renderedRadius = MineEnemy.GetExplosionRadiusToRender(explosionTime, ExplosionTimer,
                ExplosionRadius);

            var posVector3 = new Vector3(pos.X, pos.Y, 0.0f);
            // The ring is two units wide around the rendered radius, and its inner edge is clamped
            // so it never goes below zero.
            MineEnemy.GenerateCircleVertices(circleVertices, 0, MineEnemy.MineCircleTriangles / 2, posVector3,
                renderedRadius + 1.0f, System.Math.Max(0.0f, renderedRadius - 1.0f));
            MineEnemy.GenerateBlackHoleVertices(circleVertices, MineEnemy.MineCircleTriangles,
                MineEnemy.MineCircleTriangles / 2, posVector3, renderedRadius, 1.0f);


            GraphicsDevice device = manager.Graphics;
            // Device states are saved so they can be restored at the end; without that, later
            // rendering would inherit additive blending and disabled culling and depth.
            BlendState prevBlendState = device.BlendState;
            RasterizerState prevRasterizerState = device.RasterizerState;
            DepthStencilState prevDepthStencilState = device.DepthStencilState;

            device.BlendState = BlendState.Additive;
            device.RasterizerState = RasterizerState.CullNone;
            device.DepthStencilState = DepthStencilState.None;

            // The effect is borrowed from the character's batch; the cast expects that batch to be
            // an EffectBatch holding a BasicEffect.
            var basicEffect = ((EffectBatch)character.BatchRender).Effect as BasicEffect;
            manager.Camera.SetBasicEffect(basicEffect);
            basicEffect.World = Matrix.Identity;
            basicEffect.TextureEnabled = false;
            basicEffect.DiffuseColor = setupInfo.ExplosionCircleColor.ToVector3();
            // The pass is applied before the first draw; the second draw changes effect settings
            // and the pass is reapplied.
            basicEffect.CurrentTechnique.Passes[0].Apply();
            // A triangle strip of MineCircleTriangles vertices forms MineCircleTriangles - 2
            // triangles, so each draw reads exactly one half of the array.
            device.DrawUserPrimitives(PrimitiveType.TriangleStrip, circleVertices, 0, MineEnemy.MineCircleTriangles - 2);

            device.BlendState = BlendState.AlphaBlend;
            basicEffect.VertexColorEnabled = true;
            // A white diffuse colour with vertex colours enabled lets each vertex's own colour
            // show unchanged.
            basicEffect.DiffuseColor = new Vector3(1.0f, 1.0f, 1.0f);
            basicEffect.CurrentTechnique.Passes[0].Apply();
            device.DrawUserPrimitives(PrimitiveType.TriangleStrip, circleVertices, MineEnemy.MineCircleTriangles,
                MineEnemy.MineCircleTriangles - 2);

            device.BlendState = prevBlendState;
            device.RasterizerState = prevRasterizerState;
            device.DepthStencilState = prevDepthStencilState;
        }
    }
}
