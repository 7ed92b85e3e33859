/*
 * Ties one particle emitter to a character bone. The constructor builds a local matrix from the
 * description's Z rotation, given in degrees, and its offset. It then looks up the named particle
 * description and has the manager create the system at that local matrix combined with the bone's
 * world matrix. Each frame, Update moves the emitter with the bone and copies the bone's velocity
 * when the description asks for it. Reset restarts the emitter at the current placement and adds
 * it to the manager again if the manager no longer lists it.
 */
using System.Diagnostics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Shared.Graphics;
using Shared.Particles;
using SyrovioSetupInfo;

namespace Graphics
{
	public class CharacterParticleSystem
	{
		public Shared.Particles.ParticleSystem ParticleSystem { get { return particleSystem; } }
		public Matrix LocalTransform { get { return localTransform; } }
		public Vector3 Offset { get { return localTransform.Translation; } }
		
		public Color Tint
		{
			get { return particleSystem.Tint; }
			set { particleSystem.Tint = value; }
		}
		
		
		private SyrovioSetupInfo.CharacterParticleSystemDesc desc;
		private Shared.Particles.ParticleSystem particleSystem;
		private IBone bone;
		private Matrix localTransform;
		
		public CharacterParticleSystem( IBone bone, SyrovioSetupInfo.CharacterParticleSystemDesc desc, ParticleSystemManager mgr )
		{
			this.bone = bone;
			this.desc = desc;
			
			float rotationInRadians = MathHelper.ToRadians(desc.Rotation);
			localTransform = Matrix.CreateRotationZ(rotationInRadians);
			localTransform.Translation = desc.Offset;
			
			var particleSysDesc = ParticleSystemDescManager.Instance.GetParticleSystemDesc(desc.ParticleSystemName);
			if (particleSysDesc != null)
			{
				particleSystem = mgr.CreateParticleSystem(particleSysDesc, Transform);
			}
			if (particleSystem != null)
			{
				particleSystem.Tint = desc.Tint;
			}
			
			Debug.Assert( particleSystem != null, "Error creating particle system: " + desc.ParticleSystemName );
		}
		
		private Matrix Transform
		{
			// The local matrix is applied first and the bone's world matrix second, so Offset and
			// Rotation are measured in the bone's own frame: an offset of (10,0,0) on a bone
			// turned 90 degrees about Z ends up along world Y.
			get { return localTransform * bone.Transform; }
		}
		
		public void Reset( ParticleSystemManager mgr )
		{
			particleSystem.Restart( Transform );
			
			if (!mgr.ExistsParticleSystem(particleSystem))
			{
				mgr.AddParticleSystem(particleSystem);
			}
		}
		
		public void Update( float deltaTime )
		{
			Debug.Assert(particleSystem != null, "Error! This particle system doesn't exist!");
			
			if (desc.AttachToPlayer)
			{
				particleSystem.EmitterTransform = Transform;
			}
			
			if (desc.UseCharacterVelocity)
			{
				particleSystem.EmitterVel = bone.Vel;
			}
		}
		
		public void DebugRender( DrawHelper drawer )
		{
			Debug.Assert(particleSystem != null, "Error! This particle system doesn't exist!");
			drawer.DrawLine(bone.Pos, particleSystem.EmitterPos, Color.LightGreen);
		}
	}
}
