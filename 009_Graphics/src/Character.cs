using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Shared.Graphics;
using Shared.ResourceManagement;
using Shared.Utils;
using System.Diagnostics;

namespace Graphics
{
    public class Character : IBone
    {
        /// <summary>
        /// One recorded pose of the character, with how long ago it was taken.
        /// </summary>
        public struct TrailStamp
        {
            public Matrix transform;
            public float timeSinceTaken;

            public TrailStamp(Matrix trans, float time)
            {
                transform = trans;
                timeSinceTaken = time;
            }

            // Interpolate a trail stamp with the next one
            public static Matrix Interpolate(TrailStamp prev, TrailStamp next, float time)
            {
                // Stamp times count up with age, so prev is the older stamp and has the larger
                // timeSinceTaken; any time at or past it just returns the older pose.
                if (time >= prev.timeSinceTaken)      // after this stamp, its good enough
                    return prev.transform;

                // A time newer than the newer stamp cannot be placed, so the newer pose stands in
                // for it.
                if (time <= next.timeSinceTaken)      // before this stamp, we don't have the correct info so just take the next as an approximation
                    return next.transform;

                // We're in between the two, so we have to interpolate
                float factor = (time - next.timeSinceTaken) / (prev.timeSinceTaken - next.timeSinceTaken);

                // The factor runs from 0 at next to 1 at prev; with next at 0.1, prev at 0.3 and
                // time 0.2 it is 0.5, an even blend. Lerp blends each matrix element, so a blended
                // rotation may carry slight scale or skew.
                Matrix interpTransform = Matrix.Lerp(next.transform, prev.transform, factor);

                return interpTransform;
            }
        }

        #region members

        // XNA Data
        ContentManager content = null;
        GraphicsDevice graphics = null;

        // Src Data
        ParticleSystemManager particleSystemMgr = null;

        // Parts and Trail
        CharacterPart[] parts = null;
        bool useAdditiveAlpha = true;

        // Main info
        Matrix transform;           // Local to World transform
        bool visible = true;
        bool active = true;
        Vector3 velocity;

        // Trail Render Info
        MegaTextureBatch batchRender = null;
        float scale = 1.0f;
        List<CharacterParticleSystem> particleSystems = null;    // Particle Systems

        bool renderTrail = true;
        bool enableTrailRendering = true;     // General var to turn on/off trailing
        /// <summary>
        /// Index 0 is the newest stamp and the highest index the oldest; Update shifts entries
        /// toward the end to keep that order.
        /// </summary>
        TrailStamp[] trailStamps = null;      // Record of where the character has been in the past
        float timeBetweenTrailStamps = 0.01f; // How often to record a new stamp
        int numStampsToRender = 4;            // how many stamps we're going to render
        /// <summary>
        /// The first trail copy is drawn this far back and each next copy one more step back, so 4
        /// copies at 0.1 span 0.1 to 0.4 seconds.
        /// </summary>
        float timeBetweenTrailStampsRender = 0.1f;           // How far ago each stamp is
        BoundingSphere localBoundingCircle; 
        Vector3 initialTrailMask = new Vector3(0.5f, 0.5f, 0.5f); // Color mask to use... (initial in the chain)
        /// <summary>
        /// With a start mask of 0.5 and a factor of 0.7, the copies are drawn at 0.5, 0.35, 0.245
        /// and about 0.17 of the tint.
        /// </summary>
        float trailColorMultiplier = 0.7f;                        // To reduce color intensity per stamp

        float accumTrailStampTime = 0.0f;     // Time since we last recorded a trail stamp

        // Lighting Related
        Color lightingColor;

        // Color, Texture, effect
        Color tint;
        
        // Power Ups Rendering
        bool renderShield = false;
        Texture2D shieldTexture = null;
        Vector2 shieldSize = new Vector2(40, 30);
        VertexPositionColorTexture[] shieldVertices = new VertexPositionColorTexture[4];
        short[] shieldIndices = new short[6];

        #endregion

        /// <summary>
        /// Parts are built in list order and each looks up its parent in Parts while the array is
        /// still filling, so a parent index must point to an earlier part; any other index leaves a
        /// null parent, and a negative or out-of-range index makes the part hang off the character
        /// itself.
        /// </summary>
        public Character(GraphicsDevice graphics, ContentManager content, MegaTextureBatch renderer, ParticleSystemManager partSystemMgr, SyrovioSetupInfo.CharacterRenderDesc desc)
        {
            // Store the source data
            this.content = content;
            this.graphics = graphics;
            this.particleSystemMgr = partSystemMgr;

            // Init core info
            this.transform = Matrix.Identity;

            // Batch Rendering
            batchRender = renderer;

            // Trail init
            SyrovioSetupInfo.CharacterTrailRenderDesc trailDesc = desc.TrailDesc;
            this.renderTrail				   = trailDesc.RenderTrail;
            this.timeBetweenTrailStamps        = trailDesc.TimeBetweenTrailStamps;     
            this.numStampsToRender             = trailDesc.NumTrailStampsRender;         
            this.timeBetweenTrailStampsRender  = trailDesc.TimeBetweenRenderTrailStamps;
            this.initialTrailMask			   = trailDesc.TrailInitialColor;          
            this.trailColorMultiplier          = trailDesc.TrailStampColorFactor;       
            // The recorded stamps must cover the oldest rendered time, about numStampsToRender
            // times timeBetweenTrailStampsRender, or the oldest copies stop at the last stamp's
            // pose.
            this.trailStamps                   = new TrailStamp[trailDesc.NumTrailStampsRecord];

            // Initialize each stamp
            for( int i=0; i < trailStamps.Length; ++i )
                trailStamps[i] = new TrailStamp();

            this.lightingColor = desc.LightingColor;
            this.tint      = desc.Tint;
            this.useAdditiveAlpha = desc.UseAdditiveAlpha;

            // Create the parts
            this.parts = new CharacterPart[desc.Parts.Count];

            for( int i=0; i < parts.Length; ++i )
                this.parts[i] = new CharacterPart( this, desc.Parts[i], partSystemMgr );

            // Create character-level particle systems
            this.particleSystems = new List<CharacterParticleSystem>(desc.ParticleSystems.Count);

            // Systems whose level of detail is above the current graphics detail setting are
            // skipped, so this list can be shorter than the list in the description.
            for (int i = 0; i < desc.ParticleSystems.Count; ++i )
                if( desc.ParticleSystems[i].LevelOfDetail <= (int)GraphicsSettings.GraphicsDetailLevel)
                    this.particleSystems.Add(new CharacterParticleSystem(this, desc.ParticleSystems[i], partSystemMgr));

            // Create the bounding circle
            CalculateBoundingCircle();	// BOund the circle to figure out approximately how large the entire graphic may be

            // Some extra graphics goodies
            InitTrailGraphics();
            InitPowerUpsGraphics();
			
			System.Console.WriteLine("Finished Creating Character!");
        }

        #region public:IBone

        public virtual Matrix LocalTransform
        {
            get { return Matrix.Identity; }
        }

        public virtual Matrix Transform
        {
            get { return this.transform; }
        }

        public virtual Vector3 Pos
        {
            get { return this.transform.Translation; }
        }

        public virtual Vector3 Vel
        {
            get { return this.velocity; }
        }

        #endregion

        #region Publics

        public ContentManager Content
        {
            get { return content; }
        }

        public GraphicsDevice Graphics
        {
            get { return graphics; }
        }

        public ParticleSystemManager ParticleSystemMgr
        {
            get { return particleSystemMgr; }
        }

        public MegaTextureBatch BatchRender
        {
            get { return this.batchRender; }
            set { this.batchRender = value; }
        }

        public CharacterPart[] Parts
        {
            get { return parts; }
        }

        public List<CharacterParticleSystem> ParticleSystems
        {
            get { return this.particleSystems; }
        }

        /// <summary>
        /// Setting this also applies it to every part and to every character-level particle system.
        /// </summary>
        public bool Active
        {
            get { return active; }
            set
            {
                this.active = value;

                foreach (CharacterPart part in parts)
                    if (part != null)
                        part.Active = value;

                foreach (CharacterParticleSystem part in particleSystems)
                    if (part != null)
                        part.ParticleSystem.Active = value;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                this.visible = value;

                foreach (CharacterPart part in parts) 
                    if( part != null )
                        part.Visible = value;

                foreach (CharacterParticleSystem part in particleSystems)
                    if (part != null)
                        part.ParticleSystem.Visible = value;
            }
        }

        public Color LightingColor
        {
            get { return this.lightingColor; }
            set { this.lightingColor = value; }
        }

        public Color Tint
        {
            get { return this.tint; }
            set
            {
                tint = value;

                // Each part copies the new tint only when it follows the character tint.
                foreach (CharacterPart part in this.parts)
                    part.UpdateTint();
 
            }
        }

        public bool RenderShield
        {
            get { return renderShield; }
            set { renderShield = value; }
        }

        public float Scale
        {
            get { return this.scale; }
            set { this.scale = value; }
        }

        public bool EnableTrailRendering
        {
            get { return this.enableTrailRendering; }
            set { this.enableTrailRendering = value; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Builds a circle in local space that holds every part and the full reach of each
        /// tentacle, used to skip drawing off screen. The extents start at zero, so the origin is
        /// always inside the box.
        /// </summary>
        private void CalculateBoundingCircle()
        {
            // Calculate the min and max extents
            Vector3 min = Vector3.Zero;
            Vector3 max = Vector3.Zero;

            // Loop through all of the parts and check the extents of them w.r.t. the center position
            foreach (CharacterPart part in this.Parts)
            {
                // Check for fail
                if (part == null) continue;

                // Check part min/max
                min.X = Math.Min(part.Pos.X - part.Size.Length(), min.X);
                min.Y = Math.Min(part.Pos.Y - part.Size.Length(), min.Y);
                max.X = Math.Max(part.Pos.X + part.Size.Length(), max.X);
                max.Y = Math.Max(part.Pos.Y + part.Size.Length(), max.Y);

                // Now check all tentacles particles, its the whole gradient not just the endpoints!
                foreach (var te in part.Tentacles)
                {
                    // Get max
                    float maxLength = te.Desc.LocalPosition.Length();
                    // Adds up the bone-to-bone distances so a curled tentacle still counts its
                    // full length.
                    for (int i = 1; i < te.Bones.Length; ++i)
                    {
                        maxLength += Vector3.Distance(te.Bones[i].Pos, te.Bones[i - 1].Pos);
                    }

                    // A tentacle with an end sprite reaches further by that sprite's size.
                    if (te.Desc.LastBoneTexture.Filename != "")
                        maxLength += te.Desc.LastBoneSpriteSize.Length();

                    // Check part min/max
                    min.X = Math.Min(part.Pos.X - maxLength, min.X);
                    min.Y = Math.Min(part.Pos.Y - maxLength, min.Y);
                    max.X = Math.Max(part.Pos.X + maxLength, max.X);
                    max.Y = Math.Max(part.Pos.Y + maxLength, max.Y);
                }
            }

            // Now create the bounding circle
            localBoundingCircle = new BoundingSphere(0.5f * (min + max), 0.5f * Vector3.Distance(min, max));

            // Padding for the trail
            if (renderTrail)
                localBoundingCircle.Radius += 32.0f;
        }

        private void InitTrailGraphics()
        {
        }

        private void InitPowerUpsGraphics()
        {
            // Init shield
            try
            {
                shieldTexture = content.Load<Texture2D>(GraphicsSettings.GraphicsDetailCharacterPrefix + "Characters/Player/ShieldBubble");
                // The shield is drawn through the shared batch, which samples from its combined
                // texture.
                batchRender.MegaTexture.AddTexture(shieldTexture);						// Must add it to the map!
            }
            catch (Exception ex)
            {
                // A failed load only turns the shield off; DoRenderShield checks for a null
                // texture.
                Debug.WriteLine("Error loading the shield texture: " + ex.ToString());
                shieldTexture = null;
            }

            // Init shield quad
            shieldVertices[0] = new VertexPositionColorTexture(new Vector3(-0.5f * shieldSize.X, -0.5f * shieldSize.Y, -1f), Color.White, new Vector2(0f, 0f));
            shieldVertices[1] = new VertexPositionColorTexture(new Vector3(0.5f * shieldSize.X, -0.5f * shieldSize.Y, -1f), Color.White, new Vector2(1f, 0f));
            shieldVertices[2] = new VertexPositionColorTexture(new Vector3(-0.5f * shieldSize.X, 0.5f * shieldSize.Y, -1f), Color.White, new Vector2(0f, 1f));
            shieldVertices[3] = new VertexPositionColorTexture(new Vector3(0.5f * shieldSize.X, 0.5f * shieldSize.Y, -1f), Color.White, new Vector2(1f, 1f));

            shieldIndices[0] = 0;
            shieldIndices[1] = 1;
            shieldIndices[2] = 2;
            shieldIndices[3] = 1;
            shieldIndices[4] = 2;
            shieldIndices[5] = 3;
        }

        #endregion

        #region Public Interface

        /// <summary>
        /// Restarts the character without destroying it!
        /// </summary>
        public void Reset()
        {
            // Reset particle systems
            foreach (CharacterParticleSystem system in particleSystems)
                if (system != null)
                    system.Reset(particleSystemMgr);

            foreach (CharacterPart part in parts)
                if (part != null)
                    part.Reset();
        }

        /// <summary>
        /// pos, right and up set the new world pose. The pose before this call becomes the newest
        /// trail stamp.
        /// </summary>
        public void Update(float deltaTime, Vector3 pos, Vector3 right, Vector3 up)
        {
            Matrix oldTrans = this.transform;

            // Handle velocity from movement
            if (deltaTime > 0.0f)
            {
                // Reads Pos before the transform below changes it, so this is the distance moved
                // this frame divided by deltaTime.
                velocity = pos - Pos;
                velocity *= 1.0f / deltaTime;
            }

            // update transform
            transform = Matrix.CreateTranslation(pos);
            right.Normalize();
            up.Normalize();
            transform.Right = right;
            transform.Up = up;
            // Scale is applied first, in local space, before rotation and translation.
            transform = Matrix.CreateScale(scale) * transform;

            // Parts read their parent's Transform, so the character transform is set before the
            // parts update.
            foreach (var part in parts)
                part.Update(deltaTime);

            foreach (CharacterParticleSystem part in particleSystems)
                part.Update(deltaTime);

            // Update trail stamps
            for (int i = 0; i < trailStamps.Length; ++i)
                trailStamps[i].timeSinceTaken += deltaTime;

            // if time since last frame is enough, push all frames forward and reduce timet o render
            accumTrailStampTime += deltaTime;

            // When a stamp is taken, its stored time is the accumulated time since the last one,
            // not zero. This matches roughly how old the previous pose is.
            if (accumTrailStampTime > timeBetweenTrailStamps)
            {
                // Push forward
                for (int i = trailStamps.Length-1; i >= 1; --i)
                    trailStamps[i] = trailStamps[i-1];

                // Save the previous position as the latest stamp
                trailStamps[0] = new TrailStamp(oldTrans, accumTrailStampTime);
               
                // reset time
                accumTrailStampTime = 0.0f;
            }       
        }

        public void Render(float deltaTime, BaseCamera camera)
        {
            // The part, trail and shield draws are all skipped when hidden or when the bounding
            // circle is off screen.
            if (!this.visible || !IsVisible(camera))            // quick out to make sure we're visible
                return;

            // Live parts are drawn before the trail copies and the shield, so the batch gets them
            // in that order.
            foreach (CharacterPart part in parts)
                part.Render(deltaTime);

            // Render the trail
            if (renderTrail && enableTrailRendering)
            {
                // Older stamps get a decaying color mask
                Vector3 mask = initialTrailMask;
                float time = timeBetweenTrailStampsRender;

                for (int i = 0; i < numStampsToRender; ++i)
                {
                    // Render with mask
                    RenderTrailStamp(time, mask);

                    // Update
                    time += timeBetweenTrailStampsRender;
                    mask *= trailColorMultiplier;
                }
            }

            // Render Shield!
            if (renderShield)
                DoRenderShield();
        }

        public void DebugRender(DrawHelper drawer)
        {
            // Draw the center of the bounding circle
            Vector3 worldCenter = Vector3.Transform(this.localBoundingCircle.Center, this.transform);
            drawer.DrawCircle(worldCenter, Vector3.UnitZ, this.localBoundingCircle.Radius, 10, Color.White);

            foreach (CharacterPart part in parts)
                part.DebugRender(drawer);

            // Render all the particle systems
            foreach (CharacterParticleSystem part in particleSystems)
                part.DebugRender(drawer);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Draws all parts again at the pose from timeAgo seconds back, tinted by mask.
        /// </summary>
        private void RenderTrailStamp(float timeAgo, Vector3 mask)
        {
            // Figure out the two closest trail stamps in between
            int found = 1;
            // Finds the first stamp older than timeAgo, starting at 1 so found-1 is always valid.
            // It stops at the last index, so older times fall back to the oldest pose.
            for (; found < trailStamps.Length - 1; ++found)
                if (trailStamps[found].timeSinceTaken > timeAgo)
                    break;

            // Interpolate between the two to get the exact transform
            Matrix interpTrans = TrailStamp.Interpolate(trailStamps[found], trailStamps[found - 1], timeAgo);

            // Figure out relative transform offset
            Matrix localOffset = Matrix.Invert(transform) * interpTrans;

            // Render each part
            foreach( CharacterPart part in parts )
                part.Render(localOffset, mask);
        }

        /// <summary>
        /// Cameras other than AlviTraCamera are not tested, so the character is always drawn for
        /// them.
        /// </summary>
        private bool IsVisible(BaseCamera camera)
        {
            AlviTraCamera cam = camera as AlviTraCamera;
            if (cam == null)
                return true;

            float rad = this.localBoundingCircle.Radius;
            Vector3 worldCenter = Vector3.Transform(this.localBoundingCircle.Center, this.transform);
            // Despite the names, upper is the smaller bound and lower the larger. The view
            // rectangle is widened by the radius on every side, so the center is tested against
            // it.
            float upper_x = cam.Center.X - 0.5f * cam.Width  - rad;
            float lower_x = cam.Center.X + 0.5f * cam.Width  + rad;
            float upper_y = cam.Center.Y - 0.5f * cam.Height - rad;
            float lower_y = cam.Center.Y + 0.5f * cam.Height + rad;

            return (worldCenter.X >= upper_x && worldCenter.X <= lower_x &&
                    worldCenter.Y >= upper_y && worldCenter.Y <= lower_y);
        }

        #endregion

        #region Rendering

        private void DoRenderShield()
        {
            if (shieldTexture != null)
            {
                // The bubble is shifted 5 units along local -X before the character transform is
                // applied.
                Matrix move = Matrix.CreateTranslation(new Vector3(-5.0f, 0.0f, 0.0f));

                batchRender.Texture = shieldTexture;
                batchRender.World = move * transform;
                batchRender.DiffuseColor = new Vector3(1.0f, 1.0f, 1.0f);
                batchRender.DrawIndexedListTriangles(shieldVertices, 0, 4, shieldIndices, 0, 2);
            }
        }

        #endregion
    }
}
