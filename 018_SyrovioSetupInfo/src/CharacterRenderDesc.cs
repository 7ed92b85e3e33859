/*
 * Defines the editable settings for how a character looks and reacts: textured parts in a
 * parent-indexed hierarchy, part animations, tentacles, trails, particle and wave systems, and
 * per-event responses that combine a canvas force, particles and a sound. Each descriptor is a
 * plain class whose constructor fills in defaults and whose auto-properties carry Category and
 * Description attributes for a property-grid editor. CharacterRenderDescConverter lets nested
 * descriptors expand inline in that editor. ParticleSystemNameConverter turns a particle system
 * name into a drop-down filled from ParticleSystemDescManager at edit time. None of the classes
 * here draws anything; they only hold values for other code to read.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using Shared.ResourceManagement;
using Shared.Particles;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SyrovioSetupInfo
{
    /// <summary>
    /// Holds one positional sound: a file, a volume and two radii. The defaults put the full-volume
    /// radius (25) well inside the silent radius (250). The setters store values as given, with no
    /// range or ordering check, so the [0..1] volume range exists only in the description text.
    /// </summary>
    [TypeConverter(typeof(CharacterRenderDescConverter))]
    [Description("Sound Effect Descriptor")]
    public class SoundFXDesc
    {   
        public SoundFXDesc()
        {
            // The filename object is created here so that a freshly built descriptor has a
            // non-null filename for the grid to expand.
            SoundFilename = new SoundFXFilename();
            Volume = 1.0f;
            RadiusForMaxVolume = 25.0f;
            RadiusForNoSound = 250.0f;
        }

        [Description("The sound effect filename. If set to \"\" it means that no sound will be played")]
        [Category("Sound")]
        public SoundFXFilename SoundFilename
        {
            get;
            set;
        }

        [Category("Sound")]
        [Description("The volume of the sound effect, in the range [0..1]")]
        public float Volume
        {
            get;
            set;
        }

        [Description("The radius wherein the sound is played at maximum volume")]
        [Category("Sound")]
        public float RadiusForMaxVolume
        {
            get;
            set;
        }
        [Category("Sound")]
        [Description("The radius where the sound will no longer be played")]
        public float RadiusForNoSound
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Names one wave system and gives it an RGBA tint, with defaults of an empty name and opaque
    /// white (1,1,1,1). It has no TypeConverter attribute, so the grid does not route it through
    /// CharacterRenderDescConverter.
    /// </summary>
    public class CharacterWaveSystemDesc
    {   
        public CharacterWaveSystemDesc()
        {
            WaveSystemName = "";
            Tint = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        }

        public string WaveSystemName
        {
            get;
            set;
        }

        public Vector4 Tint
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Describes the reaction to one character event: a canvas force, lists of particle and wave
    /// systems, and a sound. The constructor pairs a force of 750 with radii of 60 and 40 and a
    /// duration of 0.25, and enables both canvas-force flags.
    /// </summary>
    [TypeConverter(typeof(CharacterRenderDescConverter))]
    [Description("Graphical Response to a Character Event")]
    public class CharacterEventResponseDesc
    {   
        public CharacterEventResponseDesc()
        {
            UseDefaultCanvasForceReaction = true;
            
            ApplyCanvasForce = true;
            InitialForce = 750.0f;
            InitialRadius = 60.0f;
            FinalRadius = 40.0f;
            Duration = 0.25f;

            // ParticleSystems and SoundFX are created here, but WaveSystems is not assigned, so on
            // a new instance it is null until something sets it.
            ParticleSystems = new List<CharacterParticleSystemDesc>();

            SoundFX = new SoundFXDesc();
        }

        [Description("Whether to use the default canvas force reaction for the given event (which is basically a default force applied at the point it happened)")]
        [Category("CanvasForce")]
        public bool UseDefaultCanvasForceReaction
        {
            get;
            set;
        }

        [Category("CanvasForce")]
        [Description("Whether to apply a canvas force at all")]
        public bool ApplyCanvasForce
        {
            get;
            set;
        }

        [Category("CanvasForce")]
        [Description("The initial force")]
        public float InitialForce
        {
            get;
            set;
        }

        [Description("The initial radius")]
        [Category("CanvasForce")]
        public float InitialRadius
        {
            get;
            set;
        }

        [Category("CanvasForce")]
        [Description("The final radius")] 
        public float FinalRadius
        {
            get;
            set;
        }

        [Category("CanvasForce")]
        [Description("The duration of the force")] 
        public float Duration
        {
            get;
            set;
        }

        [Category("Particles")]
        [Description("The list of particle systems used on the event")]
        public List<CharacterParticleSystemDesc> ParticleSystems
        {
            get;
            set;
        }

        [Category("Wave Systems")]
        [Description("The list of wave systems used on the event")]
        public List<CharacterWaveSystemDesc> WaveSystems
        {
            get;
            set;
        }

        [Description("The sound effect to play when the event triggers")]
        [Category("Sound")]
        public SoundFXDesc SoundFX
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Expandable converter that the descriptor classes name in their TypeConverter attributes.
    /// Through it, a nested descriptor shows in the property grid as a collapsible group of its own
    /// properties rather than as a single opaque value.
    /// </summary>
    public class CharacterRenderDescConverter : ExpandableObjectConverter
    {
        public CharacterRenderDescConverter()
        {
        }

        /// <summary>
        /// Reports support for exactly six descriptor types and passes every other destination type
        /// to ExpandableObjectConverter's own answer.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if(destinationType == typeof(CharacterRenderDesc) || 
               destinationType == typeof(CharacterRenderPartDesc) || 
               destinationType == typeof(CharacterParticleSystemDesc) || 
               destinationType == typeof(CharacterPartAnimationDesc) ||
               destinationType == typeof(CharacterEventResponseDesc) || 
               destinationType == typeof(SoundFXDesc))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }
    }

    /// <summary>
    /// Trail settings that give separate stamp intervals and counts for recording and for
    /// rendering. With the defaults the record fields give 15 × 0.015 = 0.225 and the render fields
    /// give 4 × 0.05 = 0.2. The colours start at 0.4 per channel with a colour factor of 0.65.
    /// </summary>
    [TypeConverter(typeof(CharacterRenderDescConverter))]
    [Description("Character Trail Render Descriptor")]
    public class CharacterTrailRenderDesc
    {   
        public CharacterTrailRenderDesc()
        {
            RenderTrail = true; 
            TimeBetweenTrailStamps = 0.015f;
            NumTrailStampsRender = 4;
            TimeBetweenRenderTrailStamps = 0.05f;
            NumTrailStampsRecord = 15;
            TrailInitialColor = new Vector3(0.4f, 0.4f, 0.4f);
            TrailStampColorFactor = 0.65f;
        }

        public bool RenderTrail
        {
            get;
            set;
        }

        public float TimeBetweenTrailStamps
        {
            get;
            set;
        }

        public int NumTrailStampsRecord
        {
            get;
            set;
        }

        public float TimeBetweenRenderTrailStamps
        {
            get;
            set;
        }

        public int NumTrailStampsRender
        {
            get;
            set;
        }

        public Vector3 TrailInitialColor
        {
            get;
            set;
        }

        public float TrailStampColorFactor
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Top-level descriptor for a character's appearance, owning the part list, the character-wide
    /// particle systems, the lighting colour, the tint and the trail settings. The constructor
    /// creates every list and nested object, so a new instance has empty collections rather than
    /// nulls.
    /// </summary>
    [TypeConverter(typeof(CharacterRenderDescConverter))]
    [Description("Character Render Descriptor")]
    public class CharacterRenderDesc
    {        
        public CharacterRenderDesc()
        {
            UseAdditiveAlpha = true;

            Parts = new List<CharacterRenderPartDesc>();
            ParticleSystems = new List<CharacterParticleSystemDesc>();

            LightingColor = Color.White;

            Tint = Color.White;

            TrailDesc = new CharacterTrailRenderDesc();
        }

        public bool UseAdditiveAlpha
        {
            get;
            set;
        }

        public List<CharacterRenderPartDesc> Parts
        {
            get;
            set;
        }

        public List<CharacterParticleSystemDesc> ParticleSystems
        {
            get;
            set;
        }

        public Color LightingColor
        {
            get;
            set;
        }

        public Color Tint
        {
            get;
            set;
        }

        public CharacterTrailRenderDesc TrailDesc
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Supplies the drop-down list for CharacterParticleSystemDesc.ParticleSystemName. The grid
    /// first checks GetStandardValuesSupported and then fetches the entries from GetStandardValues.
    /// GetStandardValuesExclusive then limits the field to those entries.
    /// </summary>
    public class ParticleSystemNameConverter : StringConverter
    {
        public ParticleSystemNameConverter()
        {
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // If the particle manager has not been created yet, the list holds only the blank
            // entry, so no system name can be picked.
            if (ParticleSystemDescManager.Instance == null)
            {
                return new TypeConverter.StandardValuesCollection(
                    new string[] {""});
            }

            // The capacity is the manager's count plus one for the blank entry. The result is the
            // blank entry followed by each name in the manager's enumeration order, duplicates
            // included; for example, three loaded systems give four entries.
            List<string> particlesystemsnames = new List<string>(ParticleSystemDescManager.Instance.NumParticleSystems + 1);

            particlesystemsnames.Add(""); // blank one in case they just dont want a PS

            foreach (ParticleSystemDesc desc in ParticleSystemDescManager.Instance.ParticleSystems)
            {
                particlesystemsnames.Add(desc.Name);
            }

            return new TypeConverter.StandardValuesCollection(particlesystemsnames);
        }

        // prevent users from entering their own new descriptions:
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Because the blank entry is always first, restricting input to these values still
            // lets a user clear the selection.
            return true;
        }
    }

    /// <summary>
    /// One particle system hung off the character, a part or an event, all three of which keep
    /// lists of these. It is placed by an offset and an XY rotation in degrees. The defaults are no
    /// system name, a white tint, detail level 0, zero offset and rotation, attached to the parent,
    /// and not using the character's velocity. It carries no converter attribute of its own,
    /// although CharacterRenderDescConverter lists it.
    /// </summary>
    public class CharacterParticleSystemDesc
    {   
        public CharacterParticleSystemDesc()
        {
            ParticleSystemName = "";
            Tint = Color.White;
            LevelOfDetail = 0;
            
            Offset = new Vector3(0,0,0);
            Rotation = 0;
            AttachToPlayer = true;

            UseCharacterVelocity = false;
        }

        /// <summary>
        /// The TypeConverter attribute on this property makes the grid show the manager-backed
        /// drop-down instead of a free text box.
        /// </summary>
        [Description("The name of the particle system used")]
        [TypeConverter(typeof(ParticleSystemNameConverter))]
        [Category("Render")]
        public string ParticleSystemName
        {
            get;
            set;
        }

        [Description("The color to use for tinting the particles")]
        [Category("Render")]
        public Color Tint
        {
            get;
            set;
        }

        [Description("The level of detail of this particle system. That may be used for different purposes, but in general a high level of detail means that it won't be rendered in some machines. In AlviTra 0 is Low, 1 Medium and 2 High, any other number doesn't make any sense")]
        [Category("Render")]
        public int LevelOfDetail
        {
            get;
            set;
        }


        [Description("The local translation relative to the parent")]
        [Category("Position")]
        public Vector3 Offset
        {
            get;
            set;
        }

        [Description("The local rotation relative to the parent in the plane XY (in degrees)")]
        [Category("Position")]
        public float Rotation
        {
            get;
            set;
        }

        [Description("Whether to keep the system attached to the parent or just stay where it started")]
        [Category("Position")]
        public bool AttachToPlayer
        {
            get;
            set;
        }

        [Description("Whether to use the character's velocity in the emitter or not (very useful for particle systems attached to something)")]
        [Category("Position")]
        public bool UseCharacterVelocity
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Per-part animation parameters, where AnimationType picks which group of settings applies; it
    /// starts as None. With the defaults, a constant rotation of 90 degrees per second turns a full
    /// circle in 4 seconds. The sine oscillation reaches 15 degrees over a 2-second period about
    /// the X axis.
    /// </summary>
    [TypeConverter(typeof(CharacterRenderDescConverter))]
    [Description("Character Part Animation Descriptor")]
    public class CharacterPartAnimationDesc
    {   
        public CharacterPartAnimationDesc()
        {
            AnimationType = CharacterPartAnimationType.None;
            ConstantRotationFrequency = 90;
            SinOscilationMaxAngle = 15;
            SinOscilationPeriod = 2;
            SinOscilationAxis = new Vector3(1,0,0);
        }

        [Description("The type of animation to use for this part")]
        [Category("General")]
        public CharacterPartAnimationType AnimationType
        {
            get;
            set;
        }

        // Constant Rotation:
        [Description("The frequency: how many degrees are rotated each second")]
        [Category("Constant Rotation")]
        public float ConstantRotationFrequency
        {
            get;
            set;
        }

        // Sin Oscilation:
        [Description("The maximum angle to oscilate (in degrees)")]
        [Category("Sin Oscilation")]
        public float SinOscilationMaxAngle
        {
            get;
            set;
        }

        [Description("The period (in seconds) for a whole oscilation (center-left-right-center)")]
        [Category("Sin Oscilation")]
        public float SinOscilationPeriod
        {
            get;
            set;
        }

        [Description("The axis around which the oscilation happens")]
        [Category("Sin Oscilation")]
        public Vector3 SinOscilationAxis
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Describes a tentacle grown from a part as a chain of bones. By default it has 5 bones
    /// starting at the parent's origin and heading along (0,-1,0), spaced a constant 5 apart, which
    /// gives 4 gaps of 5, or 20 units, from the first bone to the last. The width tapers from 3 to
    /// 1, and the last-bone sprite is 16 × 16. Like the wave-system descriptor, it has no
    /// TypeConverter attribute.
    /// </summary>
    public class CharacterTentacleDesc
    {
        public CharacterTentacleDesc()
        {
            LocalPosition = new Vector3(0, 0, 0);
            InitialDirection = new Vector3(0, -1, 0);
            MaxTentacleVelDamping = 0.5f;
            NumBones = 5;
            BoneDistance = 5f;
            UseConstantDistance = true;

            RenderAsSpline = true;
            InitialWidth = 3;
            FinalWidth = 1;
            LastBoneSpriteSize = new Vector2(16, 16);

            // TextureFilename is built from a string through an explicit conversion defined on
            // that type, and both textures are set from the same literal.
            Texture = (TextureFilename)"";
            LastBoneTexture = (TextureFilename)"";
        }

        // Position:
        [Category("Position")]
        [Description("The local position based on the parent bone")]
        public Vector3 LocalPosition
        {
            get;
            set;
        }

        [Category("Position")]
        [Description("The initial direction of the tentacle local to the parent bone")]
        public Vector3 InitialDirection
        {
            get;
            set;
        }

        [Category("Position")]
        [Description("The maximum damping used on the bones of the tentacle")]
        public float MaxTentacleVelDamping
        {
            get;
            set;
        }

        [Description("The number of bones used in the tentacle")]
        [Category("Position")]
        public int NumBones
        {
            get;
            set;
        }

        [Category("Position")]
        [Description("The distance between different bones")]
        public float BoneDistance
        {
            get;
            set;
        }

        [Description("Whether it uses a constant distance between bones or a distance equals to the width of the bone + the given BoneDistance")]
        [Category("Position")]
        public bool UseConstantDistance
        {
            get;
            set;
        }


        // Render:
        [Description("Whether to render the tentacle as a spline or each bone as an independent sprite")]
        [Category("Render")]
        public bool RenderAsSpline
        {
            get;
            set;
        }

        [Description("The width in the first bone of the tentacle")]
        [Category("Render")]
        public float InitialWidth
        {
            get;
            set;
        }

        [Description("The width in the last bone of the tentacle")]
        [Category("Render")]
        public float FinalWidth
        {
            get;
            set;
        }

        [Description("The size of the sprite used for the last bone (if rendered)")]
        [Category("Render")]
        public Vector2 LastBoneSpriteSize
        {
            get;
            set;
        }

        [Category("Render")]
        [Description("The texture used in the tentacle")]
        public TextureFilename Texture
        {
            get;
            set;
        }

        [Description("If this is set to a valid texture it will render an sprite on the last bone (on top of the normal render)")]
        [Category("Render")]
        public TextureFilename LastBoneTexture
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One textured part of the character, placed in the hierarchy by a parent bone index, an
    /// offset and an XY rotation. It also holds spring limits for how far the bone may stray from
    /// its ideal pose. The constructor makes each new part a root with a 10 × 10 billboard, the
    /// parent's tint, animation type None, and a fixed position.
    /// </summary>
    public class CharacterRenderPartDesc
    {   
        public CharacterRenderPartDesc()
        {
            // Inside this class TextureFilename is also a property name, but after new only a type
            // can appear, so this creates an instance of the TextureFilename type.
            TextureFilename = new TextureFilename();
            Size = new Vector2(10, 10);
            ParticleSystems = new List<CharacterParticleSystemDesc>();

            // UseTintFromParent starts true, so the white Tint below is stored but, by its
            // description, is used only once the flag is cleared.
            UseTintFromParent = true;
            Tint = Color.White;

            AnimationDesc = new CharacterPartAnimationDesc();

            Tentacles = new List<CharacterTentacleDesc>();

            // New parts start as roots; set a parent bone index here to attach the part under
            // another bone.
            ParentBoneIndex = -1;

            Offset = new Vector3(0, 0, 0);
            LocalRotation = 0;

            FixedPosition = true;

            // The defaults allow no distance drift (0) but up to 45 degrees of angular drift, with
            // a spring constant of 1. With the unit weight stated on BoneSpringK, an offset of 2
            // units gives an acceleration of 2.
            MaxDistanceOffset = 0;
            BoneSpringK = 1;

            MaxAngleOffset = 45;
            AnimateOrientation = true;
        }

        // Render:
        [Description("The filename of the texture used in the part. If none specified this part won't be rendered (which may be useful at times if it has some particle systems associated)")]
        [Category("Render")]
        public TextureFilename TextureFilename
        {
            get;
            set;
        }

        [Description("The size of the billboard used to render this part")]
        [Category("Render")]
        public Vector2 Size
        {
            get;
            set;
        }

        [Category("Render")]
        [Description("The list of particle systems associated with the part (that are happening all the time)")]
        public List<CharacterParticleSystemDesc> ParticleSystems
        {
            get;
            set;
        }

        [Description("Whether to use the tint color of the character for this part")]
        [Category("Render")]
        public bool UseTintFromParent
        {
            get;
            set;
        }

        [Category("Render")]
        [Description("Tint color to use when not using the one from the parent")]
        public Color Tint
        {
            get;
            set;
        }

        [Category("Render")]
        [Description("The animation for this part")]
        public CharacterPartAnimationDesc AnimationDesc
        {
            get;
            set;
        }

        [Category("Render")]
        [Description("The tentacles starting off this part")]
        public List<CharacterTentacleDesc> Tentacles
        {
            get;
            set;
        }

        // Hierarchy
        [Category("Hierarchy")]
        [Description("The index of the parent bone. If -1 this is the \"root\". There may be more than 1 root")]
        public int ParentBoneIndex
        {
            get;
            set;
        }

        [Category("Hierarchy")]
        [Description("The offset from the parent object. Normally the Z value will be 0")]
        public Vector3 Offset
        {
            get;
            set;
        }

        [Category("Hierarchy")]
        [Description("The local rotation (in the XY plane) in degrees")]
        public float LocalRotation
        {
            get;
            set;
        }

        [Description("Whether the position animates with the hierarchy or is fixed related to its parent")]
        [Category("Hierarchy")]
        public bool FixedPosition
        {
            get;
            set;
        }

        // Hierarchy Dynamics:
        [Description("The maximum distance a bone can be from it's ideal position")]
        [Category("Hierarchy Spring")]
        public float MaxDistanceOffset
        {
            get;
            set;
        }

        [Category("Hierarchy Spring")]
        [Description("The maximum angle the bone can differ from its ideal (in degrees)")]
        public float MaxAngleOffset
        {
            get;
            set;
        }

        [Description("The spring K constant to generate the acceleration to get a bone to it's ideal position (since the weight is 1, this is the accel)")]
        [Category("Hierarchy Spring")]
        public float BoneSpringK
        {
            get;
            set;
        }

        [Description("Whether to adjust the orientation according to the hierarchy dependencies")]
        [Category("Hierarchy Spring")]
        public bool AnimateOrientation
        {
            get;
            set;
        }
    }
}
