using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Shared.Graphics;
using Shared.ResourceManagement;
using Shared.Utils;

using ColorXNA = Microsoft.Xna.Framework.Color;
using MatXNA = Microsoft.Xna.Framework.Matrix;

namespace Graphics
{
    public class CharacterPart : IBone
    {
        #region members

        // Source data
        protected Character character;
        protected IBone parent;

        // Orientation data
        protected MatXNA localTransform;
        /// <summary>
        /// A fixed part is placed rigidly from its parent each frame; otherwise a spring pulls it
        /// toward that place.
        /// </summary>
        protected bool isFixed;                 // Quicker to check this way, and don't have to look at the vels to determine if moving!
        protected float maxDistanceOffset;
        protected float maxAngleOffset;
        protected float springK;
        protected bool animateOrientation;		// Allows disabling the animation of the real orientation while keeping the position animation

        // Core Data
        protected Texture2D texture;

        // Geometry
        protected Vector2 size;                 // In Units, so we need a max size on the vertex shader to multiply (a*u)*m
        /// <summary>
        /// Four corners of a quad centered on the origin, size.X wide and size.Y high.
        /// </summary>
        protected VertexPositionColorTexture[] vertices;    // 2 Triangle Strip
        protected short[] indices;

        // Color
        protected Color tint;
        protected bool useCharacterTint = true;

        // Particle Systems!
        protected List<CharacterParticleSystem> particleSystems;

        // Animation
        protected CharacterPartAnimation animation;

        // Tentacles
        protected CharacterTentacle[] tentacles;

        // State
        protected MatXNA transform;
        protected Vector3 velocity;

        protected bool active = true;
        protected bool visible = true;

        #endregion

        public CharacterPart(Character character, SyrovioSetupInfo.CharacterRenderPartDesc desc, ParticleSystemManager partSystemMgr)
        {
            this.character = character;

            // Geom setup
            this.size = desc.Size;

            // Color Setup
            useCharacterTint = desc.UseTintFromParent;
            this.tint = desc.Tint;

            // Hierarchy!
            SetUpHierarchy(desc);

            // Load texture and setup all dim stuff
            LoadTexture(desc.TextureFilename);
            InitGraphics(desc, partSystemMgr);

            // Create Tentacles
            CreateTentacles(desc);
        }

        #region Publics

        public virtual MatXNA LocalTransform
        {
            get { return localTransform; }
        }

        public Vector2 Size
        {
            get { return size; }
        }

        public virtual MatXNA Transform
        {
            get { return transform; }
        }

        public virtual Vector3 Vel
        {
            get { return velocity; }
        }

        public virtual bool IsFixed
        {
            get { return isFixed; }
        }

        public virtual Vector3 Pos
        {
            get { return transform.Translation; }
            protected set { transform.Translation = value; }
        }

        public float MaxDistanceOffset
        {
            get { return maxDistanceOffset; }
        }

        public float MaxAngleOffset
        {
            get { return maxAngleOffset; }
        }

        public float SpringK
        {
            get { return springK; }
        }

        public bool UseCharacterTint
        {
            get { return useCharacterTint; }
        }

        public Color Tint
        {
            get { return tint; }
        }

        public Texture2D Texture
        {
            get { return texture; }
        }

        public CharacterPartAnimation Animation
        {
            get { return animation; }
        }

        public bool Active
        {
            get { return this.active; }
            set
            {
                this.active = value;

                foreach (CharacterParticleSystem part in particleSystems)
                    part.ParticleSystem.Active = value;
            }
        }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                this.visible = value;

                foreach (CharacterParticleSystem part in particleSystems)
                    part.ParticleSystem.Visible = value;
            }
        }

        public CharacterTentacle[] Tentacles
        {
            get { return tentacles; }
        }

        #endregion

        #region Initialization

        protected void LoadTexture(String filename)
        {
            // See if the prefix exists
            filename = GraphicsSettings.GraphicsDetailCharacterPrefix + filename;

            // Load Texture 2D
            this.texture = null;

            // Attempt to load from resource manager
            if (TexturesManager.Instance != null)
                this.texture = TexturesManager.Instance[filename];

            // Load it manually if not found
            if (this.texture == null)
            {
                try
                {
                    texture = character.Content.Load<Texture2D>(filename);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.Assert(texture != null, "Error! The texture " + filename + " couldn't be found!");
                    Log.WriteLine(e.ToString());
                }
            }

            // Add texture to the mega map
            if( this.texture != null )
                character.BatchRender.MegaTexture.AddTexture(this.texture);
        }

        protected void SetUpHierarchy(SyrovioSetupInfo.CharacterRenderPartDesc desc)
        {
            // If no parent, then just have it be myself (fixed bone, i.e. the root bone)
            this.parent = (desc.ParentBoneIndex >= 0 && desc.ParentBoneIndex < character.Parts.Length) ?
                            (character.Parts[desc.ParentBoneIndex] as IBone) :
                            (character as IBone);
            System.Diagnostics.Debug.Assert(parent != null, "We have a part that's null?!");

            // Set up the local transform
            float angle = MathHelper.ToRadians(desc.LocalRotation);
            this.localTransform = MatXNA.CreateRotationZ(angle);
            this.localTransform.Translation = desc.Offset;

            // Set the inital transform
            this.transform = localTransform * parent.Transform;

            // Do we calculate updates via our parent's transform or do we calculate our animations independently?
            this.isFixed = desc.FixedPosition;

            // Angle and position allowances!
            this.maxDistanceOffset = desc.MaxDistanceOffset;
            // The description gives this in degrees; it is kept in radians.
            this.maxAngleOffset = MathHelper.ToRadians(desc.MaxAngleOffset);
            this.springK = desc.BoneSpringK;
            this.animateOrientation = desc.AnimateOrientation;
        }

        protected void InitGraphics(SyrovioSetupInfo.CharacterRenderPartDesc desc, ParticleSystemManager partSystemMgr)
        {
            // Init vertices!
            this.vertices = new VertexPositionColorTexture[4];
            this.vertices[0] = new VertexPositionColorTexture(new Vector3(-0.5f * size.X, -0.5f * size.Y, 0f), Color.White, new Vector2(0f, 0f));
            this.vertices[1] = new VertexPositionColorTexture(new Vector3(0.5f * size.X, -0.5f * size.Y, 0f), Color.White, new Vector2(1f, 0f));
            this.vertices[2] = new VertexPositionColorTexture(new Vector3(-0.5f * size.X, 0.5f * size.Y, 0f), Color.White, new Vector2(0f, 1f));
            this.vertices[3] = new VertexPositionColorTexture(new Vector3(0.5f * size.X, 0.5f * size.Y, 0f), Color.White, new Vector2(1f, 1f));

            // Init Indices
            this.indices = new short[6];
            this.indices[0] = 0;
            this.indices[1] = 1;
            this.indices[2] = 2;
            this.indices[3] = 1;
            // The second triangle is 1,3,2 here, while the shield uses 1,2,3, so the two quads
            // wind differently.
            this.indices[4] = 3;
            this.indices[5] = 2;

            // Create animation
            this.animation = CharacterPartAnimation.CreateAnimation(desc.AnimationDesc, this);

            // Create particle systems!
            this.particleSystems = new List<CharacterParticleSystem>(desc.ParticleSystems.Count);

            for (int i = 0; i < desc.ParticleSystems.Count; ++i)
                if (desc.ParticleSystems[i].LevelOfDetail <= (int)GraphicsSettings.GraphicsDetailLevel)
                    this.particleSystems.Add(new CharacterParticleSystem(this, desc.ParticleSystems[i], partSystemMgr));
        }

        protected void CreateTentacles(SyrovioSetupInfo.CharacterRenderPartDesc desc)
        {
            this.tentacles = new CharacterTentacle[desc.Tentacles.Count];

            for (int i = 0; i < desc.Tentacles.Count; ++i)
            {
                // Each tentacle's tint is set here once; later changes reach it only through
                // UpdateTint.
                this.tentacles[i] = new CharacterTentacle(desc.Tentacles[i], this, character.Graphics, character.Content, character.BatchRender.MegaTexture);

                // Not needed, but here it is:
                if (this.useCharacterTint)
                    this.tentacles[i].TintColor = character.Tint;
                else
                    this.tentacles[i].TintColor = this.tint;
            }
        }

        #endregion

        #region Public Interface

        /// <summary>
        /// Restarts the character part and all sub-parts without destroying them!
        /// </summary>
        public void Reset()
        {
            // Reset particle systems
            foreach (CharacterParticleSystem system in particleSystems)
                system.Reset(character.ParticleSystemMgr);

            // Reset animation
            animation.Reset();
        }

        public void Update(float deltaTime)
        {
            // Save position for speed
            Vector3 oldPos = Pos;

            // Update transform
            if (this.isFixed)
            { // if fixed, then just calculate positions in place w.r.t. parent (i.e a hierarchy), don't allow actual bone-animation
                this.transform = this.localTransform * this.parent.Transform;
            }
            else
            { // Update position and orientation w.r.t. to parent, but allow for an animatable local offset
                UpdateAnimatedHierarchy(deltaTime);
            }

            // Update animation before we flatten the matrix so that it is on top of the core transform
            // local transform = local offset, parent transform = rooted offset
            animation.Update(deltaTime);
            // The animation transform is applied in local space, before the hierarchy transform.
            transform = animation.AnimTransform * transform;

            // Calculate speed
            if (deltaTime > 0.0001f)
            {
                velocity = Pos - oldPos;
                velocity *= (1.0f / deltaTime);
            }

            //Update particle systems
            if (particleSystems != null)
                foreach (CharacterParticleSystem system in this.particleSystems)
                    system.Update(deltaTime);

            // Update tentacles
            foreach (CharacterTentacle tent in tentacles)
                tent.Update(deltaTime);
        }

        /// <summary>
        /// Draws the part at its current transform, then its tentacles. The trail overload below
        /// draws no tentacles.
        /// </summary>
        public void Render(float deltaTime)
        {
            if (texture != null)
            {
                // Prepare character color and blending information
                Vector3 colorMul = useCharacterTint ? character.Tint.ToVector3() : tint.ToVector3();

                // Draw character
                character.BatchRender.World = transform;
                character.BatchRender.Texture = texture;
                character.BatchRender.DiffuseColor = colorMul;
                character.BatchRender.DrawIndexedListTriangles(vertices, 0, 4, indices, 0, 2);
            }

            // Render tentacles
            foreach (CharacterTentacle tent in tentacles)
                tent.Render(character.BatchRender);
        }

        // Used for trail rendering
        public void Render(MatXNA offsetTrans, Vector3 colorMask)
        {
            if (texture != null)
            {
                // Prepare character color and blending information
                Vector3 colorMul = useCharacterTint ? character.Tint.ToVector3() : tint.ToVector3();
                colorMul.X *= colorMask.X;
                colorMul.Y *= colorMask.Y;
                colorMul.Z *= colorMask.Z;
                
                // Draw character
                character.BatchRender.World = transform * offsetTrans;
                character.BatchRender.Texture = texture;
                character.BatchRender.DiffuseColor = colorMul;
                character.BatchRender.DrawIndexedListTriangles(vertices, 0, 4, indices, 0, 2);
            }
        }

        public void DebugRender(DrawHelper drawer)
        {
            drawer.DrawLine(Pos, parent.Pos, ColorXNA.Yellow);

            foreach (CharacterTentacle t in tentacles)
                t.DebugRender(drawer);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A spring moves the part toward where its parent puts it, then limits its distance and
        /// angle from the parent.
        /// </summary>
        protected void UpdateAnimatedHierarchy(float deltaTime)
        {
            // Transform from local to parent spaces for the local transform
            MatXNA boneTransform = localTransform * parent.Transform;

            // Note the vector from current pos to next transform pos
            // We use a target velocity vector
            Vector3 toTargetPosVel = boneTransform.Translation - Pos;

            // Convert to acceleration: F = k x
            Vector3 newPos = Pos + springK * toTargetPosVel * deltaTime;

            // Implement max offset from local space!
            Vector3 fromParentToMe = newPos - parent.Pos;
            // When newPos lands on the parent position, this is a zero vector and normalizing it
            // gives NaN.
            Vector3 dir = Vector3.Normalize(fromParentToMe);
            float len = fromParentToMe.Length();
            // With a rest length of 20 and an offset of 5, the distance stays in 15 to 25.
            len = MathHelper.Clamp(len, localTransform.Translation.Length() - maxDistanceOffset, localTransform.Translation.Length() + maxDistanceOffset);

            // Test angle range [-beta,beta] off boneTransform.Translation - parent.Pos
            Vector3 naturalDir = Vector3.Normalize(boneTransform.Translation - parent.Pos);
            float dot = Vector3.Dot(naturalDir, dir);
            // The Z of the cross product with the dot gives a signed angle in the XY plane; Atan2
            // of the two returns -pi to pi.
            float det = Vector3.Cross(naturalDir, dir).Z;
            float angle = (float)Math.Atan2(det, dot);
            if (angle < -maxAngleOffset || angle > maxAngleOffset)
            {
                angle = MathHelper.Clamp(angle, -maxAngleOffset, maxAngleOffset);
                MatXNA rot = MatXNA.CreateRotationZ(angle);
                dir = Vector3.TransformNormal(naturalDir, rot);
            }

            // Recalculate newPos
            newPos = parent.Pos + len * dir;

            // Now update animation position (and orientation!)
            this.transform = boneTransform;

            if (animateOrientation)
            {
                // Rotates the bone by the angle it swung from its rest direction, after any
                // clamping.
                MatXNA rot = MatXNA.CreateRotationZ(angle);
                this.transform = rot * boneTransform;
            }

            this.transform.Translation = newPos;
        }

        #endregion

        #region Shared (fwd) Public Interface

        /// <summary>
        /// Only parts that follow the character tint copy it and pass it on to their tentacles.
        /// </summary>
        public void UpdateTint()
        {
            if (this.useCharacterTint)
            {
                this.tint = character.Tint;

                foreach (CharacterTentacle tent in this.tentacles)
                    tent.TintColor = tint;
            }
        }

        #endregion
    }
}
