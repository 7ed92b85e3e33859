/*
 * Drives one player's character on the canvas web. The character walks along existing threads, and
 * while the create input is held it draws a chain of axis-aligned threads off the web. Releasing
 * the input rewinds that chain; when its newest thread meets the web, the chain is handed to the
 * canvas. UpdateInputs fills a PlayerInputs record from keyboard or gamepad, and Update reads it
 * through a state machine, then ages any shield and moves the character model. Kills, respawns and
 * covered areas only queue event responses, which AsyncUpdate later applies as canvas forces,
 * particles, waves and sound, using asset sets that LoadContent must build first.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

using Shared.Graphics;
using Shared.Particles;
using Shared.Input;
using Shared.ResourceManagement;
using Shared.Utils;

using Graphics;
using Logic.Enemies;
using Logic.Metrics;
using PowerUpType = SyrovioSetupInfo.PowerUpType;

namespace Logic
{
    /// <summary>
    /// Implements ICanvasFXActor so the canvas and pond can read the player's position, facing and
    /// force settings; Active decides when the player takes part in those effects.
    /// </summary>
    public class Player : ICanvasFXActor
    {

        /// <summary>
        /// Passed through to the metrics kill event in KillPlayer; nothing in this class branches
        /// on its value.
        /// </summary>
        public enum KillReason : int
        {
            EnemyHitPlayer = 0,
            EnemyHitPlayerOnInside,
            EnemyHitThread,
            EnemyCoveredByOtherPlayer,
            NotKilled
        }

        /// <summary>
        /// Update, Render and Active all switch on this value, so a new state needs handling in all
        /// three places.
        /// </summary>
        public enum State
        {
            WaitingEnemiesAppear = 0,
            Playing,
            WaitingRespawn,
            JustRespawned,
            Dead,
            FinishedLevel
        }

        /// <summary>
        /// Tint used for every thread of the chain still being drawn, in RenderCreatedThreads.
        /// </summary>
        public static Color CreatedThreadsColor = new Color(0.8f, 0.9f, 0.2f, 1.0f);
        /// <summary>
        /// Seconds of shield on respawn; UpdateWaitingRespawn sets the elapsed time so that exactly
        /// this much remains, whatever the target time holds.
        /// </summary>
        public const float ShieldTimeAfterRespawn = 2.0f;

        public const float VirtualStickCenterX = 0.12f;
        public const float VirtualStickCenterY = 0.8f;
        public const float VirtualStickOuterRadiusScreenCoords = 0.4f;
        public const float VirtualStickDeadZoneRadiusScreenCoords = 0.05f;

        /// <summary>
        /// Multiplier on the current speed, used only while rewinding threads; at 1.0 the chain
        /// shrinks at walking speed.
        /// </summary>
        public static float PlayerRewindSpeed = 1.0f;

        private PlayerManager manager;
        private float virtualStickOuterRadius = 200.0f;
        private float virtualStickDeadZoneRadius = 50.0f;
        /// <summary>
        /// Units per second; InitPlayerProperties seeds it from setup, and UpdateSpeed overwrites
        /// it every playing frame with the slowed-down value.
        /// </summary>
        private float speed = 120.0f;
        /// <summary>
        /// When true, IsValidInitialDir accepts any starting direction, including one pointing out
        /// of the covered side of a thread.
        /// </summary>
        private bool allowUndoing = false;

        private Character character;
        private Pond.PondActor pondActor;
        private InputType inputType;
        private PlayerInputs inputs = new PlayerInputs();
        private Vector2 virtualStickCenter;

        /// <summary>
        /// Used both for the canvas slowdown query and for wall collision while drawing threads.
        /// </summary>
        private float collisionCircleRadius = 5.0f;

        /// <summary>
        /// Integer canvas position plus the threads passing through it; walking and drawing replace
        /// or rebuild it, so its thread list has to match where the player stands.
        /// </summary>
        private CanvasPoint point;
        /// <summary>
        /// Unit facing vector; UpdateDirAndUp changes it only after a move of at least one unit.
        /// </summary>
        private Vector2 dir = new Vector2(1.0f, 0.0f);
        private Vector2 up = new Vector2(0.0f, 1.0f);
        /// <summary>
        /// Sub-unit movement that rounding to integer positions dropped, added back the next frame
        /// so that slow speeds still advance.
        /// </summary>
        private Vector2 accumMovement;
        /// <summary>
        /// True from the frame a thread start is accepted until the chain reaches the web or is
        /// fully rewound; while true, UpdatePlaying draws instead of walking.
        /// </summary>
        private bool creatingNewThread = false;
        /// <summary>
        /// Ordered chain of threads being drawn, each linked to the next; the last entry is the one
        /// whose end follows the player.
        /// </summary>
        private List<Thread> createdThreads = new List<Thread>();
        private State state = State.WaitingEnemiesAppear;
        private int livesLeft = 3;
        /// <summary>
        /// Counts down in Update only while positive; KillPlayer loads it with the respawn delay.
        /// </summary>
        private float stateTimer = 0.0f;
        private float score = 0.0f;
        private float lastScore = 0.0f;
        /// <summary>
        /// Raised by kills and by score power-ups, and it scales both kill and area points; a death
        /// resets it to 1.
        /// </summary>
        private float scoreMultiplier = 1.0f;

        private bool shieldActive = false;
        private float elapsedShieldTime = 0.0f;
        /// <summary>
        /// Shield length in seconds; RemainingShieldTime is this minus elapsedShieldTime.
        /// </summary>
        private float targetShieldTime = 0.0f;

        private EventResponseAssets dieEventAssets;
        private EventResponseAssets respawnEventAssets;
        /// <summary>
        /// Four interchangeable asset sets that GetFreeAreaCoveredAssets hands out in rotation, so
        /// several area-covered effects can overlap.
        /// </summary>
        private List<EventResponseAssets> areaCoveredEventAssets;

        public event PlayerDelegate PlayerKillsEnemyEvent;
        public event PlayerDelegate PlayerKillsPlayerEvent;
        public event PlayerDelegate PlayerFilledSpaceEvent;
        public event PlayerDelegate PlayerKilledEvent;
        public event PlayerDelegate PlayerAcquiredPowerUpEvent;
        public event TimeIncreaseDelegate TimeIncreasedEvent;

        #region Properties

        private GraphicsDevice Graphics { get { return manager.Graphics; } }
        public Character Character { get { return character; } }
        public InputType InputType { get { return inputType; } }
        public PlayerInputs Inputs { get { return inputs; } }
        public Vector2 VirtualStickCenter { get { return virtualStickCenter; } }
        public SyrovioSetupInfo.PlayerSetupInfo SetupInfo { get { return manager.PlayerSetupInfo; } }
        public MegaTexture MegaTexture { get { return manager.MegaTexture; } }
        public MegaTextureBatch BatchRender { get { return manager.BatchRender; } }
        /// <summary>
        /// Setting Pos replaces the CanvasPoint with one built from the canvas and the new position
        /// instead of moving the existing point.
        /// </summary>
        public Point Pos
        {
            get { return point.pos; }
            set {
                point = new CanvasPoint(Canvas, value);
            }
        }
        /// <summary>
        /// Null when no thread is being drawn; several methods use this to tell the first segment
        /// from later ones.
        /// </summary>
        private Thread LastThread { get { return (createdThreads.Count > 0) ? createdThreads[createdThreads.Count - 1] : null; } }
        private Canvas Canvas { get { return manager.Canvas; } }
        public State CurrentState { get { return state; } }
        public int LivesLeft { get { return livesLeft; } set { livesLeft = value; } }
        /// <summary>
        /// True only when some thread in the chain has positive length; a chain holding only
        /// zero-length threads counts as not drawing.
        /// </summary>
        public bool CreatingThread
        {
            get
            {
                foreach (var thread in createdThreads)
                {
                    if (thread.Length > 0)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Score accumulates as a float so that multiplied fractions add up, and it is truncated to
        /// an int only when read.
        /// </summary>
        public int Score { get { return (int)score; } }
        public int LastScore { get { return (int)lastScore; } }
        public float ScoreMultiplier { get { return scoreMultiplier; } protected set { scoreMultiplier = value; } }
        public Pond.PondActor PondActor { get { return pondActor; } set { pondActor = value; } }
        public float CollisionCircleRadius { get { return collisionCircleRadius; } }

        #endregion

        #region Implementation of the ICanvasFXActor interface
        virtual public bool GenerateCanvasForce { get { return true; } }
        virtual public Vector2 ActorPos { get { return new Vector2((float)Pos.X, Pos.Y); } }
        virtual public Vector2 ActorDir { get { return dir; } }
        virtual public Vector2 ActorUp { get { return up; } }
        /// <summary>
        /// The canvas effects see the player only in these three states, so a dead, waiting or
        /// respawning player exerts no force.
        /// </summary>
        virtual public bool Active { get { return (state == State.Playing || state == State.JustRespawned || state == State.FinishedLevel); } }
        virtual public Color ActorLightingColor { get { return new Color(64, 128, 255); } }
        virtual public float CanvasForce { get { return manager.PlayerSetupInfo.CanvasForce; } }
        virtual public float CanvasForceRadius { get { return manager.PlayerSetupInfo.CanvasForceRadius; } }
        #endregion

        public bool ShieldActive { get { return shieldActive; } }
        public float ElapsedShieldTime { get { return elapsedShieldTime; } }
        /// <summary>
        /// UpdatePowerUps zeroes both times once this reaches zero or below, so a negative value
        /// does not carry into later frames.
        /// </summary>
        public float RemainingShieldTime { get { return targetShieldTime - elapsedShieldTime; } }

        /// <summary>
        /// Responses queued during the frame by AddNewEventResponse and drained by AsyncUpdate,
        /// which keeps effect creation out of the logic update.
        /// </summary>
        protected List<PendingEventInfo> tickEvents = new List<PendingEventInfo>();

        /// <summary>
        /// Reads the setup values before building the character, whose render description also
        /// comes from the manager's setup; LoadContent must still run before any queued event is
        /// applied.
        /// </summary>
        public Player(PlayerManager manager, CanvasPoint iniPos)
        {
            this.manager = manager;
            inputs = new PlayerInputs();

            point = iniPos;
            InitPlayerProperties(manager.PlayerSetupInfo);

            character = new Character(Graphics, manager.Content, manager.BatchRender, manager.ParticleSystemManager, manager.PlayerSetupInfo.RenderDesc);
        }

        #region Init & EventSetup
        /// <summary>
        /// Adds or removes OnGamePadUpdate on the input manager's gamepad event; UnloadContent
        /// calls this with false.
        /// </summary>
        private void RegisterCallbacks(bool register)
        {
            if (register)
            {
                manager.InputManager.GamePadUpdateEvent += OnGamePadUpdate;
            }
            else
            {
                manager.InputManager.GamePadUpdateEvent -= OnGamePadUpdate;
            }
        }

        private void InitPlayerProperties(SyrovioSetupInfo.PlayerSetupInfo setupInfo)
        {
            inputType = setupInfo.InputType;
            speed = setupInfo.PlayerSpeed;
            allowUndoing = setupInfo.AllowUndoing;
            collisionCircleRadius = setupInfo.CollisionCircleRadius;
        }

        /// <summary>
        /// Builds one asset set for death, one for respawn and four for area coverage from the
        /// setup's event responses; the getters at the end of the class hand these sets out when
        /// queued events are applied.
        /// </summary>
        public void LoadContent()
        {
            dieEventAssets = new EventResponseAssets(SetupInfo.KilledEventResponse, manager.ParticleSystemManager);
            respawnEventAssets = new EventResponseAssets(SetupInfo.RespawnedEventResponse, manager.ParticleSystemManager);

            areaCoveredEventAssets = new List<EventResponseAssets>(4);
            for (int i = 0; i < 4; ++i)
            {
                EventResponseAssets assets = new EventResponseAssets(SetupInfo.AreaCoveredEventResponse, manager.ParticleSystemManager);
                areaCoveredEventAssets.Add(assets);
            }
        }


        /// <summary>
        /// Update, Render and the event methods all go through manager or character, which are null
        /// after this call.
        /// </summary>
        public void UnloadContent()
        {
            RegisterCallbacks(false);
            manager = null;
            character = null;
            pondActor = null;

            dieEventAssets.UnloadContent();
            respawnEventAssets.UnloadContent();
            areaCoveredEventAssets.Clear();
        }
        #endregion

        /// <summary>
        /// Registers the player with the pond using the same radius and force it reports to the
        /// canvas, and keeps the actor record in PondActor.
        /// </summary>
        public void AddPondActor(Pond pond)
        {
            pondActor = new Pond.PondActor()
                {
                    actor = this,
                    actuationRadius = CanvasForceRadius,
                    maxForce = CanvasForce
                };
            pond.AddActor(pondActor);
        }

    

        #region Update and Render

        /// <summary>
        /// Any input type other than Keyboard is treated as a gamepad index, which UpdateGamePad
        /// asserts lies between players one and four.
        /// </summary>
        public void UpdateInputs(float deltaTime)
        {
            if(inputType == InputType.Keyboard) {
                UpdateKeyboard(deltaTime);
            } else {
                UpdateGamePad(deltaTime);
            }
        }

        public void Update(float deltaTime)
        {
            // Counting down only while positive stops the timer at its first non-positive value
            // instead of letting it drift lower.
            if (stateTimer > 0.0f) stateTimer -= deltaTime;
            switch (state)
            {
                case State.WaitingEnemiesAppear:
                    UpdateWaitingEnemiesAppear(deltaTime);
                    break;
                case State.Playing:
                    UpdatePlaying(deltaTime);
                    break;
                case State.WaitingRespawn:
                    UpdateWaitingRespawn(deltaTime);
                    break;
                case State.JustRespawned:
                    UpdatePlaying(deltaTime);
                    // stateTimer is already at or below zero when entered from WaitingRespawn, so
                    // this state lasts one update; the respawn shield is what then blocks
                    // KillPlayer.
                    if (stateTimer <= 0.0f) state = State.Playing;
                    break;
                case State.Dead:
                    UpdateDeadOrFinished(deltaTime);
                    break;
                case State.FinishedLevel:
                    UpdateDeadOrFinished(deltaTime);
                    break;
                default:
                    System.Diagnostics.Debug.Assert(false, "Unknown player state: " + state + "! Review this function");
                    break;
            }
            // Shield time advances in every state, and the character moves after the state logic
            // so it uses this frame's position and facing.
            UpdatePowerUps(deltaTime);
            character.Update(deltaTime, new Vector3(ActorPos.X, ActorPos.Y, 0.0f), new Vector3(ActorDir.X, ActorDir.Y, 0.0f), new Vector3(ActorUp.X, ActorUp.Y, 0.0f));
        }

        public virtual void AsyncUpdate(float deltaTime)
        {
            // Each pending event asks its delegate for assets only now, so a reused asset set is
            // cleared just before it receives the new effects.
            foreach (var pendingEvent in tickEvents)
            {
                EventResponseAssets assets = pendingEvent.getResponseAssets(); 
                DoApplyEventResponse(pendingEvent.response, assets, pendingEvent.transform);
            }
            tickEvents.Clear();
        }

        public void Render(float deltaTime)
        {
            BaseCamera camera = manager.Camera;
            // WaitingRespawn and Dead draw nothing, and the thread chain is drawn only in the two
            // states where it can exist.
            switch (state)
            {
                case State.WaitingEnemiesAppear:
                    character.Render(deltaTime, camera);
                    break;
                case State.Playing:
                    character.Render(deltaTime, camera);
                    RenderCreatedThreads();
                    break;
                case State.FinishedLevel:
                    character.Render(deltaTime, camera);
                    break;
                case State.JustRespawned:
                    character.Render(deltaTime, camera);
                    RenderCreatedThreads();
                    break;
            }
        }

        public void DebugRender()
        {
            // Draws the collision marker, a 40-unit arrow for dir and a line for up, then each
            // thread of the chain and the character's own debug shapes.
            Vector3 pos = new Vector3(point.pos.X, point.pos.Y, 0.0f);
            manager.Drawer.DrawCircle(pos, new Vector3(0.0f, 0.0f, 1.0f), 5.0f, 8, Color.White);
            manager.Drawer.DrawArrow(pos, pos + 40.0f * new Vector3(dir.X, dir.Y, 0.0f), Color.LightBlue, 0.2f);
            manager.Drawer.DrawLine(pos, pos + 40.0f * new Vector3(up.X, up.Y, 0.0f), Color.Blue);

            foreach (var thread in createdThreads)
            {
                thread.DebugRender(Graphics, manager.Drawer, Color.Yellow);
            }

            character.DebugRender(manager.Drawer);
        }

        #endregion

        #region Event Application

        /// <summary>
        /// Queues the response instead of applying it; the transform is captured now, so effects
        /// appear where the character was when the event happened.
        /// </summary>
        protected virtual void AddNewEventResponse(SyrovioSetupInfo.CharacterEventResponseDesc response, GetFreeResponseAssetsDelegate getResponseAssets, Matrix transform)
        {
            tickEvents.Add(new PendingEventInfo(response, getResponseAssets, transform));
        }

        protected virtual void DoApplyEventResponse(SyrovioSetupInfo.CharacterEventResponseDesc response, EventResponseAssets assets, Matrix transform)
        {
            // A default reaction copies the canvas-wide default description, otherwise the
            // response's own force, radii and duration are used; in both cases the position is
            // then set to the event transform's translation.
            if (response.UseDefaultCanvasForceReaction || response.ApplyCanvasForce)
            {
                Vector2 pos = new Vector2(transform.Translation.X, transform.Translation.Y);
                CanvasForceDesc desc = (response.UseDefaultCanvasForceReaction) ?
                    new CanvasForceDesc(CanvasForceDesc.DefaultDesc) :
                    new CanvasForceDesc(pos, response.InitialForce, response.InitialRadius, response.FinalRadius, response.Duration);
                desc.pos = pos;
                Canvas.AddCanvasForce(desc);
            }

            foreach (var particleSystemDesc in response.ParticleSystems)
            {
                var particleDesc = ParticleSystemDescManager.Instance.GetParticleSystemDesc(particleSystemDesc.ParticleSystemName);
                if (particleDesc == null)
                    continue;

                // The description gives rotation in degrees; its offset becomes the local
                // translation, and multiplying by the event transform applies that local rotation
                // and offset first.
                float rotationRadians = MathHelper.ToRadians(particleSystemDesc.Rotation);
                Matrix rotation = Matrix.CreateRotationZ(rotationRadians);
                rotation.Translation = particleSystemDesc.Offset;

                Matrix particleSystemTransform = rotation * transform;

                ParticleSystem particleSystem = null;
                // Create particle system only if we are in the desired graphics level of detail.
                if (particleSystemDesc.LevelOfDetail <= (int)GraphicsSettings.GraphicsDetailLevel) {
                    // For example, a system described at level 2 is skipped while the global
                    // detail level is 1, and no tint is set for it.
                    particleSystem = manager.ParticleSystemManager.CreateParticleSystem(particleDesc, particleSystemTransform);
                }
                if (particleSystem != null) {
                    particleSystem.Tint = particleSystemDesc.Tint;
                }
            }

            // Wave systems are reset and added again on each use, so a reused asset set restarts
            // its waves at the new position.
            for (int i = 0; i < assets.waveSystems.Length; i++)
            {
                WaveSystem waveSystem = assets.waveSystems[i];
                if (waveSystem != null)
                {
                    waveSystem.Reset();
                    waveSystem.Pos = transform.Translation;
                    manager.ParticleSystemManager.AddWaveSystem(waveSystem);
                }
            }

            SoundFXManager soundFXManager = SoundFXManager.Instance;
            // Sound is optional: a file that is not available skips playback, and an available one
            // plays at the response's volume with neutral pitch and pan.
            if(soundFXManager.SoundAvailable(response.SoundFX.SoundFilename)) {
                SoundEffect soundEffect = soundFXManager[response.SoundFX.SoundFilename];
                soundEffect.Play(volume: response.SoundFX.Volume, pitch: 0.0f, pan: 0.0f);
            }
        }

        #endregion

        /// <summary>
        /// Has an effect only in Playing without a shield; calls in any other state, JustRespawned
        /// included, change nothing.
        /// </summary>
        public void KillPlayer(KillReason method, Point killPoint, BaseEnemy enemy)
        {
            // If we dont have a shield.
            if (state == State.Playing && !shieldActive)
            {
                // Kill
                livesLeft--;
                // Dropping the chain and the drawing flag means a half-drawn path is lost and does
                // not survive into the respawn.
                createdThreads.Clear();
                creatingNewThread = false;
                character.Active = false;

                // Lost all accumulated scoring points.
                scoreMultiplier = 1.0f;

                // Moves the player back onto the nearest web point, since a death while drawing
                // leaves the position off the web.
                Point closestPoint = Canvas.Web.FindClosestPointOnWeb(Pos);
                point = new CanvasPoint(Canvas, closestPoint);

                // The death effect is queued with the character's current transform; the character
                // model itself moves only in the next Update.
                AddNewEventResponse(manager.PlayerSetupInfo.KilledEventResponse, new GetFreeResponseAssetsDelegate(GetDieResponseAssets), character.Transform);
                // Emit event.
                if (MetricsManager.Instance != null)
                {
                    MetricsManager.Instance.AddMetricsEvent(new PlayerKilledEvent(Canvas.Time, this, enemy, method));
                }

                // Emit player die event
                PlayerDelegate dieEvent = PlayerKilledEvent;
                if (dieEvent != null)
                    dieEvent(this);

                // With one life left, for example, livesLeft drops to 0 and the player goes
                // straight to Dead with no respawn delay.
                if (livesLeft <= 0)
                {
                    state = State.Dead;
                    stateTimer = 0.0f;
                }
                else
                {
                    state = State.WaitingRespawn;
                    stateTimer = manager.PlayerSetupInfo.RespawnTimer;
                }
            }
        }

        /// <summary>
        /// Tests the segment against each thread of the chain and keeps the hit with the smallest
        /// segment parameter, which is the one nearest the segment start. pos is written only on a
        /// hit and otherwise stays as passed in.
        /// </summary>
        public bool SegmentIntersectsThreads(Segment2D segment, ref Vector2 pos, out Thread threadIntersected)
        {
            threadIntersected = null;
            float minTThreadIntersect = float.MaxValue;
            foreach (var thread in createdThreads)
            {
                Vector2 possiblePosIntersect = Vector2.Zero;
                bool intersected = thread.DoesSegmentCrossThread(segment, ref possiblePosIntersect);
                if (intersected)
                {
                    float tPossiblePosIntersect = segment.GetTFromPoint(possiblePosIntersect);
                    if (tPossiblePosIntersect < minTThreadIntersect)
                    {
                        minTThreadIntersect = tPossiblePosIntersect;
                        pos = possiblePosIntersect;
                        threadIntersected = thread;
                    }
                }
            }
            // minTThreadIntersect stays at float.MaxValue only when no thread was crossed, so it
            // doubles as the hit flag.
            return minTThreadIntersect != float.MaxValue;
        }

        /// <summary>
        /// The multiplier rises before the points are scored, so even the first kill is boosted.
        /// From 1.0, an enemy kill worth 100 gives 1.5 × 100 = 150, while a player kill would give
        /// 2.0 × 100 = 200.
        /// </summary>
        public void AddKillScore(bool isEnemyKilled, float score)
        {
            if (isEnemyKilled)
            {
                scoreMultiplier += 0.5f;
            }
            else
            {
                scoreMultiplier += 1.0f;
            }
            this.lastScore = scoreMultiplier * score;
            this.score += lastScore;

            if (isEnemyKilled && PlayerKillsEnemyEvent != null)
                PlayerKillsEnemyEvent(this);
            else if (!isEnemyKilled && PlayerKillsPlayerEvent != null)
                PlayerKillsPlayerEvent(this);
        }

        public void AddAreaScore(int scoreToAdd)
        {
            // Truncated before adding: 15 area points at a multiplier of 1.5 give 22.5, which adds
            // 22.
            this.score += (int)(scoreToAdd * scoreMultiplier);
        }

        /// <summary>
        /// Start and end bracket all thread draws, so the renderer sets up the camera once for the
        /// whole chain.
        /// </summary>
        private void RenderCreatedThreads()
        {
            Canvas.ThreadRenderer.StartRenderingThreads(manager.Camera);

            foreach (Thread thread in createdThreads)
            {
                thread.Render(Canvas.ThreadRenderer, CreatedThreadsColor);
            }
            
            Canvas.ThreadRenderer.EndRenderingThreads(); 
        }

        #region Player Update functionality
        /// <summary>
        /// Recomputes speed first, then does one of three things depending on creatingNewThread and
        /// the input: tries to start a chain, walks along the web, or keeps drawing.
        /// </summary>
        public void UpdatePlaying(float deltaTime)
        {
            UpdateSpeed();

            // Start creating new thread.
            if (!creatingNewThread && inputs.createNewThread)
            {
                // The current point decides whether the input direction may leave the web here; if
                // it refuses, the player walks this frame instead.
                creatingNewThread = point.IsValidNewThreadDir(inputs.direction);
                if (creatingNewThread)
                {
                    createdThreads.Clear();
                    Point startPoint = point.pos;
                    // Direction components are truncated to int, so a sub-threshold analog
                    // direction such as (0.3, -0.4) gives a first thread whose end equals its
                    // start.
                    Point endPoint = new Point(startPoint.X + (int)inputs.direction.X, startPoint.Y + (int)inputs.direction.Y);
                    createdThreads.Add(new Thread(Canvas, startPoint, endPoint));
                    // Clearing the remainder keeps leftover walking movement from being added to
                    // the first drawing step.
                    accumMovement = Vector2.Zero;
                }
            }
            if (!creatingNewThread)
            {
                Vector2 posBefore = ActorPos;
                // At speed 120 and 1/60 s, for example, this is 2 units per frame; with a slowdown
                // factor of 0.3 it is 0.6, which AdaptPointToThreads rounds and carries as a
                // remainder.
                Vector2 movementDistance = speed * deltaTime * inputs.movDirection + accumMovement;
                AdaptPointToThreads(movementDistance);
                Vector2 posAfter = ActorPos;
                // Facing comes from the actual displacement after snapping to threads, not from
                // the raw input.
                UpdateDirAndUp(posBefore, posAfter);
            }
            else
            {
                UpdateNewThreadsActive(deltaTime);
            }
        }

        /// <summary>
        /// Runs while the respawn timer counts down; on expiry the player reappears at the web
        /// point chosen in KillPlayer, with a shield.
        /// </summary>
        public void UpdateWaitingRespawn(float deltaTime)
        {
            if (stateTimer <= 0.0f)
            {
                state = State.JustRespawned;
                shieldActive = true;
                // Makes the remaining shield equal ShieldTimeAfterRespawn. With target 0, elapsed
                // becomes -2 and 2 seconds remain; with any target T, elapsed becomes T - 2, again
                // leaving 2.
                elapsedShieldTime = targetShieldTime - ShieldTimeAfterRespawn;
                AddNewEventResponse(manager.PlayerSetupInfo.RespawnedEventResponse, new GetFreeResponseAssetsDelegate(GetRespawnResponseAssets), character.Transform);
                character.Active = true;
            }
        }

        public void UpdateDeadOrFinished(float deltaTime)
        {
            ;
        }

        /// <summary>
        /// Leaves the waiting state as soon as the enemies manager reports Playing; no other method
        /// here moves the player out of it.
        /// </summary>
        public void UpdateWaitingEnemiesAppear(float deltaTime)
        {
            // If enemies are appearing then player is waiting, else player is playing.
            if (Canvas.EnemiesManager.CurrState == EnemiesManager.State.Playing)
            {
                state = State.Playing;
            }
        }

        /// <summary>
        /// dir follows the displacement only after a move of at least one unit, so sub-unit jitter
        /// keeps the old facing. up sums the inside normals of the threads through the point that
        /// are perpendicular to dir. If none qualify, or they cancel, the left-hand perpendicular
        /// is used: dir (1, 0) gives up (0, 1).
        /// </summary>
        private void UpdateDirAndUp(Vector2 posBefore, Vector2 posAfter)
        {
            // Orientation and out directions.
            if (Vector2.DistanceSquared(posBefore, posAfter) >= 1.0f)
            {
                dir = posAfter - posBefore;
                dir.Normalize();

                if (point.threads.Count > 0)
                {
                    up = new Vector2(0.0f, 0.0f);
                    foreach (var th in point.threads)
                    {
                        Vector2 thDirNorm = new Vector2(th.InsideDirNorm.X, th.InsideDirNorm.Y);
                        // The small tolerance admits only normals at right angles to the movement;
                        // a normal parallel to dir points along the travel and cannot serve as up.
                        if ((Math.Abs(Vector2.Dot(dir, thDirNorm))) < 0.0001f)
                        {
                            up += thDirNorm;
                        }
                    }
                    // A length below one means no perpendicular normal was found, or two opposite
                    // normals cancelled out to zero.
                    if (up.LengthSquared() < 1.0f)
                    {
                        // Only one thread but not in the same dir, so get a perpendicular vector to direction.
                        up = new Vector2(-dir.Y, dir.X);
                    }
                    else
                    {
                        up.Normalize();
                    }
                }
                else
                {
                    // No threads so perpendicular direction.
                    up = new Vector2(-dir.Y, dir.X);               
                }
            }
            Debug.Assert(dir.LengthSquared() > 0.0f, "Something went wrong the direction is now (0, 0)?!");
        }

        /// <summary>
        /// Speed is rebuilt each playing frame from the setup base speed, so a slowdown lasts only
        /// while the canvas reports it at the current position.
        /// </summary>
        private void UpdateSpeed()
        {
            float speedFactor = Canvas.GetSlowdownFactorForPosition(collisionCircleRadius, ActorPos, true);
            this.speed = speedFactor * manager.PlayerSetupInfo.PlayerSpeed;
        }

        /// <summary>
        /// Moves the integer point by the rounded movement, clamped to the canvas, and lets each
        /// thread through the point project that target. A point with no threads keeps its position
        /// and its remainder.
        /// </summary>
        private void AdaptPointToThreads(Vector2 movement)
        {
            if (movement != Vector2.Zero)
            {
                Vector2 originalNextPos = new Vector2(point.pos.X + movement.X, point.pos.Y + movement.Y);
                // Uses rounding, not truncation, so a move of 0.6 advances one unit and 0.4
                // advances none; the dropped part comes back through accumMovement below.
                Point nextPos = new Point((int)Math.Round(originalNextPos.X), (int)Math.Round(originalNextPos.Y));
                ClampPointToCanvasBounds(ref nextPos);

                CanvasPoint finalPoint = point;
                int bestPosChange = -1;
                Thread chosenThread = null;
                // Every thread through the current point is tried, and the one that moves the
                // point farthest (Manhattan distance) wins; at a junction this picks the branch
                // matching the input. bestPosChange starts at -1 so even a zero move picks a thread.
                for (int threadIndex = 0; threadIndex < point.threads.Count; threadIndex++)
                {
                    CanvasPoint candidatePoint = point.threads[threadIndex].AdaptPointToThread(nextPos);
                    int candidatePosChange = Math.Abs(candidatePoint.pos.X - point.pos.X) + Math.Abs(candidatePoint.pos.Y - point.pos.Y);
                    if (candidatePosChange > bestPosChange)
                    {
                        bestPosChange = candidatePosChange;
                        finalPoint = candidatePoint;
                        chosenThread = point.threads[threadIndex];
                    }
                }
                point = finalPoint;

                // Save movement departure and reseting it if it is not necessary anymore.
                // Only when we are in a thread. And only X if horizontal and Y if vertical.

                if (chosenThread != null)
                {
                    // Only the component along the chosen thread is kept. Moving 0.6 right from x
                    // = 10 targets 10.6, which rounds to 11 and leaves -0.4; the next frame 0.6 -
                    // 0.4 = 0.2 rounds to no move and leaves 0.2. A gap over half a unit means the
                    // thread stopped the move, so that remainder is dropped.
                    if (chosenThread.IsHorizontal)
                    {
                        accumMovement.Y = 0.0f;
                        accumMovement.X = originalNextPos.X - point.pos.X;
                        if (Math.Abs(accumMovement.X) > 0.5f)
                            accumMovement.X = 0.0f;
                    }

                    if (chosenThread.IsVertical)
                    {
                        accumMovement.X = 0.0f;
                        accumMovement.Y = originalNextPos.Y - point.pos.Y;
                        if (Math.Abs(accumMovement.Y) > 0.5f)
                            accumMovement.Y = 0.0f;
                    }
                }


            }
        }

        /// <summary>
        /// While the create input is held, the chain is extended, tested against the web and
        /// clamped at the walls. Once it is released, the chain is rewound instead. Facing is
        /// updated in both branches.
        /// </summary>
        private void UpdateNewThreadsActive(float deltaTime)
        {
            // Update everything and see if we need to adapt thread size.
            Vector2 previousPos = ActorPos;
            if (inputs.createNewThread)
            {
                UpdateCreatingNewThread(deltaTime);
                // If only existing thread is the one being created => you are in a thread.
                if (createdThreads.Count == 1 && Canvas.Web.ThreadInWeb(LastThread))
                {
                    // A lone thread lying along the web is a walk, not a drawing, so it is
                    // discarded.
                    createdThreads.Clear();
                }

                // So we check if we intersect the web, if we have just a couple of threads there is collision detection still
                // (we dont allow it to straight up kill you).

                if (CheckIfCreatedThreadIntersectsWeb())
                {
                    // If so we are not creating a new thread anymore.
                    creatingNewThread = false;
                    // End point is the intersection.
                    point.pos = LastThread.EndPoint;
                    // We add the thread to the canvas.
                    Canvas.AddThreads(createdThreads, this);
                    // The canvas now holds these threads, and creatingNewThread is already false,
                    // so the next frame walks again.
                    createdThreads.Clear();

                    // Add feedback for added area.
                    AddNewEventResponse(manager.PlayerSetupInfo.AreaCoveredEventResponse, new GetFreeResponseAssetsDelegate(GetFreeAreaCoveredAssets), character.Transform);

                    PlayerDelegate fillEvent = PlayerFilledSpaceEvent;
                    if (fillEvent != null)
                        fillEvent(this);
                }

                // Collide against the canvas walls (adding the collision radius as necessary) and correct the position if so.

                Vector2 newPlayerPos = ActorPos;
                // CollideAgainstWalls moves newPlayerPos when the collision radius would overlap a
                // wall. The corrected position is kept only if it still shares X or Y with the
                // last thread's start, so that thread stays axis-aligned.
                if (Canvas.CollideAgainstWalls(collisionCircleRadius, previousPos, false, ref newPlayerPos))
                {
                    Thread lastCreatedThread = LastThread;
                    if (lastCreatedThread == null ||
                        (lastCreatedThread.StartPoint.X - newPlayerPos.X != 0 &&
                        lastCreatedThread.StartPoint.Y - newPlayerPos.Y != 0))
                    {
                        // Not aligned with the start of the last thread, so keep the previous position.
                        newPlayerPos = previousPos;
                    }

                    // Truncated, not rounded, to integer canvas coordinates.
                    point.pos = new Point((int)newPlayerPos.X, (int)newPlayerPos.Y);
                    if (lastCreatedThread != null)
                    {
                        //we change the endpoint of the line so that it is in
                        //the correct position when rendering and checking collisions
                        lastCreatedThread.EndPoint = point.pos;
                    }
                }

                UpdateDirAndUp(previousPos, newPlayerPos);
            }
            else
            {
                UpdateGrowThreadsBackwards(deltaTime);
                // No need to check further collisions since in this case we are traversing back already grown threads
                // (and would be a little more time-consuming to check new collisions).
                Vector2 newPlayerPos = ActorPos;
                // The arguments are swapped, so dir points from the new position back to the old
                // one and the character faces along the rewound thread rather than the way it
                // moves.
                UpdateDirAndUp(newPlayerPos, previousPos);
            }
        }

        /// <summary>
        /// One drawing step, which does nothing when there is no direction. A direction different
        /// from the last thread's starts a new linked thread, unless it is a straight reversal or,
        /// for a first thread, fails IsValidInitialDir. The same direction stretches the last
        /// thread. The point is then attached to the newest thread, and the step is undone if that
        /// thread now crosses an earlier one.
        /// </summary>
        private void UpdateCreatingNewThread(float deltaTime)
        {
            if (inputs.direction.X == 0.0f && inputs.direction.Y == 0.0f)
                return;
            CanvasPoint previousPoint = point;

            // Get dir of previous thread if exists.
            Thread previousThread = LastThread;
            // With no chain previousDir is zero, and the direction is non-zero past the early
            // return, so the first step takes the new-thread branch; the else branch therefore
            // always has a previous thread.
            Vector2 previousDir = previousThread != null ?
                new Vector2(previousThread.DirNorm.X, previousThread.DirNorm.Y) :
                Vector2.Zero;
            // Calculate current dir of movement and movement in X & Y.
            Point nextPos = point.pos;

            // Remove accumulated movement.
            if (inputs.direction.X == 0.0f)
                accumMovement.X = 0.0f;

            if (inputs.direction.Y == 0.0f)
                accumMovement.Y = 0.0f;

            if (inputs.direction != previousDir)
            {
                // We have changed dir, create a new thread.
                if (previousThread != null && previousDir.X == 0.0f && previousDir.Y == 0.0f)
                {
                    // If we are changing dir when we just have a thread of size 1. Remove it (corner).
                    createdThreads.Remove(previousThread);
                }

                // A reversal is refused because it would run back over the last thread:
                // previousDir (1, 0) refuses (-1, 0).
                bool validNewThreadDir = inputs.direction != -previousDir &&
                    (createdThreads.Count > 0 || IsValidInitialDir(point, inputs.direction));
                if (validNewThreadDir)
                {
                    Vector2 movement = speed * deltaTime * inputs.direction + accumMovement;

                    Vector2 originalNextPos = new Vector2(point.pos.X + movement.X, point.pos.Y + movement.Y);
                    nextPos = new Point((int)Math.Round(originalNextPos.X), (int)Math.Round(originalNextPos.Y));
                    ClampPointToCanvasBounds(ref nextPos);

                    // The first thread is created only once the step leaves the web, that is, once
                    // nextPos differs from the web point nearest the current position; until then
                    // no chain exists.
                    if (createdThreads.Count > 0 || nextPos != point.canvas.Web.FindClosestPointOnWeb(point.pos))
                    {
                        Thread newThread = new Thread(point.canvas, point.pos, nextPos);

                        if (LastThread != null)
                        {
                            Thread.LinkThreads(LastThread, newThread);
                        }
                        createdThreads.Add(newThread);
                    }
                    // Rounding already keeps the remainder within half a unit; the modulo matters
                    // after clamping. Clamped at a right edge of 100 from 101.3, the remainder 1.3
                    // becomes 0.3, and an exact 0.5 becomes 0.
                    accumMovement = new Vector2((originalNextPos.X - nextPos.X) % 0.5f, (originalNextPos.Y - nextPos.Y) % 0.5f);
                }
            }
            else
            {
                Vector2 movement = speed * deltaTime * inputs.direction + accumMovement;
                Vector2 originalNextPos = new Vector2(point.pos.X + movement.X, point.pos.Y + movement.Y);
                nextPos = new Point((int)Math.Round(originalNextPos.X), (int)Math.Round(originalNextPos.Y));
                ClampPointToCanvasBounds(ref nextPos);
                // The same direction simply stretches the last thread, and the full remainder is
                // carried, including any remainder produced by clamping at a wall.
                previousThread.EndPoint = nextPos;
                accumMovement = new Vector2(originalNextPos.X - nextPos.X, originalNextPos.Y - nextPos.Y);
            }

            point.pos = nextPos;
            if (createdThreads.Count > 0)
            {
                // Only the newest thread is listed at the point, so walking code and the crossing
                // check see the player sitting at the growing end.
                point.threads.Clear();
                point.threads.Add(LastThread);
            }
            else
            {
                point = new CanvasPoint(point.canvas, point.pos);
            }

            // On a self-crossing the whole step is undone: the point returns to where it was and
            // the last thread's end is pulled back to it.
            if (LastThread != null && IsCreatedThreadCrossingItself())
            {
                point = previousPoint;
                LastThread.EndPoint = previousPoint.pos;
                point.threads.Clear();
                point.threads.Add(LastThread);
            } 
        }

        /// <summary>
        /// Shrinks the chain from its end by this frame's rewind distance, removing whole threads
        /// that fit inside it. For example, 6 units of rewind against a last thread of length 4
        /// removes that thread, and the remaining 2 units shorten the one before it. When the chain
        /// is used up, drawing ends at the first thread's start.
        /// </summary>
        private void UpdateGrowThreadsBackwards(float deltaTime)
        {
            // Doesnt make sense if no threads are created. Also ended creating a new tread.
            if (createdThreads.Count == 0)
            {
                creatingNewThread = false;
                point = new CanvasPoint(point.canvas, point.pos);
                return;
            }

            Thread lastThread = LastThread;
            Vector2 u = new Vector2(lastThread.DirNorm.X, lastThread.DirNorm.Y);
            float totalSpeed = speed * PlayerRewindSpeed * deltaTime;
            Vector2 totalDir = -totalSpeed * u + accumMovement;
            float lastThreadLen = lastThread.Length;
            // The length test is re-evaluated after lastThread is replaced, and the null check
            // ends the loop once every thread has been removed.
            while (lastThreadLen <= totalSpeed && lastThread != null)
            {
                point.pos = lastThread.StartPoint;
                totalSpeed -= lastThreadLen;
                createdThreads.Remove(lastThread);
                point.threads.Clear();
                if (createdThreads.Count > 0)
                {
                    lastThread = LastThread;
                    point.threads.Add(lastThread);
                    // Unlinking stops the surviving last thread from pointing at the thread just
                    // removed.
                    lastThread.Next = null;
                    u = new Vector2(lastThread.DirNorm.X, lastThread.DirNorm.Y);
                    totalDir = -totalSpeed * u;
                    // The carried remainder belonged to the removed thread's axis, so it is
                    // dropped when switching to another thread.
                    accumMovement = new Vector2(0.0f, 0.0f);
                    lastThreadLen = lastThread.Length;
                }
                else
                {
                    lastThread = null;
                }
            }
            if (lastThread != null)
            {
                Vector2 posBeforeRound = new Vector2(point.pos.X + totalDir.X, point.pos.Y + totalDir.Y);
                Point newEndPoint = new Point((int)Math.Round(posBeforeRound.X), (int)Math.Round(posBeforeRound.Y));
                lastThread.EndPoint = newEndPoint;
                // The rounding remainder is carried into the next rewind step, as when drawing
                // forward.
                accumMovement = new Vector2(posBeforeRound.X - newEndPoint.X, posBeforeRound.Y - newEndPoint.Y);
                point.pos = newEndPoint;
            }
            else
            {
                creatingNewThread = false;
                point = new CanvasPoint(point.canvas, point.pos);
            }
        }

        /// <summary>
        /// Tests the newest thread against the web and, on a hit, cuts that thread at the
        /// intersection so its end lies on the web.
        /// </summary>
        private bool CheckIfCreatedThreadIntersectsWeb()
        {
            Thread createdThread = LastThread;
            Point newEnd = new Point();
            bool intersected = false;
            

            // Treat as special case when we are just in one thread.
            if (createdThreads.Count == 1)
            {
                // Only way for having just 1 thread intersecting itself is to be at least of length 2
                // so we can ignore the rest if the length is small.
                if (createdThread.Length > 1)
                {
                    // A single thread starts on the web, so the test begins one DirNorm step along
                    // it to keep the start from counting as a hit; with DirNorm (0, 1), a thread
                    // from (10, 5) is tested from (10, 6).
                    Point nextStart = new Point(createdThread.StartPoint.X + createdThread.DirNorm.X, createdThread.StartPoint.Y + createdThread.DirNorm.Y);
                    Thread part = new Thread(createdThread.Canvas, nextStart, createdThread.EndPoint);
                    intersected = createdThread.Canvas.Web.IntersectsWeb(part, out newEnd);
                }
            }
            else
            {
                intersected = Canvas.Web.IntersectsWeb(createdThread, out newEnd);
            }

            // Set this as the final end point.
            if (intersected)
            {
                createdThread.EndPoint = newEnd;
            }
            return intersected;
        }

        /// <summary>
        /// Checks if the given point is inside the canvas and corrects if its not.
        /// </summary>
        /// <param name="pt"></param>
        private void ClampPointToCanvasBounds(ref Point pt)
        {
            Canvas canvas = Canvas;

            // Bounds are inclusive and each axis is clamped on its own, so (-3, 500) on a canvas
            // spanning 0..320 by 0..240 becomes (0, 240).
            if (pt.X < canvas.Left)
                pt.X = canvas.Left;
            else if (pt.X > canvas.Right)
                pt.X = canvas.Right;

            if (pt.Y < canvas.Top)
                pt.Y = canvas.Top;
            else if (pt.Y > canvas.Bottom)
                pt.Y = canvas.Bottom;
        }

        /// <summary>
        /// Refuses a start direction equal to the negated inside normal of any thread through the
        /// point: with an inside normal of (0, 1), starting toward (0, -1) is refused. allowUndoing
        /// skips the test.
        /// </summary>
        private bool IsValidInitialDir(CanvasPoint pt, Vector2 vDir)
        {
            if (allowUndoing)
            {
                return true;
            }

            bool valid = true;
            // Rounding lets a near-unit analog direction still compare equal to the integer
            // normals.
            Point dir = new Point((int)Math.Round(vDir.X), (int)Math.Round(vDir.Y));
            foreach (var th in pt.threads)
            {
                Point threadDir = new Point(-th.InsideDirNorm.X, -th.InsideDirNorm.Y);
                if (dir == threadDir)
                    valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Compares the newest thread with each earlier one except its immediate predecessor, which
        /// is linked to it and shares its start point; the loop stops at the first crossing.
        /// </summary>
        private bool IsCreatedThreadCrossingItself()
        {
            Thread lastCreatedThread = LastThread;
            Point itPoint = new Point();
            bool intersectedItself = false;
            for (int i = 0; !intersectedItself && i < createdThreads.Count - 2; ++i)
            {
                intersectedItself = Thread.Intersect(lastCreatedThread, createdThreads[i], ref itPoint);
            }
            return intersectedItself;
        }
        #endregion

        #region Power Ups

        /// <summary>
        /// Applies the reward for the power-up's type, then raises PlayerAcquiredPowerUpEvent
        /// whatever the type was.
        /// </summary>
        public void StartPowerUpReward(PowerUp powerUp)
        {
            switch (powerUp.PowerUpType)
            {
                case PowerUpType.ScoreMultiplicator:
                    {
                        scoreMultiplier += powerUp.PowerUpScoreMultiplicatorInc;
                    } break;

                case PowerUpType.Time:
                    {
                        // The extra time is handled only by subscribers; with none attached, this
                        // power-up changes nothing here.
                        if (TimeIncreasedEvent != null)
                            TimeIncreasedEvent(this, powerUp.PowerUpExtraTime);
                    } break;

                case PowerUpType.Shield:
                    {
                        shieldActive = true;
                        elapsedShieldTime = 0.0f;
                        // A new shield restarts its timing from zero, replacing any time that
                        // remained.
                        targetShieldTime = powerUp.PowerUpShieldDuration;
                    } break;

                case PowerUpType.SlowDownEnemies:
                    {
                        manager.Canvas.EnemiesManager.StartPowerUp(powerUp);
                    } break;
                case PowerUpType.ExtraLife:
                    {
                        // Goes through LivesLeft, with no upper limit.
                        LivesLeft++;
                    }break;
                default:
                    Debug.Assert(false, "Unknown type of power up!");
                    break;
            }

            PlayerDelegate gainEvent = PlayerAcquiredPowerUpEvent;
            if (gainEvent != null)
                gainEvent(this);
        }

        /// <summary>
        /// Counts shield time each frame; in the last 3 seconds the shield blinks, and at zero the
        /// shield is cleared.
        /// </summary>
        private void UpdatePowerUps(float deltaTime)
        {
            if (shieldActive)
            {
                this.character.RenderShield = true;
                elapsedShieldTime += deltaTime;
                float remaining = targetShieldTime - elapsedShieldTime;
                shieldActive = remaining > 0.0f;
                if (remaining < 3.0f)
                {
                    // Blinks in quarter-second halves: 2.8 remaining gives 2.8 % 0.5 = 0.3, so the
                    // shield is shown; 2.7 gives 0.2, so it is hidden.
                    bool render = (remaining % 0.5f) > 0.25;
                    character.RenderShield = render;
                }
                
                if (!shieldActive)
                {
                    // Times are zeroed on expiry, so the respawn formula and RemainingShieldTime
                    // start again from zero.
                    elapsedShieldTime = 0.0f;
                    targetShieldTime = 0.0f;
                    character.RenderShield = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the character and refreshes speed and the undo permission from the current
        /// setup; input type and collision radius keep their earlier values.
        /// </summary>
        public void UpdatePlayerFromEditor()
        {
            this.character = new Character(Graphics, manager.Content, manager.BatchRender, manager.ParticleSystemManager, manager.PlayerSetupInfo.RenderDesc);
            this.speed = manager.PlayerSetupInfo.PlayerSpeed;
            this.allowUndoing = manager.PlayerSetupInfo.AllowUndoing;
        }

        public void TriggerAreaCoveredEvent()
        {
            // Queues the area effect without changing state or score.
            AddNewEventResponse(manager.PlayerSetupInfo.AreaCoveredEventResponse, new GetFreeResponseAssetsDelegate(GetFreeAreaCoveredAssets), character.Transform);
        }

        public void TriggerRespawnedEvent()
        {
            // Queues the respawn effect without changing state, shield or lives.
            AddNewEventResponse(manager.PlayerSetupInfo.RespawnedEventResponse, new GetFreeResponseAssetsDelegate(GetRespawnResponseAssets), character.Transform);
        }

        #region Input Management

        /// <summary>
        /// direction takes the last pressed key in the order Left, Right, Up, Down, while
        /// movDirection sums all of them. Left with Up gives direction (0, -1) and movDirection
        /// (-1, -1); Left with Right gives direction (1, 0) but no movement.
        /// </summary>
        public void UpdateKeyboard(float deltaTime)
        {
            Debug.Assert(inputType == InputType.Keyboard);

            KeyboardState keyboardState = manager.InputManager.KeyboardState;
            inputs.direction = new Vector2(0, 0);
            inputs.movDirection = new Vector2(0, 0);
            if (keyboardState.IsKeyDown(Keys.Left))
            {
                inputs.direction = new Vector2(-1, 0);
                inputs.movDirection += new Vector2(-1, 0);
            }
            if (keyboardState.IsKeyDown(Keys.Right))
            {
                inputs.direction = new Vector2(1, 0);
                inputs.movDirection += new Vector2(1, 0);
            }
            if (keyboardState.IsKeyDown(Keys.Up))
            {
                inputs.direction = new Vector2(0, -1);
                inputs.movDirection += new Vector2(0, -1);
            }
            if (keyboardState.IsKeyDown(Keys.Down))
            {
                inputs.direction = new Vector2(0, 1);
                inputs.movDirection += new Vector2(0, 1);
            }

            this.inputs.thumbDirection = inputs.movDirection;
            // Holding either Shift key draws, and releasing both rewinds the chain.
            inputs.createNewThread = keyboardState.IsKeyDown(Keys.LeftShift) || keyboardState.IsKeyDown(Keys.RightShift);
        }

        /// <summary>
        /// Y is flipped so that pushing the stick up maps to negative canvas Y, as on the keyboard.
        /// Past 0.5 on either axis, the dominant axis is snapped to a unit step, with ties going to
        /// X: (0.7, 0.3) after flipping becomes (1, 0). Below that, movDirection is zero but
        /// direction keeps the raw analog value.
        /// </summary>
        public void UpdateGamePad(float deltaTime)
        {
            Debug.Assert((int)inputType >= (int)PlayerIndex.One && (int)inputType <= (int)PlayerIndex.Four);
            // The numeric value of inputType is used directly as the PlayerIndex.
            GamePadState state = GamePad.GetState((PlayerIndex)inputType);

            inputs.direction = state.ThumbSticks.Left;
            inputs.direction.Y = -inputs.direction.Y;
            this.inputs.thumbDirection = inputs.direction;
            inputs.createNewThread = state.Buttons.A == ButtonState.Pressed || state.Buttons.RightShoulder == ButtonState.Pressed;
            // If thumbstick in very small dont move anywhere, if more in one direction preferentially move that way.


            if (Math.Abs(inputs.direction.X)  > 0.5f || Math.Abs(inputs.direction.Y) > 0.5f)
            {
                if (Math.Abs(inputs.direction.X) >=  Math.Abs(inputs.direction.Y))
                {
                    inputs.movDirection = new Vector2(Math.Sign(inputs.direction.X), 0.0f);
                    inputs.direction = new Vector2(Math.Sign(inputs.direction.X), 0.0f);
                }
                else
                {
                    inputs.movDirection = new Vector2(0.0f, Math.Sign(inputs.direction.Y));
                    inputs.direction = new Vector2(0.0f, Math.Sign(inputs.direction.Y));
                }
            }
            else
            {
                inputs.movDirection = new Vector2(0, 0);
            }
        }

        #endregion

        #region EventAssets accesors

        protected EventResponseAssets GetFreeAreaCoveredAssets()
        {
            // Takes the oldest set and moves it to the back, so sets are reused in rotation; a
            // fifth overlapping effect clears and reuses the first effect's set.
            EventResponseAssets response = areaCoveredEventAssets[0];
            areaCoveredEventAssets.RemoveAt(0);
            areaCoveredEventAssets.Add(response);
            response.Clear(manager.ParticleSystemManager);
            return response;
        }

        protected EventResponseAssets GetDieResponseAssets()
        {
            // There is a single death set, so a new death effect clears and reuses the one queued
            // before it.
            dieEventAssets.Clear(manager.ParticleSystemManager);
            return dieEventAssets;
        }

        protected EventResponseAssets GetRespawnResponseAssets()
        {
            // There is a single respawn set, so a new respawn effect clears and reuses the one
            // queued before it.
            respawnEventAssets.Clear(manager.ParticleSystemManager);
            return respawnEventAssets;
        }

        #endregion
        public void OnGamePadUpdate(object sender, GamePadEventArgs args) {
            ;
        }
    }
}
