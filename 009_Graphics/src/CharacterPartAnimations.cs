/*
 * Turns a part-animation description into a per-frame transform for a bone. CreateAnimation picks
 * a class from desc.AnimationType: the base class keeps the identity matrix, one subclass spins
 * about Z at a steady rate, and one swings about a fixed axis along a sine curve. Callers advance
 * an animation with Update(deltaTime) once per frame and read AnimTransform. Reset sends the
 * subclasses back to angle or time zero.
 */
using System;
using System.Diagnostics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Shared.Graphics;
using Shared.ResourceManagement;
using Shared.Particles;
using Shared.Utils;

using SyrovioSetupInfo;

namespace Graphics
{
	public class CharacterPartAnimation
	{
		public SyrovioSetupInfo.CharacterPartAnimationDesc Desc { get { return desc; } }
		public IBone Bone { get { return bone; } internal set { bone = value; } }
		public virtual Matrix AnimTransform { get { return transform; } }
		
		protected SyrovioSetupInfo.CharacterPartAnimationDesc desc;
		protected IBone bone;
		protected Matrix transform = Matrix.Identity;
		
		protected CharacterPartAnimation( SyrovioSetupInfo.CharacterPartAnimationDesc desc, IBone bone )
		{
			this.desc = desc;
			this.bone = bone;
		}
		
		public virtual void UnloadContent()
		{
			desc = null;
			bone = null;
		}
		
		public virtual void Reset()
		{
		}
		
		public virtual void Update(float deltaTime)
		{
		}
		
    	/// <summary>
    	/// A type outside the three handled cases trips the assert in debug builds and then returns
    	/// null, so callers get null for it.
    	/// </summary>
    	public static CharacterPartAnimation CreateAnimation( SyrovioSetupInfo.CharacterPartAnimationDesc desc, IBone bone )
    	{
    		CharacterPartAnimation anim = null;
    		switch (desc.AnimationType)
    		{
    			case SyrovioSetupInfo.CharacterPartAnimationType.None:
    				anim = new CharacterPartAnimation(desc, bone);
    				break;
    				
    			case SyrovioSetupInfo.CharacterPartAnimationType.ConstantRotation:
    				anim = new CharacterPartConstantRotation(desc, bone);
    				break;
    				
    			case SyrovioSetupInfo.CharacterPartAnimationType.SinOscilation:
    				anim = new CharacterPartSinOscilation(desc, bone);
    				break;
    			
    			default:
    				Debug.Assert(false, "Invalid animation type: " + desc.AnimationType);
    				break;
    		}
    		
    		return anim;
    	}
	}
	
	public class CharacterPartConstantRotation : CharacterPartAnimation
	{
		protected float angle = 0;
		
		internal CharacterPartConstantRotation( SyrovioSetupInfo.CharacterPartAnimationDesc desc, IBone bone )
			:	base(desc, bone)
		{
			
		}
		
		public override void Reset()
		{
			angle = 0;
		}
		
		public override void Update(float deltaTime)
		{
			// ConstantRotationFrequency is read in degrees per second: 90 with a deltaTime of 0.5
			// adds 45 degrees, about 0.785 radians, to the running angle.
			float deltaAngle = deltaTime * MathHelper.ToRadians(desc.ConstantRotationFrequency);
			angle += deltaAngle;
			transform = Matrix.CreateRotationZ(angle);
		}
	}
	
	public class CharacterPartSinOscilation : CharacterPartAnimation
	{
    	protected Vector3 axis;
    	protected float time;
    	
		internal CharacterPartSinOscilation( SyrovioSetupInfo.CharacterPartAnimationDesc desc, IBone bone )
			:	base(desc, bone)
		{
			Reset();
		}
		
		public override void Reset()
		{
			time = 0;
			axis = desc.SinOscilationAxis;
			axis.Normalize();
		}
		
		public override void Update(float deltaTime)
		{
			// The transform is built from time before time advances, so the first Update after
			// Reset gives the identity rotation. With period 2 and max angle 30, time 0.5 gives a
			// phase of pi/2, a sine of 1 and a full 30-degree swing.
			float currentAngle = MathHelper.TwoPi * time / desc.SinOscilationPeriod;
			float angle = MathHelper.ToRadians(desc.SinOscilationMaxAngle) * (float) Math.Sin(currentAngle);
			
			transform = Matrix.CreateFromAxisAngle(axis, angle);
			
			time += deltaTime;
			// Only one period is subtracted, which is enough as long as deltaTime does not exceed
			// the period.
			if (time > desc.SinOscilationPeriod)
			{
				time -= desc.SinOscilationPeriod;
			}
		}
	}
}
