/*
 * Moves a power-up in a straight line and bounces it off web threads and walls. Each Update tries
 * the step from pos along dir and checks, in order, whether the step crosses the web, whether a
 * circle at the end point touches the web, and whether it hits a wall. The first hit sets pos near
 * the contact, picks a new direction and raises a rebound event with the contact point and normal.
 * While Dead, it only runs the base update, and spawning ends at once.
 */
using System;

using Microsoft.Xna.Framework;
using Logic.Metrics;
using Shared.ResourceManagement;
using Shared.Graphics;

namespace Logic.Enemies
{
	public class PowerUp : BasicEnemy
	{
		public PowerUp( EnemiesManager manager,
				SyrovioSetupInfo.EnemyInstance setupInfo )
			: base( manager, setupInfo )
		{
			// Starts marked dead.
			Dead = true;
		}

		public override SyrovioSetupInfo.EnemyType Type
		{
			get { return SyrovioSetupInfo.EnemyType.PowerUp; }
		}

		public SyrovioSetupInfo.PowerUpType PowerUpType
		{
			get { return setupInfo.PowerUpType; }
		}
		public float PowerUpScoreMultiplicatorInc
		{
			get { return setupInfo.PowerUpScoreMultiplicatorInc; }
		}
		public float PowerUpSlowDownDuration
		{
			get { return setupInfo.PowerUpSlowDownDuration; }
		}
		public float PowerUpShieldDuration
		{
			get { return setupInfo.PowerUpShieldDuration; }
		}
		public float PowerUpExtraTime
		{
			get { return setupInfo.PowerUpExtraTime; }
		}

		/// <summary>
		/// Update method
		/// </summary>
		public override void Update( float deltaTime )
		{
			if ( Dead )
			{
                base.Update( deltaTime );
				return;
			}

			System.Diagnostics.Debug.Assert( !float.IsNaN( pos.X ) && !float.IsNaN( pos.Y ), "Wrong position: " + pos + "!" );

			Vector2 newPos = pos;
			Thread thread;

			// Check if there is any collision with the lines
			Vector2 newPosition = pos + dir * Speed * deltaTime;
			// With zero or negative time, no movement or collision test happens, but state and
			// character still update.
			if ( deltaTime > 0 )
			{
				Shared.Utils.Segment2D segment = new Shared.Utils.Segment2D( pos, newPosition );
				if ( Canvas.Web.DoesSegmentCrossWeb( segment, out newPos, out thread ) )
				{
					// We have collision!
					float t = segment.GetTFromPoint( newPos );
					float dist = t * segment.Length;

					// pos moves only when the hit lies more than one unit along the step;
					// otherwise it stays where it was.
					if ( dist > 1 )
					{
						t /= segment.Length;
						pos = segment.GetPoint( t );
					}

					dir = GenerateNewDirection( dir, thread.IsHorizontal );
					RaiseReboundEvent( newPos, new Vector2( thread.InsideDirNorm.X, thread.InsideDirNorm.Y ) );
				}
				else if ( Canvas.Web.DoesCircleIntersectWeb( newPosition, setupInfo.CollisionCircleRadius,
						out newPos, out thread ) )
				{
					pos = newPos;
					dir = GenerateNewDirection( dir, thread.IsHorizontal );

					Vector2 normal = new Vector2( thread.InsideDirNorm.X, thread.InsideDirNorm.Y );
					// The rebound point is shifted by the radius against the thread's inside
					// normal.
					newPos -= normal * setupInfo.CollisionCircleRadius;
					RaiseReboundEvent( newPos, normal );
				}
				else
				{
					Vector2 wallPos = newPosition;
					if ( Canvas.CollideAgainstWalls( CollisionCircleRadius, pos, true, ref wallPos ) )
					{
						pos = wallPos;
						float distH = Math.Abs( wallPos.X - newPosition.X );
						float distV = Math.Abs( wallPos.Y - newPosition.Y );
						// The larger push tells which wall was hit: a push mostly in Y means a
						// horizontal wall. For example, newPosition (100, 5) pushed to (100, 12)
						// gives distH 0 and distV 7, so horizontal is true and the normal is (0,
						// 1).
						bool horizontal = distV > distH;
						dir = GenerateNewDirection( dir, horizontal );

						Vector2 normal;
						if ( !horizontal )
							normal = new Vector2( ( wallPos.X - newPosition.X ) / distH, 0 );
						else
							normal = new Vector2( 0, ( wallPos.Y - newPosition.Y ) / distV );

						newPos = pos - normal * setupInfo.CollisionCircleRadius;
						RaiseReboundEvent( newPos, normal );
					}
					else
					{
						pos = newPosition;
					}
				}
			}

			// Update here or else the multistrike thread is not updated in time
			UpdateState( deltaTime );

			// Counts time since death and is reset to zero while alive.
			timeDead = ( !Dead ) ? 0 : timeDead + deltaTime;

			// Fixed world axes, so the character is not rotated with dir.
			character.Update( deltaTime, new Vector3( ActorPos.X, ActorPos.Y, 0 ),
				new Vector3( 1, 0, 0 ), new Vector3( 0, 1, 0 ) );
		}

		protected override void UpdateState( float deltaTime )
		{
			// Set to Playing immediately after spawning
			if ( state == State.Spawning )
				state = State.Playing;
		}
	}
}
