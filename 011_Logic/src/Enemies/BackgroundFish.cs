/*
 * Moves one fish of a bank toward its own target point and turns it into a textured quad for
 * drawing. The owning bank supplies speed, turn rate and fish size, and hands each fish a target
 * by shifting the bank target by the fish's slot offset (SetBankTarget). Update then turns the
 * heading toward that target at a capped rate and moves forward. GenerateFishVertices writes six
 * vertices per fish into the bank's shared array at the given offset. The constructor calls Reset,
 * so pos and dir are set before the first Update.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared;
using Shared.Utils;
using Shared.Particles;
using Shared.Graphics;
using Graphics;

namespace Logic.Enemies
{
	public class BackgroundFish : ICanvasTinyActor
	{
		public const float MaxSpeedDistFactor = 5f;
		public const float MinSpeedFactor = 0.5f;
		public const float MaxInfluenceRadius = 5f;
		public const float MaxInfluenceForce = 1000f;

		/// <summary>
		/// Source of speed, turn rate and size; UnloadResources clears it, after which Update and
		/// GenerateFishVertices can no longer run.
		/// </summary>
		private BackgroundFishBank bank;
		/// <summary>
		/// Slot offset within the bank: X along the heading, Y along Up.
		/// </summary>
		private Vector2 localPos;
		private Vector2 pos;
		private Vector2 dir;
		private Vector2 target;

		public BackgroundFish( BackgroundFishBank bank, Vector2 center, Vector2 localPos, Vector2 dir )
		{
			this.bank = bank;
			this.localPos = localPos;
			Reset( center, dir );
		}

		#region Getters

		public Vector2 LocalPos
		{
			get { return localPos; }
		}
		public virtual Vector2 Pos
		{
			get { return pos; }
		}

		public virtual float InfluenceRadius
		{
			get { return MaxInfluenceRadius; }
		}

		public virtual float MaxForce
		{
			get { return MaxInfluenceForce; }
		}

		public Vector2 Dir
		{
			get { return dir; }
		}

		/// <summary>
		/// Heading rotated 90 degrees counterclockwise; for dir (1, 0) this gives (0, 1).
		/// </summary>
		public Vector2 Up
		{
			get { return new Vector2( -dir.Y, dir.X ); }
		}

		public Vector2 Target
		{
			get { return target; }
			set { target = value; }
		}

		protected float MaxAngularVel
		{
			get { return bank.MaxAngularVel; }
		}

		protected float Speed
		{
			get { return bank.Speed; }
		}

		#endregion

		public void Reset( Vector2 center, Vector2 dir )
		{
			// A near-zero heading falls back to the diagonal (1, 1), which Normalize turns into
			// about (0.707, 0.707).
			if ( dir.LengthSquared() < 0.0001f )
				dir = new Vector2( 1, 1 );
			dir.Normalize();

			// The slot offset is expressed in the frame of dir: X along the heading, Y along its
			// left-hand perpendicular (Up, which reads the field, so it is set first).
			this.dir = dir;
			pos = center + localPos.X * dir + localPos.Y * Up;
		}
		public void Reset( Vector2 center, Vector2 localPos, Vector2 dir )
		{
			this.localPos = localPos;
			Reset( center, dir );
		}

		public void UnloadResources()
		{
			bank = null;
		}

		public void Update( float deltaTime )
		{
			Vector2 dirToTarget = this.target - pos;
			// Holds the plain distance, not its square, and is reused below to scale speed.
			float distSq = dirToTarget.Length();
			if ( distSq > 0.0001f )
				dirToTarget /= distSq;

			float angle = dir.ToAngle();
			float newAngle = dirToTarget.ToAngle();
			// Signed turn needed to face the target, capped so that, for example, a turn rate of 3
			// rad/s over 0.02 s allows at most 0.06 rad per call.
			float angleDist = Shared.Utils.MathUtils.AngleDist( newAngle, angle );
			float maxAngleDist = deltaTime * MaxAngularVel;
			angleDist = MathHelper.Clamp( angleDist, -maxAngleDist, maxAngleDist );
			angle += angleDist;
			dir = angle.ToVector();

			float maxSpeed = Speed;
			float minSpeed = MinSpeedFactor * maxSpeed;
			// Speed grows with distance and stays between half and all of the bank speed: with
			// Speed 20, a fish 2 units from its slot moves at 10, and one 10 units away moves at
			// 20.
			float speedFactor = MaxSpeedDistFactor * distSq;
			speedFactor = MathHelper.Clamp( speedFactor, minSpeed, maxSpeed );
			pos += dir * speedFactor * deltaTime;
			System.Diagnostics.Debug.Assert( !float.IsNaN( pos.X ) && !float.IsNaN( pos.Y ), "Something's gone wrong with the position" );
		}

		/// <summary>
		/// Generates vertices representing a fish at the specified offset
		/// </summary>
		/// <param name="vertices"></param>
		/// <param name="offset"></param>
		public void GenerateFishVertices( VertexPositionColorTexture[] vertices, int offset )
		{
			// Each fish takes six vertices, two triangles; an array that is too short makes the
			// call write nothing.
			System.Diagnostics.Debug.Assert( vertices.Length >= offset + 6, "There's not enough space to generate this fish!" );
			if ( vertices.Length < offset + 6 )
				return;

			Vector2 size = bank.FishSize;

			Vector3 center = new Vector3( pos.X, pos.Y, 50 );
			Vector3 forward = new Vector3( dir.X, dir.Y, 0 );
			Vector3 up = new Vector3( Up.X, Up.Y, 0 );

			// Quad corners: size.X along the heading, size.Y along Up, centred on pos at depth 50;
			// corners 1 and 2 are repeated as 3 and 4 so both triangles share the diagonal.
			vertices[ offset + 0 ].Position = center - 0.5f * size.X * forward - 0.5f * size.Y * up;
			vertices[ offset + 1 ].Position = center + 0.5f * size.X * forward - 0.5f * size.Y * up;
			vertices[ offset + 2 ].Position = center - 0.5f * size.X * forward + 0.5f * size.Y * up;
			vertices[ offset + 3 ].Position = center + 0.5f * size.X * forward - 0.5f * size.Y * up;
			vertices[ offset + 4 ].Position = center - 0.5f * size.X * forward + 0.5f * size.Y * up;
			vertices[ offset + 5 ].Position = center + 0.5f * size.X * forward + 0.5f * size.Y * up;

			// U runs from tail (0) to head (1) along the heading, and V runs from 0 to 1 along Up.
			vertices[ offset + 0 ].TextureCoordinate = new Vector2( 0, 0 );
			vertices[ offset + 1 ].TextureCoordinate = new Vector2( 1, 0 );
			vertices[ offset + 2 ].TextureCoordinate = new Vector2( 0, 1 );
			vertices[ offset + 3 ].TextureCoordinate = new Vector2( 1, 0 );
			vertices[ offset + 4 ].TextureCoordinate = new Vector2( 0, 1 );
			vertices[ offset + 5 ].TextureCoordinate = new Vector2( 1, 1 );
		}

		public void DebugRender( DrawHelper drawer )
		{
			Vector3 p = new Vector3( pos.X, pos.Y, 50 );
			Vector3 t = new Vector3( target.X, target.Y, 50 );
			drawer.DrawLine( p, t, Color.Brown );
		}

		public void SetBankTarget( Vector2 bankTargetPos, Vector2 bankDir )
		{
			Vector2 upDir = new Vector2( -bankDir.Y, bankDir.X );
			// The slot offset is applied in the frame of the bank's heading, so the formation
			// keeps its shape as the bank turns.
			target = bankTargetPos + localPos.X * bankDir + localPos.Y * upDir;
		}
	}
}
