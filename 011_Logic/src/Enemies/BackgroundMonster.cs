/*
 * Moves an enemy's centre toward a target point, turning at a capped angular speed and moving at
 * constant speed. It picks a fresh target whenever it gets within a set distance of the current
 * one. A new target lies a fixed distance away along the current heading, turned by a random
 * angle. If the reference point (the first player, or the point of the last Reset) is far away,
 * the turn is toward it; otherwise the side is random, so the monster wanders near it. All
 * distances, angles and flags come from the setup data.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Shared;
using Shared.Utils;
using Shared.Particles;
using Shared.ResourceManagement;
using Shared.Graphics;

namespace Logic.Enemies
{
	/// <summary>
	/// The center of the enemy moves toward a predefined point.
	/// This can be used to build behaviours such as fish bank, bird bank and
	/// other moving groups.
	/// </summary>
	public class BackgroundMonster : BaseEnemy
	{
		public const float Z = 50f;

		/// <summary>
		/// Current point being steered toward.
		/// </summary>
		protected Vector2 target;
		/// <summary>
		/// Position from the last Reset; used as the reference point when not following the player.
		/// </summary>
		protected Vector2 attractionPoint;
		protected Random rand = new Random();

		public BackgroundMonster( EnemiesManager manager,
				SyrovioSetupInfo.EnemyInstance setupInfo )
			: base( manager, setupInfo )
		{
			Reset( setupInfo.InitialPos, setupInfo.InitialDir );
			AsyncUpdate( 0 );
		}

		public override SyrovioSetupInfo.EnemyType Type
		{
			get { return SyrovioSetupInfo.EnemyType.BackgroundMonster; }
		}

		public override bool IsBackgroundActor
		{
			get { return true; }
		}

		public override bool GenerateCanvasForce
		{
			get { return false; }
		}

		protected Player Player
		{
			get { return manager.Canvas.PlayerManager.GetPlayer( 0 ); }
		}

		public float DistToTargetToRecalc
		{
			get { return setupInfo.BackgroundMonsterDistToTargetToRecalc; }
		}

		/// <summary>
		/// Squared so it can be compared with LengthSquared without a square root.
		/// </summary>
		public float DistToTargetToRecalcSq
		{
			get { return setupInfo.BackgroundMonsterDistToTargetToRecalc
					* setupInfo.BackgroundMonsterDistToTargetToRecalc; }
		}
		public float MaxAngularVel
		{
			get { return setupInfo.BackgroundMonsterMaxAngularVelocity; }
		}
		public float MinAngleOffset
		{
			get { return setupInfo.BackgroundMonsterMinAngleOffset; }
		}
		public float MaxAngleOffset
		{
			get { return setupInfo.BackgroundMonsterMaxAngleOffset; }
		}
		public float FreeWanderingPlayerDistance
		{
			get { return setupInfo.BackgroundMonsterFreeWanderingPlayerDistance; }
		}
		public float NextTargetDistance
		{
			get { return setupInfo.BackgroundMonsterNewTargetDistance; }
		}

		/// <summary>
		/// Hook for subclasses to override; this version does nothing for either value.
		/// </summary>
		protected virtual void RegisterCallbacks( bool register )
		{
			if ( register )
				return;
		}

		// Loads resources
		public override void LoadContent()
		{
			base.LoadContent();
			RegisterCallbacks( true );
		}

		// Unloads resources
		public override void UnloadContent()
		{
			RegisterCallbacks( false );
			base.UnloadContent();
		}

		public override void Reset( Vector2 pos, Vector2 dir )
		{
			base.Reset( pos, dir );
			state = State.Playing;
			// The start position becomes the point to wander around.
			attractionPoint = pos;

			if ( dir.LengthSquared() < 0.0001f )
				dir = new Vector2( 1, 1 );
			dir.Normalize();

			// The first target lies straight ahead at the recalculation distance, so the first
			// recalculation happens once the monster has moved toward it.
			target = pos + DistToTargetToRecalc * dir;
		}

		/// <summary>
		/// Update method
		/// </summary>
		public override void Update( float deltaTime )
		{
			System.Diagnostics.Debug.Assert( !float.IsNaN( pos.X ) && !float.IsNaN( pos.Y ), "Wrong position: " + pos + "!" );

			Vector2 distV = target - pos;
			float distSq = distV.LengthSquared();
			// NextTargetDistance should exceed this distance; otherwise a freshly picked target is
			// already in range and is replaced on the next Update.
			if ( distSq < DistToTargetToRecalcSq )
				RecalcTarget();

			// Compute direction to target and normalize it
			distV.Normalize();

			float angle = dir.ToAngle();
			float newAngle = distV.ToAngle();
			// Signed difference from the heading to the target direction, clamped so that with a
			// turn rate of 2 rad/s and a 0.05 s step the heading moves at most 0.1 rad.
			float angleDist = Shared.Utils.MathUtils.AngleDist( newAngle, angle );
			float maxAngleDist = deltaTime * MaxAngularVel;
			angleDist = MathHelper.Clamp( angleDist, -maxAngleDist, maxAngleDist );
			angle += angleDist;
			dir = angle.ToVector();

			pos += dir * Speed * deltaTime;

			base.Update( deltaTime );
		}

		public override void Render( float deltaTime )
		{
			if ( Dead )
				return;
			base.Render( deltaTime );
		}

		public override void DebugRender()
		{
			if ( Dead )
				return;

			base.DebugRender();

			Vector3 p = new Vector3( pos.X, pos.Y, Z );
			Vector3 t = new Vector3( target.X, target.Y, Z );
			Vector3 dp = new Vector3( pos.X + 10f * dir.X, pos.Y + 10f * dir.Y, Z );
			manager.Drawer.DrawLine( p, t, Color.Orange );
			manager.Drawer.DrawLine( p, dp, Color.LightBlue );
		}

		protected void RecalcTarget()
		{
			float angle = dir.ToAngle();

			Vector2 localPos;
			if ( setupInfo.BackgroundMonsterFollowPlayer )
			{
				localPos = Player.ActorPos;
			}
			else
			{
				localPos = attractionPoint;
			}
			Vector2 distV = localPos - pos;
			float dist = distV.Length();

			// Obtains the random offset
			float offset = MinAngleOffset + (float)rand.NextDouble() * ( MaxAngleOffset - MinAngleOffset );

			if ( dist > FreeWanderingPlayerDistance )
			{
				// Compute direction and angle to player
				distV.Normalize();
				float playerAngle = distV.ToAngle();

				// Compute distance to player's angle
				float dAngle = Shared.Utils.MathUtils.AngleDist( angle, playerAngle );

				// Follow player
				float sign = ( dAngle > 0 ) ? -1.0f : 1.0f;
				angle += sign * offset;
			}
			else
			{
				// Free wandering
				float sign = ( rand.Next( 2 ) != 0 ) ? -1.0f : 1.0f;
				angle += sign * offset;
			}

			Vector2 targetDir = angle.ToVector();
			// The target is measured from the current position, not from the reference point.
			target = pos + NextTargetDistance * targetDir;
		}
	}
}
